using System.Collections.Generic;

namespace VELRERA.Graph
{
    /// <summary>
    /// Directed graph with weighted edges, its vertices looked up by id.
    /// </summary>
    public class Graph
    {
        /// <summary>
        /// The number of vertices.
        /// </summary>
        public int _vertex_num = 0;

        /// <summary>
        /// The vertices by id.
        /// </summary>
        private Dictionary<int, IBaseVertex> _id_vertex_index = new Dictionary<int, IBaseVertex>();

        /// <summary>
        /// The edge weights: source id to (sink id to weight).
        /// </summary>
        private Dictionary<int, Dictionary<int, double>> _fanout_edges = new Dictionary<int, Dictionary<int, double>>();

        /// <summary>
        /// Adds a vertex with no edges.
        /// </summary>
        protected void add_vertex(IBaseVertex vertex)
        {
            _id_vertex_index[vertex.get_id()] = vertex;
            _fanout_edges[vertex.get_id()] = new Dictionary<int, double>();
            _vertex_num = _id_vertex_index.Count;
        }

        /// <summary>
        /// Adds the edge from source to sink, both already added.
        /// </summary>
        protected void add_edge(int source_id, int sink_id, double weight)
        {
            _fanout_edges[source_id][sink_id] = weight;
        }

        /// <summary>
        /// The vertex with this id, or null.
        /// </summary>
        public IBaseVertex get_vertex(int id)
        {
            IBaseVertex vertex;
            _id_vertex_index.TryGetValue(id, out vertex);
            return vertex;
        }

        /// <summary>
        /// The vertices that an edge from this vertex leads to.
        /// </summary>
        public List<IBaseVertex> get_adjacent_vertices(IBaseVertex vertex)
        {
            List<IBaseVertex> list = new List<IBaseVertex>();
            foreach (int id in _fanout_edges[vertex.get_id()].Keys)
            {
                list.Add(_id_vertex_index[id]);
            }
            return list;
        }

        /// <summary>
        /// The weight of the edge from source to sink; the edge must exist.
        /// </summary>
        public double get_edge_weight(IBaseVertex source, IBaseVertex sink)
        {
            return _fanout_edges[source.get_id()][sink.get_id()];
        }
    }
}
