namespace VELRERA.Graph
{
    /// <summary>
    /// A graph vertex: an id and a weight.
    /// </summary>
    public interface IBaseVertex
    {
        /// <summary>
        /// The vertex id.
        /// </summary>
        int get_id();

        /// <summary>
        /// The vertex weight.
        /// </summary>
        double get_weight();

        /// <summary>
        /// Sets the vertex weight.
        /// </summary>
        void set_weight(double weight);
    }
}
