using System.Collections.Generic;

namespace VELRERA.Graph
{
    /// <summary>
    /// Yen's algorithm: the k shortest loopless paths between two vertices.
    /// </summary>
    public class YenTopKShortestPathsAlg
    {
        /// <summary>
        /// The graph searched.
        /// </summary>
        private Graph _graph;

        /// <summary>
        /// The search for each spur path.
        /// </summary>
        private DijkstraShortestPathAlg _dijkstra;

        /// <summary>
        /// Searches the given graph.
        /// </summary>
        public YenTopKShortestPathsAlg(Graph graph)
        {
            _graph = graph;
            _dijkstra = new DijkstraShortestPathAlg(graph);
        }

        /// <summary>
        /// Up to k loopless paths from source to target, lightest first; empty when target can't be
        /// reached.
        /// </summary>
        public List<Path> get_shortest_paths(IBaseVertex source, IBaseVertex target, int k)
        {
            List<Path> result = new List<Path>();
            List<Path> candidates = new List<Path>();
            Path first = _dijkstra.get_shortest_path(source, target, new HashSet<int>(), new HashSet<(int, int)>());
            if (first == null)
            {
                return result;
            }
            result.Add(first);

            while (result.Count < k)
            {
                List<IBaseVertex> last = result[result.Count - 1].get_vertices();
                // Each vertex of the last path but the target is a spur: the root up to it is kept,
                // the root's other vertices and the edges that earlier paths take from it are left out.
                for (int i = 0; i < last.Count - 1; i++)
                {
                    HashSet<int> removed_vertices = new HashSet<int>();
                    HashSet<(int, int)> removed_edges = new HashSet<(int, int)>();
                    double root_weight = 0;
                    for (int j = 0; j < i; j++)
                    {
                        removed_vertices.Add(last[j].get_id());
                        root_weight += _graph.get_edge_weight(last[j], last[j + 1]);
                    }
                    foreach (Path path in result)
                    {
                        List<IBaseVertex> vertices = path.get_vertices();
                        if (vertices.Count > i + 1 && same_vertices(vertices, last, i + 1))
                        {
                            removed_edges.Add((vertices[i].get_id(), vertices[i + 1].get_id()));
                        }
                    }

                    Path spur = _dijkstra.get_shortest_path(last[i], target, removed_vertices, removed_edges);
                    if (spur == null)
                    {
                        continue;
                    }
                    List<IBaseVertex> candidate = last.GetRange(0, i);
                    candidate.AddRange(spur.get_vertices());
                    if (!candidates.Exists(c => c.get_vertices().Count == candidate.Count && same_vertices(c.get_vertices(), candidate, candidate.Count)))
                    {
                        candidates.Add(new Path(candidate, root_weight + spur.get_weight()));
                    }
                }

                if (candidates.Count == 0)
                {
                    break;
                }
                int best = 0;
                for (int i = 1; i < candidates.Count; i++)
                {
                    if (candidates[i].get_weight() < candidates[best].get_weight())
                    {
                        best = i;
                    }
                }
                result.Add(candidates[best]);
                candidates.RemoveAt(best);
            }
            return result;
        }

        /// <summary>
        /// Whether the first count vertices of both lists have the same ids.
        /// </summary>
        private static bool same_vertices(List<IBaseVertex> a, List<IBaseVertex> b, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (a[i].get_id() != b[i].get_id())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
