/*
 * Builds and manages the 7x7 grid of node objects for the current dungeon room, and answers grid
 * questions for the player, enemies and traps. GeneralRoomOfObject loads the room's data and lays
 * out ListNode so that each index equals its NodeID, with the outer ring marked None; many other
 * methods index ListNode by that ID and rely on it having run. Pathfinding, matrix and line-drag
 * queries are passed to RoomNode, and door, trap, enemy, obstacle and treasure work goes to their
 * controllers. The class itself finds neighbours, lights targets, finds runs of three or more
 * same-type enemies in a row or column, checks trap ranges, searches for a free nearby node and
 * tears the room down when it changes.
 */
#region

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class RoomController : MonoBehaviour
{
    /// <summary>
    /// Both sizes are 7, so NodeID = row * 7 + column runs from 0 to 48; several methods divide or
    /// take remainders by ROOM_WIDTH and ROOM_HEIGHT interchangeably, so the grid math depends on
    /// the two being equal.
    /// </summary>
    public const int ROOM_WIDTH = 7;
    public const int ROOM_HEIGHT = 7;
    public GameObject NodeObjectPrefab;
    public Transform MapParent;
    public TrapController Trap;
    public EnemyController EnemyList;
    public TreasureBoxController TreasureBox;
    public ObstacleController Obstalces;
    public RoomData Data;
    public DoorController DoorController;
    public RoomBackground RoomBG;
    /// <summary>
    /// Local position of node 0 at the top-left; columns step +120 in x and rows step -120 in y
    /// from here.
    /// </summary>
    public static Vector3 StartPos = new Vector3(-360, 360, 0);
    public RoomNodeController RoomNode;
    public List<Sprite> GameBG;
    /// <summary>
    /// After GeneralRoomOfObject, holds one node object per NodeID, and the same objects are reused
    /// for every later room.
    /// </summary>
    public List<RoomNodeObject> ListNode = new List<RoomNodeObject>();
    /// <summary>
    /// Nodes whose line and light effects ResetAllLineNode and ResetAllLightNode clear; this class
    /// only reads the list.
    /// </summary>
    public List<RoomNodeObject> LinePathInfo = new List<RoomNodeObject>();

    /// <summary>
    /// Food objects added through AddFood and DestroyFood and recycled all together by HideAllFood.
    /// </summary>
    public List<FoodObject> ListFood = new List<FoodObject>();
    public Image BaseBG01;
    public Image BaseBG02;
    public void InitBackgroundByFloor()
    {
        // Nine floors share one background: floors 1 to 9 give index 0 and floors 10 to 18 give
        // index 1, so GameBG needs an entry for every block of nine floors reached.
        int idxBG = (DungeonGameManager.FloorNumber-1) / 9;
        BaseBG01.sprite = GameBG[idxBG];
        BaseBG02.sprite = GameBG[idxBG];
    }
    public void InitRoomObject()
    {
        //trap and enemy is belong to room
        GeneralRoomOfObject();
    }
    public void CreateListTrap()
    {
        Trap.CreateListTrap();
    }
    public void CreateListEnemy()
    {
        EnemyList.CreateListEnemy();
    }
    public void CreateListObstacle()
    {
        Obstalces.CreateListObstacle();
    }
    public void GeneralRoomOfObject()
    {
        // The room's data is taken from the current floor before the grid is built.
        Data = Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom];

        //init border nodes as None Node
        for (int i = 0; i < ROOM_WIDTH * ROOM_HEIGHT; i++)
        {
            var data = new NodeData();
            data.NodeID = i;
            // Row 0, row 6, column 0 and column 6 form the outer ring. For example, node 7 (row 1,
            // column 0) becomes None and node 8 becomes EmptyNode, leaving a 5x5 playable area.
            if (i % ROOM_WIDTH == 0 || i / ROOM_WIDTH == 0 || i / ROOM_WIDTH == ROOM_HEIGHT - 1 || i % ROOM_WIDTH == ROOM_WIDTH - 1)
            {
                data.Type = NodeType.None;
            }
            else
            {
                data.Type = NodeType.EmptyNode;
            }

            RoomNodeObject roomNode = null;
            // A node object is spawned only the first time an index is reached; later rooms
            // reinitialise the existing object, which keeps ListNode[i] holding NodeID i.
            if (ListNode.Count <= i)
            {
                GameObject node = NodeObjectPrefab.Spawn(MapParent);
                node.transform.localScale = Vector3.one;
                roomNode = node.GetComponent<RoomNodeObject>();
                ListNode.Add(roomNode);
            }
            else
            {
                roomNode = ListNode[i];
            }

            roomNode.InitNodeObject(data);
            // Example: node 24 is column 3, row 3, so it lands at (-360 + 360, 360 - 360) = (0,
            // 0), the centre of the grid.
            float posx = ((i % ROOM_WIDTH) * 120);
            float posy = ((i / ROOM_WIDTH) * 120);
            roomNode.transform.localPosition = StartPos + new Vector3(posx, -posy, 0);
            roomNode.name = i.ToString("00") + "_node";
        }
    }
    public void CreateDoor()
    {
        DoorController.CreateDoor();
    }
    public void OpenDoorWhenDestroyAllEnemy()
    {
        DoorController.OpenDoorWhenDestroyAllEnemy();
    }
    public void CloseDoor()
    {
        DoorController.CloseDoor();
    }
    /// <summary>
    /// This and the path, matrix and line-drag queries below pass their arguments straight to
    /// RoomNode and return its result.
    /// </summary>
    public PathInfo GetShortestPath(int startNode, int endNode, bool freeEndNode = false)
    {
        return RoomNode.GetShortestPath(startNode, endNode, freeEndNode);
    }
    public PathInfo GetShortestPathWithNeedleTrap(int startNode, int endNode, bool freeEndNode = false)
    {
        return RoomNode.GetShortestPathWithNeedleTrap(startNode, endNode, freeEndNode);
    }
    public PathInfo GetShortestPathForAttack(int startNode, int endNode, bool freeEndNode = false, bool isAttack = true)
    {
        return RoomNode.GetShortestPathForAttack(startNode, endNode, freeEndNode, isAttack);
    }
    public void MapToMatrix(bool canThroughNeedle = false)
    {
        RoomNode.MapToMatrix(canThroughNeedle);
    }
    public void MapToMatrix(int endNode, bool canThroughNeedle = false, bool isAttack = false)
    {
        RoomNode.MapToMatrix(endNode, canThroughNeedle, isAttack);
    }
    public int GetMatrixValue(int startNode, int endNode, bool isFreeEndNode = false, bool canThroughNeedle = true)
    {
        return RoomNode.GetMatrixValue(startNode, endNode, isFreeEndNode, canThroughNeedle);
    }
    public bool CheckAvaiableNodeWithThroughNeedle(NodeData data)
    {
        return RoomNode.CheckAvaiableNodeWithThroughNeedle(data);
    }
    public bool CheckAvaiableNode(NodeData data)
    {
        return RoomNode.CheckAvaiableNode(data);
    }
    public bool CheckNeighborNode(int startNode, int endNode)
    {
        return RoomNode.CheckNeighborNode(startNode, endNode);
    }
    public void ResetLinePathNode()
    {
        RoomNode.ResetLinePathNode();
    }
    public void StartInitLinePath(RoomNodeObject nodeObject)
    {
        RoomNode.StartInitLinePath(nodeObject);
    }
    public void AddNewNodeWhenDrag(Vector3 pos)
    {
        RoomNode.AddNewNodeWhenDrag(pos);
    }
    public RoomNodeObject GetNodeByNodePosition(Vector3 pos)
    {
        return RoomNode.GetNodeByNodePosition(pos);
    }
    public bool CheckExitPathInTwoNode(RoomNodeObject node)
    {
        return RoomNode.CheckExitPathInTwoNode(node);
    }
    public RoomNodeObject GetNodeByNodeID(int nodeID)
    {
        return RoomNode.GetNodeByNodeID(nodeID);
    }
    public PathInfo GetLinePath()
    {
        return RoomNode.GetLinePath();
    }
    public void ResetAllLineNode()
    {
        for (int i = 0; i < LinePathInfo.Count; i++)
        {
            LinePathInfo[i].ResetLineNode();
        }
    }
    public void ResetAllLightNode()
    {
        for (int i = 0; i < LinePathInfo.Count; i++)
        {
            LinePathInfo[i].DisableLightEffect();
        }
    }
    public void ResetAllNode()
    {
        for (int i = 0; i < ListNode.Count; i++)
        {
            ListNode[i].ResetAllNode();
        }
    }
    public void SetDataInNode(CharacterBase character, int nodeID)
    {
        ListNode[nodeID].RoomNodeData.AddCharacterData(character);
    }
    public void SetDataInNode(CharacterBase character, RoomNodeObject nodeObj)
    {
        nodeObj.RoomNodeData.AddCharacterData(character);
    }
    public void ResetDataInNode(int nodeID)
    {
        // Replaces the node's character list with a new empty one, which drops every character
        // recorded there and not only the player.
        ListNode[nodeID].RoomNodeData.CharacterData = new List<CharacterBase>();
    }
    public void ResetDataInNode(RoomNodeObject nodeObj)
    {
        nodeObj.RoomNodeData.CharacterData = new List<CharacterBase>();
    }
    public void RemovePlayerDataInNode(int nodeID)
    {
        // Removes only the player held by DungeonGameManager and leaves enemies or boxes in the
        // node.
        ListNode[nodeID].RoomNodeData.RemoveCharacterData(Singleton<DungeonGameManager>.Instance.Player);
    }
    public void RemovePlayerDataInNode(RoomNodeObject nodeObj)
    {
        nodeObj.RoomNodeData.RemoveCharacterData(Singleton<DungeonGameManager>.Instance.Player);
    }
    public void StartEnemyAttack(int currentNode)
    {
        // Gathers each adjacent enemy that passes CheckEnemyCanAttack and hands the list to
        // EnemyList, even when the list is empty.
        List<RoomNodeObject> neighbors = GetNeighborNode(currentNode);
        List<EnemyObject> listEnemy = new List<EnemyObject>();
        for (int i = 0; i < neighbors.Count; i++)
        {
            if (neighbors[i].RoomNodeData.CharacterData.Count > 0)
            {
                CharacterBase character = neighbors[i].RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
                if (character != null)
                {
                    if (character.GetComponent<EnemyObject>().CheckEnemyCanAttack())
                        listEnemy.Add(character.gameObject.GetComponent<EnemyObject>());
                }
            }
        }
        //Start all Enemy Attack
        EnemyList.InitEnemyAttack(listEnemy);
    }
    public RoomNodeObject CheckExitEnemyForAttack(int currentNode)
    {
        List<RoomNodeObject> neighbors = new List<RoomNodeObject>();
        //Add all neighbor Node 
        neighbors = GetNeighborNode(currentNode);
        for (int i = 0; i < neighbors.Count; i++)
        {
            if (neighbors[i].RoomNodeData.CharacterData.Count > 0)
            {
                CharacterBase character = neighbors[i].RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
                if (character != null)
                {
                    // Returns the first neighbour holding an enemy, in top, right, bottom, left
                    // order, or null when no enemy is adjacent.
                    return neighbors[i];
                }
            }
        }
        return null;
    }
    public void ViewTargetWhenNeightborWithEnemy(int currentNode)
    {
        List<RoomNodeObject> neighbors = new List<RoomNodeObject>();
        //Add all neighbor Node 
        neighbors = GetNeighborNode(currentNode);
        for (int i = 0; i < neighbors.Count; i++)
        {
            if (neighbors[i].RoomNodeData.CharacterData.Count > 0)
            {
                CharacterBase character = neighbors[i].RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
                if (character != null)
                {
                    // An adjacent enemy is always lit; a treasure box is lit only while it is
                    // still closed.
                    neighbors[i].EnableLightEffect();
                }
                else
                {
                    //View Target when meet Treasure Box
                    CharacterBase characterBox = neighbors[i].RoomNodeData.GetCharacterByType(DungeonCharacterType.TreasureBox);
                    if (characterBox != null)
                    {
                        if (!characterBox.GetComponent<TreasureBoxObject>().Data.IsOpen)
                            neighbors[i].EnableLightEffect();
                    }
                }
            }
        }
    }
    public void ResetPlayerOfTargetWhenMoveOrAttack(int currentNode)
    {
        List<RoomNodeObject> neighbors = new List<RoomNodeObject>();

        //Add all neighbor Node 
        neighbors = GetNeighborNode(currentNode);
        for (int i = 0; i < neighbors.Count; i++)
        {
            if (neighbors[i].RoomNodeData.CharacterData.Count > 0)
            {
                CharacterBase character = neighbors[i].RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
                if (character != null)
                {
                    neighbors[i].DisableLightEffect();
                }
                else
                {
                    CharacterBase characterBox = neighbors[i].RoomNodeData.GetCharacterByType(DungeonCharacterType.TreasureBox);
                    if (characterBox != null)
                    {
                        // A box is unlit whether it is open or not, since IsOpen is not read here.
                        neighbors[i].DisableLightEffect();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the up to four orthogonal neighbours in top, right, bottom, left order. For an
    /// interior current node, only interior nodes (rows and columns 1 to 5) are returned.
    /// </summary>
    public List<RoomNodeObject> GetNeighborNode(int currentNode)
    {
        List<RoomNodeObject> neighbors = new List<RoomNodeObject>();

        int left = currentNode - 1;
        int right = currentNode + 1;
        int top = currentNode - ROOM_WIDTH;
        int bottom = currentNode + ROOM_WIDTH;

        // Integer division gives the row, and top is kept only in rows 1 to 4. A negative index
        // fails because -1 / 7 is 0 in C#.
        if (top / ROOM_HEIGHT < ROOM_HEIGHT - 2 && top / ROOM_HEIGHT > 0)
        {
            neighbors.Add(ListNode[top]);
        }
        // Right is kept only in columns 2 to 5, which rejects the right border and a wrap into
        // column 0 of the next row.
        if (right % ROOM_WIDTH > 1 && right % ROOM_WIDTH < ROOM_WIDTH - 1)
        {
            neighbors.Add(ListNode[right]);
        }
        // Bottom is kept only in rows 2 to 5, so the bottom border row is never returned.
        if (bottom / ROOM_HEIGHT < ROOM_HEIGHT - 1 && bottom / ROOM_HEIGHT > 1)
        {
            neighbors.Add(ListNode[bottom]);
        }
        // Left is kept only in columns 1 to 4; -1 % 7 is -1 in C#, so node 0 has no left
        // neighbour.
        if (left % ROOM_WIDTH > 0 && left % ROOM_WIDTH < ROOM_WIDTH - 2)
        {
            neighbors.Add(ListNode[left]);
        }
        // Example: node 8 (row 1, column 1) yields [9, 15], and node 24 yields [17, 25, 31, 23].
        return neighbors;
    }
    /// <summary>
    /// Converts an ID difference into an offset of half the 120-unit node spacing toward the
    /// target. For example, +1 (right) gives (60, 0) and +7 (the row below) gives (0, -60). Any
    /// other difference gives zero.
    /// </summary>
    public static Vector3 GetAddPosForAttack(int distance)
    {
        Vector3 vectorAdd = Vector3.zero;
        if (distance == 1)
        {
            vectorAdd = new Vector3(60, 0);
        }
        else if (distance == -1)
        {
            vectorAdd = new Vector3(-60, 0);
        }
        else if (distance == ROOM_WIDTH)
        {
            vectorAdd = new Vector3(0, -60);
        }
        else if (distance == -ROOM_WIDTH)
        {
            vectorAdd = new Vector3(0, 60);
        }
        return vectorAdd;
    }
    //Get Enemy List if exit enemy same type in line
    public void GetEnemyListSampleLine()
    {
        // Both directions are gathered before any enemy is removed, so a node shared by a
        // horizontal and a vertical run is in both lists.
        List<List<RoomNodeObject>> listHorizontal = GetListEnemySameHorizontal();
        List<List<RoomNodeObject>> listVertical = GetListEnemySameVertical();
        // Destroy Horizontal line same enemy
        for (int i = 0; i < listHorizontal.Count; i++)
        {
            List<RoomNodeObject> list = listHorizontal[i];
            for (int j = 0; j < list.Count; j++)
            {
                RoomNodeObject node = list[j];
                node.RemoveEnemyInNode();
            }
        }
        //Destroy Vertical line same enemy
        for (int i = 0; i < listVertical.Count; i++)
        {
            List<RoomNodeObject> list = listVertical[i];
            for (int j = 0; j < list.Count; j++)
            {
                RoomNodeObject node = list[j];
                node.RemoveEnemyInNode();
            }
        }
    }
    public bool CheckIsExitListSampleLine()
    {
        List<List<RoomNodeObject>> listHorizontal = GetListEnemySameHorizontal();
        List<List<RoomNodeObject>> listVertical = GetListEnemySameVertical();
        if(listHorizontal.Count > 0 || listVertical.Count > 0)
        {
            return true;
        }
        return false;
    }
    public List<List<RoomNodeObject>> GetListEnemySameHorizontal()
    {
        // Scans rows 1 to 5 across columns 1 to 5 for runs of at least three neighbouring enemies
        // of one type. Example: row 2 holding types A, A, A, B, B yields the run [15, 16, 17], and
        // the two-node run [18, 19] is dropped.
        float NUM_MIN_SAMPLE_LINE = 3;
        List<List<RoomNodeObject>> listResult = new List<List<RoomNodeObject>>();
        //Get List Sample Enemy in Horizontal
        for (int i = 1; i < ROOM_HEIGHT - 1; i++)
        {
            List<RoomNodeObject> list = new List<RoomNodeObject>();
            // i * ROOM_HEIGHT is the first ID of row i only because both sizes are 7; the run
            // starts at column 1.
            int start = i * ROOM_HEIGHT;
            list.Add(ListNode[start+1]);

            for (int j = 2; j < ROOM_WIDTH-1; j++)
            {
                if (CheckNeightborNodeSameValue(ListNode[start+j-1],ListNode[start+j]))
                {
                    list.Add(ListNode[start + j]);
                }
                else
                {
                    // A run closes when the type changes or a node has no enemy, and it is kept
                    // only if it holds three or more nodes.
                    if(list.Count >= NUM_MIN_SAMPLE_LINE)
                    {
                        // Check exit Data
                        if (CheckIsCanDestroyEnemyList(list))
                        {
                            listResult.Add(list);
                        }                        
                    }
                    // The node that broke the run starts the next one. A node without an enemy
                    // cannot grow a run, since CheckNeightborNodeSameValue needs an enemy in both
                    // nodes.
                    list = new List<RoomNodeObject>();
                    list.Add(ListNode[start + j]);
                }
            }
            //last list Enemy
            if (list.Count >= NUM_MIN_SAMPLE_LINE)
            {
                // Check exit Data
                if (CheckIsCanDestroyEnemyList(list))
                {
                    listResult.Add(list);
                }
            }
        }


        for (int i = 0; i < listResult.Count; i++)
        {
            List<RoomNodeObject> ListEnemySample = listResult[i];
            string listStr = string.Empty;
            for (int j = 0; j < ListEnemySample.Count; j++)
            {
                listStr += ListEnemySample[j].RoomNodeData.NodeID.ToString() + " ";
            }
        }
        return listResult;
    }
    /// <summary>
    /// Same scan as the horizontal one, down columns 1 to 5 over rows 1 to 5. Example: column 3
    /// holding one enemy type in rows 2 to 4 yields [17, 24, 31].
    /// </summary>
    public List<List<RoomNodeObject>> GetListEnemySameVertical()
    {
        float NUM_MIN_SAMPLE_LINE = 3;
        List<List<RoomNodeObject>> listResult = new List<List<RoomNodeObject>>();
        //Get List Sample Enemy in Vertical
        for (int i = 1; i < ROOM_WIDTH - 1; i++)
        {
            List<RoomNodeObject> list = new List<RoomNodeObject>();
            list.Add(ListNode[i+ROOM_WIDTH]);

            for (int j = 2; j < ROOM_HEIGHT-1; j++)
            {
                if (CheckNeightborNodeSameValue(ListNode[i + (j-1) * ROOM_WIDTH], ListNode[i+j*ROOM_WIDTH]))
                {
                    list.Add(ListNode[i + j * ROOM_WIDTH]);
                }
                else
                {
                    if (list.Count >= NUM_MIN_SAMPLE_LINE)
                    {
                        // Check exit Data
                        if (CheckIsCanDestroyEnemyList(list))
                        {
                            listResult.Add(list);
                        }
                    }
                    list = new List<RoomNodeObject>();
                    list.Add(ListNode[i + j * ROOM_WIDTH]);
                }
            }
            //last list Enemy
            if (list.Count >= NUM_MIN_SAMPLE_LINE)
            {
                // Check exit Data
                if (CheckIsCanDestroyEnemyList(list))
                {
                    listResult.Add(list);
                }
            }
        }


        for (int i = 0; i < listResult.Count; i++)
        {
            List<RoomNodeObject> ListEnemySample = listResult[i];
            string listStr = string.Empty;
            for (int j = 0; j < ListEnemySample.Count; j++)
            {
                listStr += ListEnemySample[j].RoomNodeData.NodeID.ToString() + " ";
            }
        }
        return listResult;
    }
    /// <summary>
    /// The result depends on the first node alone: true if it holds an enemy, and false if it does
    /// not or the list is empty. A run of two or more built by the scans always starts with an
    /// enemy.
    /// </summary>
    public bool CheckIsCanDestroyEnemyList(List<RoomNodeObject> listEnemy)
    {
        for (int i = 0; i < listEnemy.Count; i++)
        {
            CharacterBase enemyNeightbor = listEnemy[i].RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
            if (enemyNeightbor != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// True only when both nodes hold an enemy and their EnemyObject data types match, so an empty
    /// node never matches.
    /// </summary>
    public bool CheckNeightborNodeSameValue(RoomNodeObject startNode, RoomNodeObject endNode)
    {
        CharacterBase enemyStart = startNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
        CharacterBase enemyNeightbor = endNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
        if (enemyStart != null && enemyNeightbor != null)
        {
            if(enemyStart.gameObject.GetComponent<EnemyObject>().Data.Type
                == enemyNeightbor.gameObject.GetComponent<EnemyObject>().Data.Type)
            {
                return true;
            }
        }
        return false;
    }
    public bool CheckExitTargetInTrapRange(int currentNode,TrapDirect direct,TrapType type)
    {
        // Builds the list of node IDs the trap reaches from its own node and direction, then
        // reports whether any of them holds a target.
        List<int> listNodeChecker = new List<int>();
        switch (direct)
        {
            case TrapDirect.Top:
                if (type == TrapType.Fire)
                {
                    // Fire reaches three nodes. Top steps by +ROOM_WIDTH toward higher IDs, which
                    // are drawn lower on screen; for example, a Fire trap at node 3 facing Top
                    // checks 10, 17 and 24.
                    listNodeChecker = new List<int>() { currentNode + ROOM_WIDTH , currentNode + ROOM_WIDTH * 2, currentNode + ROOM_WIDTH * 3 };
                }
                else
                {
                    // Other types reach five nodes in the same direction, e.g. 10, 17, 24, 31 and
                    // 38 from node 3.
                    for (int i = 1; i < ROOM_HEIGHT - 1; i++)
                    {
                        listNodeChecker.Add(currentNode + (i * ROOM_WIDTH));
                    }
                }
                break;
            case TrapDirect.Bottom:
                if (type == TrapType.Fire)
                {
                    listNodeChecker = new List<int>() { currentNode - ROOM_WIDTH , currentNode - ROOM_WIDTH * 2, currentNode - ROOM_WIDTH * 3 };
                }
                else
                {
                    for (int i = 1; i < ROOM_HEIGHT - 1; i++)
                    {
                        listNodeChecker.Add(currentNode - (i * ROOM_WIDTH));
                    }
                }
                break;
            case TrapDirect.Left:
                if (type == TrapType.Fire)
                {
                    listNodeChecker = new List<int>() { currentNode - 1, currentNode - 2, currentNode - 3 };
                }
                else
                {
                    for (int i = 1; i < ROOM_WIDTH - 1; i++)
                    {
                        listNodeChecker.Add(currentNode - i);
                    }
                }
                
                break;
            case TrapDirect.Right:
                if (type == TrapType.Fire)
                {
                    listNodeChecker = new List<int>() { currentNode + 1, currentNode + 2, currentNode + 3 };
                }
                else
                {
                    for (int i = 1; i < ROOM_WIDTH - 1; i++)
                    {
                        listNodeChecker.Add(currentNode + i);
                    }
                }
                
                break;
            default:
                break;
        }
        // A needle trap ignores its direction and checks only its own node.
        if (type == TrapType.Needle)
        {
            listNodeChecker = new List<int>() { currentNode };
        }
        //Check if exit active character in node
        for (int i = 0; i < listNodeChecker.Count; i++)
        {
            // IDs outside 0 to ListNode.Count - 1 are skipped, so a range that runs past the top
            // or bottom edge is cut short.
            if (listNodeChecker[i] >= 0 && listNodeChecker[i] < ListNode.Count)
            {
                RoomNodeObject nodeToCheck = ListNode[listNodeChecker[i]];
                // An active character or a treasure box in any checked node counts as a target.
                if (nodeToCheck.CheckIsExitActiveCharacterInNode() || nodeToCheck.RoomNodeData.CheckExitsTreasureBox())
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Returns the node itself if it is free; otherwise it searches outward through neighbours
    /// breadth-first and returns the first free one found, or null.
    /// </summary>
    public RoomNodeObject GetFreeAroundNode(RoomNodeObject currentNode)
    {
        List<RoomNodeObject> listTmp = new List<RoomNodeObject>();

        if (currentNode.RoomNodeData.CheckFreeNode())
            return currentNode;

        listTmp.Add(currentNode);
        // listTmp grows inside this loop, so the search moves outward one layer at a time and
        // returns null once every node reachable through GetNeighborNode has been expanded.
        for (int i = 0; i < listTmp.Count; i++)
        {
            RoomNodeObject node = InsertFreeAroundNodeToList(i, ref listTmp);
            if (node != null)
                return node;
        }
        return null;
    }
    public RoomNodeObject InsertFreeAroundNodeToList(int current, ref List<RoomNodeObject> listNode)
    {
        List<RoomNodeObject> neighbors = GetNeighborNode(listNode[current].RoomNodeData.NodeID);
        for (int i = 0; i < neighbors.Count; i++)
        {
            // Contains keeps a node from being queued twice, which lets the search end.
            if (!listNode.Contains(neighbors[i]))
            {
                listNode.Add(neighbors[i]);
            }
            // Returns at the first free neighbour, before the remaining neighbours are queued.
            if (neighbors[i].RoomNodeData.CheckFreeNode())
            { 
                return neighbors[i];
            }
        }
        return null;
    }
    public void DestroyAllCharacterObjectWhenChangeRoom()
    {
        // Hides or recycles everything placed in the room and clears node data, but keeps the
        // ListNode objects for the next GeneralRoomOfObject.
        Trap.HideAllTrap();
        HideAllDoor();
        HideAllFood();
        ResetAllNode();
        Obstalces.HideAllObstacle();
        TreasureBox.RemoveTreasureBox();
        EnemyList.DestroyEnemyWhenChangeRoom();
    }
    public void HideAllDoor()
    {
        DoorController.HideAllDoor();
    }
    public void AddFood(FoodObject food)
    {
        ListFood.Add(food);
    }
    public void DestroyFood(FoodObject food)
    {
        ListFood.Remove(food);
    }
    public void HideAllFood()
    {
        for (int i = 0; i < ListFood.Count; i++)
        {
            ListFood[i].gameObject.Recycle();
        }
        // After recycling, a new list replaces the old one, so the recycled objects are no longer
        // tracked.
        ListFood = new List<FoodObject>(); 
    }

    /// <summary>
    /// At the end of a turn, trap effects run first unless isTrapEffect is false; then enemy
    /// statuses and the treasure box stage are reset.
    /// </summary>
    public void FinishTurn(bool isTrapEffect = true)
    {
        if(isTrapEffect)
            Trap.CheckCreateTrapEffect();
        EnemyList.ResetEnemyStatus();
        TreasureBox.ResetTreasureBoxStage();
    }
    public bool CheckIsBossRoom()
    {
        return Data.CheckIsBossRoom();
    }
}
