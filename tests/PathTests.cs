using System.Linq;
using System.Collections.Generic;
using VELRERA.Graph;
using Xunit;

/// <summary>
/// The path searches: DungeonFindPath over a room's nodes, Yen's k shortest paths, the floor
/// reachability check and the A* demo.
/// </summary>
public class PathTests
{
    /// <summary>
    /// A 7x7 room whose listed nodes are blocked, turned into the step matrix by the game's own
    /// RoomNodeController.MapToMatrix.
    /// </summary>
    private static int[,] RoomMatrix(params int[] blocked)
    {
        RoomController room = new RoomController();
        for (int i = 0; i < 49; i++)
        {
            bool border = i % 7 == 0 || i / 7 == 0 || i / 7 == 6 || i % 7 == 6;
            NodeData data = new NodeData();
            data.NodeID = i;
            data.Type = border || System.Array.IndexOf(blocked, i) >= 0 ? NodeType.None : NodeType.EmptyNode;
            RoomNodeObject node = new RoomNodeObject();
            node.RoomNodeData = data;
            room.ListNode.Add(node);
        }
        RoomNodeController controller = new RoomNodeController();
        controller.Room = room;
        controller.MapToMatrix();
        return controller.matrixMap;
    }

    [Fact]
    public void DungeonFindPathTakesTheShorterWayRoundAndNoneToAWalledInNode()
    {
        // The centre 3x3 is blocked except node 24, leaving a ring: from 9 to 33 the right-hand
        // way takes 6 steps and the left-hand way 10; node 24 is walled in.
        int[,] matrix = RoomMatrix(16, 17, 18, 23, 25, 30, 31, 32);

        Assert.Null(new DungeonFindPath().GetShortestPath(9, 24, matrix));
        PathInfo path = new DungeonFindPath().GetShortestPath(9, 33, matrix);
        Assert.Equal(new List<int> { 10, 11, 12, 19, 26, 33 }, path.PathList);
        Assert.Equal(6, path.Distance);
    }

    [Fact]
    public void YenGivesDistinctLooplessPathsLightestFirst()
    {
        // Row 5 and column 5 blocked leave a 4x4 grid of nodes 8 to 32: twenty routes of 6 steps
        // from corner to corner, then (the grid being bipartite) routes of 8 steps.
        int[,] matrix = RoomMatrix(12, 19, 26, 33, 36, 37, 38, 39, 40);
        Graph graph = new VariableGraph(matrix);
        List<Path> paths = new YenTopKShortestPathsAlg(graph).get_shortest_paths(graph.get_vertex(8), graph.get_vertex(32), 40);

        Assert.Equal(40, paths.Count);
        HashSet<string> routes = new HashSet<string>();
        for (int k = 0; k < paths.Count; k++)
        {
            List<IBaseVertex> vertices = paths[k].get_vertices();
            Assert.Equal(k < 20 ? 6 : 8, paths[k].get_weight());
            Assert.Equal(vertices.Count - 1, paths[k].get_weight());
            Assert.Equal(vertices.Count, new HashSet<IBaseVertex>(vertices).Count);
            Assert.Equal(8, vertices[0].get_id());
            Assert.Equal(32, vertices[vertices.Count - 1].get_id());
            for (int i = 1; i < vertices.Count; i++)
            {
                Assert.Equal(1, matrix[vertices[i - 1].get_id(), vertices[i].get_id()]);
            }
            Assert.True(routes.Add(paths[k].ToString()), paths[k].ToString());
        }
    }

    /// <summary>
    /// A 15-room floor whose rooms (four to a row) share the listed doors, turned into the door
    /// matrix by the game's own FloorData.ConvertFloorStreetToMatrix.
    /// </summary>
    private static int[,] FloorMatrix(params int[] doors)
    {
        FloorData floor = new FloorData();
        for (int i = 0; i < 15; i++)
        {
            floor.Rooms.Add(new RoomData());
        }
        for (int i = 0; i < doors.Length; i += 2)
        {
            bool up = doors[i + 1] == doors[i] + 4;
            floor.Rooms[doors[i]].DoorList.Add(new DoorData() { Pos = up ? DoorPos.Top : DoorPos.Left });
            floor.Rooms[doors[i + 1]].DoorList.Add(new DoorData() { Pos = up ? DoorPos.Bottom : DoorPos.Right });
        }
        return floor.ConvertFloorStreetToMatrix();
    }

    [Fact]
    public void CheckExitAllPathNeedsEveryRoomReachable()
    {
        // Each row joined left to right and the rows joined at column 0; the cut floor lacks the
        // door from room 13 to room 14, the only one into room 14.
        int[] cut = { 0, 1, 1, 2, 2, 3, 4, 5, 5, 6, 6, 7, 8, 9, 9, 10, 10, 11, 12, 13, 0, 4, 4, 8, 8, 12 };
        List<int> connected = new List<int>(cut) { 13, 14 };

        Assert.True(GaltatoFindShortestPath.CheckExitAllPath(0, FloorMatrix(connected.ToArray())));
        Assert.False(GaltatoFindShortestPath.CheckExitAllPath(0, FloorMatrix(cut)));
    }

    [Fact]
    public void AStarFindsAPathOnItsMap()
    {
        AStarFindPath demo = new AStarFindPath();
        demo.Test();
        demo.RandomMap();
        // About a quarter of the cells are walls (Random.Range(0, 4) == 3); cleared to know the way.
        Assert.Contains(AStarFindPath.nodeList.Cast<AStarNode>(), n => !n.IsCanMove());
        foreach (AStarNode n in AStarFindPath.nodeList) if (!n.IsStart() && !n.IsTarget()) n.SetNodeType(AStarNodeType.None);

        // With no walls: from (1,3) along row 1 to (1,7),
        // then down to (2,7), at 6 a step along the row and 7 down. Cells nearest the target first.
        PathInfo path = AStarFindPath.CalculatePath();
        Assert.Equal(new List<int> { 17, 16, 15, 14 }, path.PathList);
        Assert.Equal(31, path.Distance);
        Assert.Equal(13, path.StartNode);
        Assert.Equal(27, path.EndNode);
    }
}
