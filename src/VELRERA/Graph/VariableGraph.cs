namespace VELRERA.Graph
{
    /// <summary>
    /// Graph built from an adjacency matrix: vertex i for row i, an edge of weight 1 where
    /// matrix[i, j] is 1.
    /// </summary>
    public class VariableGraph : Graph
    {
        /// <summary>
        /// Builds the graph. The vertex counter is reset so that the vertex ids are the matrix indices.
        /// </summary>
        public VariableGraph(int[,] matrix)
        {
            int count = matrix.GetLength(0);
            Vertex.CURRENT_VERTEX_NUM = 0;
            for (int i = 0; i < count; i++)
            {
                add_vertex(new Vertex());
            }

            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < count; j++)
                {
                    if (i != j && matrix[i, j] == 1)
                    {
                        add_edge(i, j, 1);
                    }
                }
            }
        }
    }
}
