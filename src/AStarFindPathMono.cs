/*
 * Runs grid A* search over a static 2D array of AStarNode cells, with AStarFindPath holding all
 * shared state (grid, start, target, heuristic choice, diagonal flag, step costs) in static
 * fields. RandomMap must fill nodeList and set start and target before CalculatePath runs, because
 * the search reads them directly; Test chains map building, search and printing in that order.
 * CalculatePath scores every cell's H, then expands the lowest-F open cell until it reaches the
 * target or runs out of cells. It then follows parent links back to build a PathInfo and flags the
 * visited cells. PrintPath draws the grid from each node's flags.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Wall blocks movement, Start and Target mark the endpoints, and None leaves a cell plain and
/// walkable.
/// </summary>
public enum AStarNodeType
{
    Wall, Target, Start, None
}

[Serializable]
public class AStarNode
{
    private bool isStart = false;
    private bool isTarget = false;
    private bool canMove = true;
    private int xPos;
    private int yPos;
    private int fx;
    private int fy;
    /// <summary>
    /// Back-link to the cell this node was reached from; the path is rebuilt by following it from
    /// the target, and it stays null on the start cell.
    /// </summary>
    private AStarNode parent;
    private bool onPath;
    /// <summary>
    /// H is the heuristic estimate to the target set by calcH, G is the accumulated step cost from
    /// the start set by calcG or setG, and F is their sum.
    /// </summary>
    private int H;
    private int G;
    /// <summary>
    /// Set only after a search finishes, to record which list each cell ended in; the search itself
    /// tracks membership with its own lists.
    /// </summary>
    private bool open;
    private bool closed;

    /// <summary>
    /// fx and fy are the grid indices used for neighbour lookup, costs, heuristic and IDs; xPos and
    /// yPos are written only by setX and setY.
    /// </summary>
    public AStarNode(int x, int y)
    {
        isStart = false;
        isTarget = false;
        canMove = true;

        fx = x;
        fy = y;
    }

    public int getFX()
    {
        return fx;
    }

    public int getFY()
    {
        return fy;
    }
    public void setParent(AStarNode n)
    {
        parent = n;
    }
    public AStarNode getParent()
    {
        return parent;
    }
    public AStarNode setX(int x)
    {
        xPos = x;
        return this;
    }

    public AStarNode setY(int y)
    {
        yPos = y;
        return this;
    }

    public bool IsTarget()
    {
        return isTarget;
    }

    public bool IsStart()
    {
        return isStart;
    }

    public bool IsCanMove()
    {
        return canMove;
    }

    public bool isPath()
    {
        return onPath;
    }

    public void clear()
    {
        isStart = false;
        isTarget = false;
        canMove = true;
        onPath = false;
    }

    public void SetNodeType(AStarNodeType c)
    {
        // A cell already marked start, target or wall is reset first, including its path mark, so
        // roles never stack; passing None therefore turns such a cell back into a plain walkable
        // one.
        if (isStart || isTarget || !canMove)
        {
            clear();

        }

        if (c == AStarNodeType.Wall)
        {
            canMove = false;
        }
        else if (c == AStarNodeType.Target)
        {
            isTarget = true;
        }
        else if (c == AStarNodeType.Start)
        {
            isStart = true;
        }
    }

    public void setPath()
    {
        onPath = true;
    }

    //H
    public void calcH(AStarNode target, int h)
    {
        // Euclidean distance is truncated to an int before scaling by 10, e.g. dx=3, dy=4 gives
        // 5*10=50, while dx=dy=1 gives 1*10=10 rather than 14.
        if (h == 1)// euclidean method 
        {
            H = (int)Mathf.Sqrt((target.fx - fx) * (target.fx - fx) + (target.fy - fy) * (target.fy - fy)) * 10;
        }
        else if (h == 2)
        {
            // Octile distance: diagonal steps cover the shorter axis and straight steps the rest,
            // e.g. dx=5, dy=2 gives 14*2 + 10*3 = 58 with the default constants.
            int absFx = Mathf.Abs(target.fx - fx);
            int absFy = Mathf.Abs(target.fy - fy);

            if (absFx > absFy)
            {
                H = AStarFindPath.HEURISTIC_CONST * absFy + AStarFindPath.DEFAULT_PATH_DIS * (absFx - absFy);
            }
            else
            {
                H = AStarFindPath.HEURISTIC_CONST * absFx + AStarFindPath.DEFAULT_PATH_DIS * (absFy - absFx);
            }
        }
        else
        {
            // Any other h uses the squared distance with no scaling, e.g. dx=3, dy=4 gives 25.
            H = (target.fx - fx) * (target.fx - fx) + (target.fy - fy) * (target.fy - fy);

        }
    }

    //G
    public void calcG(AStarNode n)
    {
        // G is n's G plus a direction-dependent step; with the default constants a diagonal adds
        // 14, a step keeping fx adds 6 when fy grows and 8 when it shrinks, and a step keeping fy
        // adds 7 when fx grows and 5 when it shrinks. GetG applies the same rules from indices.
        int c = n.G; // father g
        if (fx != n.fx && fy != n.fy)//diagonal 
        {
            c += AStarFindPath.HEURISTIC_CONST;
        }
        else if (fx == n.fx) //vertically
        {
            if (fy > n.fy)
            {
                c += AStarFindPath.DEFAULT_PATH_DIS - 4;
            }
            else
            {
                c += AStarFindPath.DEFAULT_PATH_DIS - 2;
            }
        }
        else //hoziron
        {
            if (fx > n.fx)
            {
                c += (AStarFindPath.DEFAULT_PATH_DIS - 3);
            }
            else
            {
                c += (AStarFindPath.DEFAULT_PATH_DIS - 5);
            }
        }
        G = c;
    }
    public int getF()
    {
        // F orders the open list in MinOfList; H must already be set, which CalculatePath does for
        // every cell before searching.
        return G + H;
    }

    public int getG()
    {
        // Logs the step from the parent to this node each time G is read.
        Debug.LogError("From:(" + parent.getFX() + "_" + parent.getFY() + ") TO (" + fx + "_" + fy + ")_ Cost:" + G);
        return G;
    }
    public void setG(int x)
    {
        G = x;
    }

    public void deletePath()
    {
        if (onPath)
        {
            onPath = false;
        }
    }

    public void deleteOpenClosed()
    {
        open = false;
        closed = false;
    }

    public void setOpen()
    {
        open = true;
    }

    public void setClosed()
    {
        closed = true;
    }

    public int GetNodeID()
    {
        // Flattens the cell to one ID as fx*MATRIX_WIDTH + fy, e.g. (2,7) on the default 10-wide
        // grid gives 27; PathInfo stores these IDs.
        return fx * AStarFindPath.MATRIX_WIDTH + fy;
    }
}

public class AStarFindPath
{
    /// <summary>
    /// Selects the heuristic in calcH: 1 is Euclidean, 2 is octile, and any other value is squared
    /// distance.
    /// </summary>
    public static int h = 1; //default heuristic is euclidean method       
    public static int MATRIX_WIDTH = 10; // default matrix_with
    public static int MAXTRI_HEIGHT = 10; // - default height
    /// <summary>
    /// 10 is the straight-step base that GetG and calcG reduce by 2 to 5 depending on direction; 14
    /// is the diagonal step and the diagonal term of the octile heuristic.
    /// </summary>
    public static int DEFAULT_PATH_DIS = 10;
    public static int HEURISTIC_CONST = 14;
    public static AStarNode start;
    public static AStarNode target;
    public static AStarNode[,] nodeList;
    /// <summary>
    /// When false, only the four cells sharing a row or column with the current node are expanded.
    /// </summary>
    public static bool AllowDiagonal;
    
    public void Test()
    {
        RandomMap();
        CalculatePath();
        PrintPath();
    }


    public void RandomMap()
    {
        nodeList = new AStarNode[MATRIX_WIDTH, MAXTRI_HEIGHT];
        for (int r = 0; r < MAXTRI_HEIGHT; r++)
        {
            for (int c = 0; c < MATRIX_WIDTH; c++)
            {

                nodeList[r, c] = new AStarNode(r, c);

                // Start and target are fixed at (1,3) and (2,7); every other cell becomes a wall
                // with probability 1/4, since Random.Range(0,4) with ints returns 0 to 3.
                if (r == 1 && c == 3)
                {
                    nodeList[r, c].SetNodeType(AStarNodeType.Start);
                }
                else if (r == 2 && c == 7)
                {
                    nodeList[r, c].SetNodeType(AStarNodeType.Target);
                }
                else if (UnityEngine.Random.Range(0, 4) == 3)
                {
                    nodeList[r, c].SetNodeType(AStarNodeType.Wall);
                }
                else
                {
                    nodeList[r, c].SetNodeType(AStarNodeType.None);
                }

            }
        }


        start = nodeList[1, 3];
        target = nodeList[2, 7];
    }

    public static PathInfo CalculatePath()
    {
        PathInfo pathInfo = null;

        // H depends only on the target, so it is computed once for all cells before the search.
        for (int x = 0; x < MATRIX_WIDTH; x++)
        {
            for (int y = 0; y < MAXTRI_HEIGHT; y++)
            {
                nodeList[x, y].calcH(target, h);
            }
        }


        List<AStarNode> closed = new List<AStarNode>();
        List<AStarNode> open = new List<AStarNode>();

        AStarNode currentNode = start;
        // Each pass moves the current node from open to closed, stops if it is the target, relaxes
        // its in-bounds neighbours, then picks the open node with the lowest F as the next current
        // node.
        do
        {
            open.Remove(currentNode);
            closed.Add(currentNode);
            if (start == target)
            {
                Debug.LogError("SameNode");
            }

            if (currentNode == target)
            {
                Debug.LogError("Target:" + open.Count);
                break;
            }
            // Scans the 3x3 block around the current node; the current node itself is skipped by
            // the closed check, since it was just added.
            for (int i = currentNode.getFX() - 1; i <= currentNode.getFX() + 1; i++)
            {
                if (i < 0 || i > MATRIX_WIDTH - 1)
                {
                    continue;
                }

                for (int j = currentNode.getFY() - 1; j <= currentNode.getFY() + 1; j++)
                {

                    if (j < 0 || j > MAXTRI_HEIGHT - 1)
                    {
                        continue;
                    }

                    if (AllowDiagonal == false)
                    {
                        //horizontal-diagonal
                        if (i != currentNode.getFX() && j != currentNode.getFY())
                        {
                            continue;
                        }
                    }

                    AStarNode neighbour = nodeList[i, j];

                    // Walls and already expanded cells are never reopened.
                    if (!neighbour.IsCanMove() || closed.Contains(neighbour))
                    {
                        continue;
                    }

                    if (open.Contains(neighbour))
                    {
                        // A cell already open is reparented only if reaching it through the
                        // current node gives a strictly lower G.
                        int costThroughCurrent = currentNode.getG();
                        costThroughCurrent += GetG(i, j, currentNode);

                        if (costThroughCurrent < neighbour.getG())
                        {
                            neighbour.setG(costThroughCurrent);

                            neighbour.setParent(currentNode);
                        }
                    }
                    else
                    {
                        // A newly seen cell gets the current node as parent and its G from calcG.
                        neighbour.setParent(currentNode);
                        open.Add(neighbour);
                        neighbour.calcG(currentNode);
                    }
                }
            }

            // An empty open list means every reachable cell was expanded without meeting the
            // target; the closed cells are flagged for display and null is returned.
            if (open.Count == 0)
            {
                foreach (AStarNode n in closed)
                {
                    n.setClosed();
                }
                Debug.LogError("\n\n\n   Không tìm thấy đường đi!!!\n\n - Tổng số nút đã duyệt: " + closed.Count.ToString());
                return pathInfo;
            }

            currentNode = MinOfList(open);

        } while (true);

        int pathLength = 1;
        Debug.LogError("Path");
        pathInfo = new PathInfo();
        // Walks back from the target through its parents. The target and start are not added, so
        // PathList holds only the intermediate cells, nearest-to-target first. pathLength ends up as
        // that count plus one.
        while (true)
        {
            AStarNode parent = currentNode.getParent();
            currentNode = parent;
            if (parent == null || currentNode == start)
            {
                Debug.LogError("EndPath");
                break;
            }
            currentNode.setPath();
            currentNode.getG();
            pathLength++;
            pathInfo.PathList.Add(currentNode.GetNodeID());
        }
        // Distance is the target's accumulated G, not the count of cells.
        pathInfo.Distance = target.getG();
        pathInfo.StartNode = start.GetNodeID();
        pathInfo.EndNode = target.GetNodeID();
        Debug.Log("\n\n  - Tổng số nút đã duyệt: " + (open.Count + closed.Count) + "\n\n  - Chi phí đường đi: " + target.getG() + "\n\n  - Số nút để tới đích: " + pathLength);

        // Copies final list membership into each node's flags.
        foreach (AStarNode n in open)
        {
            n.setOpen();
        }
        foreach (AStarNode n in closed)
        {
            n.setClosed();
        }
        return pathInfo;

    }

    public static AStarNode MinOfList(List<AStarNode> open)
    {
        // Linear scan with strict <, so among equal F values the earliest added node wins; the
        // caller only calls it on a non-empty list.
        AStarNode min = open[0];
        foreach (AStarNode n in open)
        {
            if (n.getF() < min.getF())
            {
                min = n;
            }
        }
        return min;
    }

    public static int GetG(int i, int j, AStarNode currentNode)
    {
        // Returns only the step cost from currentNode to cell (i,j), by the same direction rules
        // as calcG, so the caller adds currentNode's G itself.
        int c = 0;

        if (i != currentNode.getFX() && j != currentNode.getFY())//diagonal 
        {
            c += HEURISTIC_CONST;

        }
        else if (i == currentNode.getFX()) //vertically
        {
            if (j > currentNode.getFY())
            {
                c += DEFAULT_PATH_DIS - 4;
            }
            else
            {
                c += DEFAULT_PATH_DIS - 2;
            }
        }
        else //hoziron
        {
            if (i > currentNode.getFX())
            {
                c += (DEFAULT_PATH_DIS - 3);
            }
            else
            {
                c += (DEFAULT_PATH_DIS - 5);
            }
        }

        return c;
    }

    public static void PrintPath()
    {
        // Prints one row per r; walls take precedence over target, start and path marks, shown as
        // +, T, S and P, with - for plain cells.
        for (int r = 0; r < MAXTRI_HEIGHT; r++)
        {
            string eRowString = string.Empty;
            for (int c = 0; c < MATRIX_WIDTH; c++)
            {
                if (!nodeList[r, c].IsCanMove())
                {
                    eRowString += "+";
                }
                else if (nodeList[r, c].IsTarget())
                {
                    eRowString += "T";
                }
                else if (nodeList[r, c].IsStart())
                {
                    eRowString += "S";
                }
                else if (nodeList[r, c].isPath())
                {
                    eRowString += "P";
                }
                else
                    eRowString += "-";
            }

            Debug.LogError(eRowString);
        }
    }
}
