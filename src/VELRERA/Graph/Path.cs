using System.Collections.Generic;

namespace VELRERA.Graph
{
    /// <summary>
    /// A path: its vertices from source to target and its total edge weight.
    /// </summary>
    public class Path
    {
        /// <summary>
        /// The vertices in order.
        /// </summary>
        private List<IBaseVertex> _vertex_list;

        /// <summary>
        /// The total weight.
        /// </summary>
        private double _weight;

        /// <summary>
        /// A path through these vertices with this total weight.
        /// </summary>
        public Path(List<IBaseVertex> vertex_list, double weight)
        {
            _vertex_list = vertex_list;
            _weight = weight;
        }

        /// <summary>
        /// The vertices from source to target.
        /// </summary>
        public List<IBaseVertex> get_vertices()
        {
            return _vertex_list;
        }

        /// <summary>
        /// The total weight.
        /// </summary>
        public double get_weight()
        {
            return _weight;
        }

        /// <summary>
        /// The vertex ids and the weight, for example "[ 0 1 2]:2".
        /// </summary>
        public override string ToString()
        {
            return "[" + string.Join("", _vertex_list) + "]:" + _weight;
        }
    }
}
