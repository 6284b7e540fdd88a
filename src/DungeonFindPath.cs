/*
 * Finds a route between two numbered nodes of an adjacency-matrix graph using the VELRERA.Graph
 * library. GetShortestPath rebuilds the graph and Yen's algorithm from the given matrix on each
 * call and asks for up to five shortest paths. It keeps those no longer than the first, orders
 * them with SortPathList and returns the first, or null when none is found.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using VELRERA.Graph;

public class DungeonFindPath : MonoBehaviour
{
    private Graph graph;
    private DijkstraShortestPathAlg spAlg;
    private YenTopKShortestPathsAlg yenAlg;
    public int[,] matrixMap = new int[49, 49];


    public void InitGraph(int[,] g, int src, int des)
    {
        graph = new VariableGraph(g);
        // yenAlg is recreated from the new graph on each call, so results never reflect a previous
        // map.
        yenAlg = new YenTopKShortestPathsAlg(graph);
    }

    public PathInfo GetShortestPath(int startNode, int endNode, int[,] map)
    {
        matrixMap = map;

        InitGraph(matrixMap, startNode, endNode);

        List<PathInfo> retVal = FindPath(startNode, endNode);
        if (retVal != null && retVal.Count > 0)
        {
            List<PathInfo> retList = new List<PathInfo>();
            // Keeps only paths whose distance is at most the first returned path's, so paths tying
            // it survive for the ordering step.
            int initOptimalDis = retVal[0].Distance;
            ///loc ra nhung nhanh to co khoang cach be hon
            for (int i = 0; i < retVal.Count; i++)
            {
                if (retVal[i].Distance <= initOptimalDis)
                    retList.Add(retVal[i]);
            }

            retList = SortPathList(retList, startNode);

            for (int i = 0; i < retList.Count; i++)
            {
                retList[i].PrintListPath();
            }

            return retList[0];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Finds the path.
    /// </summary>
    /// <returns>The path.</returns>
    /// <param name="src">Source.</param>
    /// <param name="des">Des.</param>
    private List<PathInfo> FindPath(int src, int des, int numberPath = 5)
    {
        // Equal endpoints and node numbers past the last vertex return null.
        if (src == des || src > graph._vertex_num - 1 || des > graph._vertex_num - 1)
        {
            return null;
        }

        string s = string.Empty;
        s += "===========================\n";
        s += "Testing Yen's Algorithm ...\n";
        s += "K-shortest paths:\n";
        List<Path> ret = yenAlg.get_shortest_paths(graph.get_vertex(src), graph.get_vertex(des), numberPath);
        List<PathInfo> retVal = new List<PathInfo>();
        foreach (Path path in ret)
        {
            s = s + path.ToString() + "\n";

            // The source vertex is dropped, so each PathList starts at the first step and ends at
            // des; the weight is truncated to int.
            List<int> listpath = new List<int>();
            for (int i = 0; i < path.get_vertices().Count; i++)
            {
                if (path.get_vertices()[i].get_id() != src)
                    listpath.Add(path.get_vertices()[i].get_id());
            }
            
            PathInfo pathInfo = new PathInfo(listpath, (int)path.get_weight(), src, des);
            retVal.Add(pathInfo);
        }

        return retVal;
    }

    public List<PathInfo> SortPathList(List<PathInfo> listPath, int startNode)
    {
        // Compares paths node by node from startNode. At the first differing node, each step is
        // the ID difference from the last shared node; the smaller step sorts first, except that a
        // step of exactly -1 sorts last. E.g. from 5, next nodes 6 and 15 give steps 1 and 10, so
        // the path through 6 comes first.
        listPath.Sort(delegate (PathInfo path1, PathInfo path2)
        {
            int prev = startNode;
            for (int i = 0; i < path1.PathList.Count; i++)
            {
                int path1Index = path1.PathList[i];
                // If path2 runs out first, path1 sorts first; if path1 runs out while still
                // matching, they compare equal.
                if (path2.PathList.Count <= i)
                    return -1;
                int path2Index = path2.PathList[i];

                if (path1Index != path2Index)
                {
                    int dist1 = path1Index - prev;
                    int dist2 = path2Index - prev;
                    if (dist1 < dist2)
                    {
                        if (dist1 == -1)
                            return 1;
                        return -1;
                    }
                    else if (dist1 >= dist2)
                    {
                        if (dist2 != -1)
                            return 1;
                        return -1;
                    }
                }
                else
                {
                    prev = path1Index;
                }
            }
            return 0;
        });
        return listPath;
    }
}
