using System;

namespace VELRERA.Graph
{
    /// <summary>
    /// Vertex class.
    /// </summary>
    public class Vertex : IComparable<Vertex>, IBaseVertex
    {
        /// <summary>
        /// The current_vertex_num.
        /// </summary>
        public static int CURRENT_VERTEX_NUM = 0;

        /// <summary>
        /// The _id.
        /// </summary>
        private int _id = CURRENT_VERTEX_NUM++;

        /// <summary>
        /// The _weight.
        /// </summary>
        private double _weight;



        /// <summary>
        /// Get_id this instance.
        /// </summary>
        public int get_id()
        {
            // Ids come from the static counter when a vertex is created, so they are sequential in
            // creation order across all vertices and depend on how many were made before.
            return _id;
        }



        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="VELRERA.Graph.Vertex"/>.
        /// </summary>
        public override string ToString()
        {
            return " " + _id;
        }

        /// <summary>
        /// Get_weight this instance.
        /// </summary>
        public double get_weight()
        {
            return _weight;
        }

        /// <summary>
        /// Sets the weight.
        /// </summary>
        public void set_weight(double weight)
        {
            _weight = weight;
        }


        /// <summary>
        /// CompareTos the specified vertex.
        /// </summary>
        public int CompareTo(Vertex r_vertex)
        {
            // Orders by weight, ascending. Equal weights compare as 0, whatever the ids are.
            double diff = _weight - r_vertex._weight;
            if (diff > 0)
                return 1;
            else if (diff < 0)
                return -1;

            return 0;
        }
    }
}
