using System.Collections.Generic;

namespace VELRERA.Graph
{
    /// <summary>
    /// Dijkstra's shortest path between two vertices, optionally leaving out some vertices and edges.
    /// </summary>
    public class DijkstraShortestPathAlg
    {
        /// <summary>
        /// The graph searched.
        /// </summary>
        private Graph _graph;

        /// <summary>
        /// Searches the given graph.
        /// </summary>
        public DijkstraShortestPathAlg(Graph graph)
        {
            _graph = graph;
        }

        /// <summary>
        /// The lightest path from source to target that avoids the removed vertex ids and the removed
        /// (source id, sink id) edges, or null when there is none.
        /// </summary>
        public Path get_shortest_path(IBaseVertex source, IBaseVertex target, HashSet<int> removed_vertices, HashSet<(int, int)> removed_edges)
        {
            Dictionary<int, double> distance = new Dictionary<int, double>();
            Dictionary<int, IBaseVertex> predecessor = new Dictionary<int, IBaseVertex>();
            HashSet<int> settled = new HashSet<int>();
            PriorityQueue<IBaseVertex, double> queue = new PriorityQueue<IBaseVertex, double>();
            distance[source.get_id()] = 0;
            queue.Enqueue(source, 0);

            IBaseVertex vertex;
            double weight;
            while (queue.TryDequeue(out vertex, out weight))
            {
                if (!settled.Add(vertex.get_id()))
                {
                    continue;
                }

                if (vertex.get_id() == target.get_id())
                {
                    List<IBaseVertex> vertices = new List<IBaseVertex>();
                    vertices.Add(vertex);
                    while (predecessor.TryGetValue(vertex.get_id(), out vertex))
                    {
                        vertices.Insert(0, vertex);
                    }
                    return new Path(vertices, weight);
                }

                foreach (IBaseVertex next in _graph.get_adjacent_vertices(vertex))
                {
                    int id = next.get_id();
                    if (settled.Contains(id) || removed_vertices.Contains(id) || removed_edges.Contains((vertex.get_id(), id)))
                    {
                        continue;
                    }

                    double next_weight = weight + _graph.get_edge_weight(vertex, next);
                    double old_weight;
                    if (!distance.TryGetValue(id, out old_weight) || next_weight < old_weight)
                    {
                        distance[id] = next_weight;
                        predecessor[id] = vertex;
                        queue.Enqueue(next, next_weight);
                    }
                }
            }
            return null;
        }
    }
}
