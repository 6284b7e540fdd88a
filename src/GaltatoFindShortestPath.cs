using System.Collections.Generic;

/// <summary>
/// Checks that every room of a floor can be reached through its doors.
/// </summary>
public class GaltatoFindShortestPath
{
    /// <summary>
    /// True when every room of the door matrix (matrix[i, j] == 1 where a door leads from room i to
    /// room j) can be reached from room start.
    /// </summary>
    public static bool CheckExitAllPath(int start, int[,] matrix)
    {
        int count = matrix.GetLength(0);
        bool[] visited = new bool[count];
        Queue<int> queue = new Queue<int>();
        visited[start] = true;
        queue.Enqueue(start);
        int reached = 1;
        while (queue.Count > 0)
        {
            int room = queue.Dequeue();
            for (int next = 0; next < count; next++)
            {
                if (matrix[room, next] == 1 && !visited[next])
                {
                    visited[next] = true;
                    reached++;
                    queue.Enqueue(next);
                }
            }
        }
        return reached == count;
    }
}
