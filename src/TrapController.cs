/*
 * Places a room's traps on a grid of node ids seven wide and fires them. CreateListTrap loads the
 * current room's TrapData list and picks a placement routine. On the first visit, cells are chosen
 * at random (or fixed in tutorials) and saved in the room's TrapNodeID; later visits rebuild the
 * traps on the saved cells. Each trap is spawned, registered in its node's character data and kept
 * in ListTrapObject. CheckCreateTrapEffect walks that list to trigger every trap, and HideAllTrap
 * returns them to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrapController : MonoBehaviour
{
    RoomController room;
    public static List<int> TrapFirePos = new List<int>() { 4, 14, 34, 44 };
    public static List<int> TrapNeedlePos = new List<int>() { 9, 11, 15, 17, 19, 23, 25, 29, 31, 33, 37, 39 };
    //main
    List<TrapData> TrapDataList = new List<TrapData>();
    public List<TrapBase> ListTrapObject = new List<TrapBase>();
    public Transform TrapRoot, TrapFireRoot;

    void Awake()
    {
        room = Singleton<DungeonGameManager>.Instance.Room;
    }
    // Use this for initialization
    void Start()
    {
        room = Singleton<DungeonGameManager>.Instance.Room;
    }

    /// <summary>
    /// A fresh ListTrapObject is made here, but objects in the old list stay in the scene;
    /// HideAllTrap is what recycles them.
    /// </summary>
    public void CreateListTrap()
    {
        //reset all
        ListTrapObject = new List<TrapBase>();
        // This is the room's own list, not a copy. Its order matches the TrapNodeID entries saved
        // for the room.
        TrapDataList = Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom].ListTrap;
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial())
        {
            if (!Singleton<DungeonGameManager>.Instance.CheckIsTutorialOfMonsterHouse())
            {
                GetTrapOfPosForTutorial();
            }
            else
            {
                GetTrapOfPosForMonsterHouseTutorial();
            }
        }
        else
        {
            GetTrapOfPos();
        }
    }

    public void CheckCreateTrapEffect()
    {
        for (int iTrap = 0; iTrap < ListTrapObject.Count; iTrap++)
        {
            TrapBase trap = ListTrapObject[iTrap];
            trap.CreateTrapEffect();
        }
    }

    public void GetTrapOfPos()
    {
        RoomData currentRoom = Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom];
        // An empty TrapNodeID means this room has not placed its traps yet. Any saved entry, even
        // -1, means reuse.
        if (currentRoom.TrapNodeID.Count <= 0)
        {
            //check node can insert trap
            List<RoomNodeObject> listChoice = new List<RoomNodeObject>();
            // Candidates are cells with no characters at all, collected once before placing. Each
            // chosen cell is then removed from the list, so two traps never share one.
            for (int i = 0; i < room.ListNode.Count; i++)
            {
                if (CheckNodeAvaiableForTrap(room.ListNode[i]))
                {
                    listChoice.Add(room.ListNode[i]);
                }
            }
            // A trap that finds no fitting free cell is not placed, and its saved id is -1.
            for (int iTrap = 0; iTrap < TrapDataList.Count; iTrap++)
            {
                // The -1 is added before choosing, so TrapNodeID[iTrap] exists for every trap and
                // a skipped trap keeps -1.
                currentRoom.TrapNodeID.Add(-1);
                if (listChoice.Count > 0)
                {
                    int index = Random.Range(0, listChoice.Count);
                    //check fire and arrow trap avaiable
                    if (TrapDataList[iTrap].Type == TrapType.Arrow || TrapDataList[iTrap].Type == TrapType.Fire)
                    {
                        // The reroll loop below only ends if a fitting cell exists, so a trap with
                        // no fitting cell is skipped first.
                        if (!listChoice.Exists(node => !CheckNodeUnfitForFireAndArrowTrap(node.RoomNodeData.NodeID, TrapDataList[iTrap].Type)))
                        {
                            continue;
                        }
                        while (CheckNodeUnfitForFireAndArrowTrap(listChoice[index].RoomNodeData.NodeID, TrapDataList[iTrap].Type))
                        {
                            index = Random.Range(0, listChoice.Count);
                        }
                    }
                    //no insert trap on node near the wall
                    if (TrapDataList[iTrap].Type == TrapType.Needle ||
                        TrapDataList[iTrap].Type == TrapType.Mana)
                    {
                        // Needle and mana traps are rerolled until they land on an interior cell:
                        // rows 1-5 and columns 1-5.
                        // The inner cells are the ones RoomController marks other than NodeType.None.
                        if (!listChoice.Exists(node => node.RoomNodeData.Type != NodeType.None))
                        {
                            continue;
                        }
                        // Rerolls while the pick lies on row 0, row 6, column 0 or column 6,
                        // meaning id / 7 or id % 7 equals 0 or 6. For example, 10 passes, while 13
                        // and 44 are rerolled.
                        while (listChoice[index].RoomNodeData.NodeID / 7 == 0 || listChoice[index].RoomNodeData.NodeID / 7 == 6 ||
                               listChoice[index].RoomNodeData.NodeID % 7 == 0 || listChoice[index].RoomNodeData.NodeID % 7 == 6)
                        {
                            index = Random.Range(0, listChoice.Count);
                        }
                    }

                    // Placing registers the trap in its node's data.
                    // CheckNodeUnfitForFireAndArrowTrap reads that data when checking opposite
                    // arrows for later traps, so list order affects placement.
                    CreateTrapWithNode(TrapDataList[iTrap], listChoice[index]);
                    currentRoom.TrapNodeID[iTrap] = listChoice[index].RoomNodeData.NodeID;
                    listChoice.RemoveAt(index);
                }
            }
        }
        else
        {
            // Saved ids are replayed in list order, skipping -1 entries.
            for (int iTrap = 0; iTrap < TrapDataList.Count; iTrap++)
            {
                // One saved id for each trap, in the same order as TrapDataList; -1 was not placed.
                if (currentRoom.TrapNodeID[iTrap] == -1)
                {
                    continue;
                }
                RoomNodeObject nodeTrap = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(currentRoom.TrapNodeID[iTrap]);
                CreateTrapWithNode(TrapDataList[iTrap], nodeTrap);
            }
        }
    }

    /// <summary>
    /// The tutorial cells are fixed at ids 20 and 17, so the list must hold at most two traps; a
    /// third would index past listChoice.
    /// </summary>
    public void GetTrapOfPosForTutorial()
    {
        RoomData currentRoom = Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom];
        if (currentRoom.TrapNodeID.Count <= 0)
        {
            List<RoomNodeObject> listChoice = new List<RoomNodeObject>() { 
                                                                        Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(20),
                                                                        Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(17) 
                                                                    };
            for (int i = 0; i < TrapDataList.Count; i++)
            {
                CreateTrapWithNode(TrapDataList[i], listChoice[i]);
                currentRoom.TrapNodeID.Add(listChoice[i].RoomNodeData.NodeID);
            }
        }
        else
        {
            // Saved ids are used here without a -1 check, because this routine only saves real
            // ids.
            for (int iTrap = 0; iTrap < TrapDataList.Count; iTrap++)
            {
                RoomNodeObject nodeTrap = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(currentRoom.TrapNodeID[iTrap]);
                CreateTrapWithNode(TrapDataList[iTrap], nodeTrap);
            }
        }
    }
    /// <summary>
    /// Same as the tutorial routine but with fixed ids 9, 19 and 25, so the list must hold at most
    /// three traps.
    /// </summary>
    public void GetTrapOfPosForMonsterHouseTutorial()
    {
        RoomData currentRoom = Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom];
        if (currentRoom.TrapNodeID.Count <= 0)
        {
            List<RoomNodeObject> listChoice = new List<RoomNodeObject>() { 
                                                                        Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(9),
                                                                        Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(19),
                                                                        Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(25)
                                                                    };
            for (int i = 0; i < TrapDataList.Count; i++)
            {
                CreateTrapWithNode(TrapDataList[i], listChoice[i]);
                currentRoom.TrapNodeID.Add(listChoice[i].RoomNodeData.NodeID);
            }
        }
        else
        {
            for (int iTrap = 0; iTrap < TrapDataList.Count; iTrap++)
            {
                RoomNodeObject nodeTrap = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(currentRoom.TrapNodeID[iTrap]);
                CreateTrapWithNode(TrapDataList[iTrap], nodeTrap);
            }
        }
    }

    /// <summary>
    /// Returns true when a fire or arrow trap must not go on this cell. That covers interior cells
    /// and the corners 0, 6, 42 and 48. For arrows, it also covers a border cell whose
    /// opposite-border cell already holds an arrow trap. Only non-corner border cells can fit: for
    /// example 3 or 21 can, 24 and 0 cannot.
    /// </summary>
    public bool CheckNodeUnfitForFireAndArrowTrap(int nodeID, TrapType type)
    {

        //add condition no insert trap when near arrow
        if ((nodeID / 7 != 0 &&
             nodeID / 7 != 6 &&
             nodeID % 7 != 0 &&
             nodeID % 7 != 6) ||
           (nodeID == 0 ||
            nodeID == 6 ||
            nodeID == 42 ||
            nodeID == 48))
        {
            return true;
        }
        else
        {
            if (type == TrapType.Arrow)
            {
                //check fire trap have near arrow trap
                int oppositeNodeID = 0;
                // Any id reaching here is a non-corner border cell, so one branch always sets the
                // opposite id. Top maps straight down (3 gives 45) and bottom straight up. Column
                // 0 maps across the row (14 gives 20), and column 6 maps back (20 gives 14).
                if (nodeID / 7 == 0)
                {
                    oppositeNodeID = nodeID + 42;
                }
                else if (nodeID / 7 == 6)
                {
                    oppositeNodeID = nodeID - 42;
                }
                else if (nodeID % 7 == 0)
                {
                    oppositeNodeID = nodeID + 6;
                }
                else if (nodeID % 7 == 6)
                {
                    oppositeNodeID = nodeID - 6;
                }
                //check node fire
                RoomNodeObject oppositeNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(oppositeNodeID);
                // If no node is found, the cell counts as fit.
                if (oppositeNode != null)
                {
                    //check exits trap fire
                    CharacterBase oppositeTrap = oppositeNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Trap);
                    if (oppositeTrap != null)
                    {
                        // Only an opposite arrow trap blocks; an opposite fire trap does not.
                        if (oppositeTrap.GetComponent<TrapBase>().Data.Type == TrapType.Arrow)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }

    public void CreateTrapWithNode(TrapData data, RoomNodeObject node)
    {
        GameObject obj = null;
        // Fire traps go under TrapFireRoot; every other type goes under TrapRoot.
        switch (data.Type)
        {
            case TrapType.Needle:
                obj = Singleton<ResourcesManager>.Instance.TrapNeedlePrefab.Spawn(TrapRoot);
                break;
            case TrapType.Fire:
                obj = Singleton<ResourcesManager>.Instance.TrapFirePrefab.Spawn(TrapFireRoot);
                break;
            case TrapType.Arrow:
                obj = Singleton<ResourcesManager>.Instance.TrapArrowPrefab.Spawn(TrapRoot);
                break;
            case TrapType.Mana:
                obj = Singleton<ResourcesManager>.Instance.TrapManaPrefab.Spawn(TrapRoot);
                break;
        }
        obj.transform.localScale = Vector3.one;
        // The position is set before InitTrap, because arrow and fire traps shift this position by
        // 20 units in RotateByNodeID.
        obj.transform.localPosition = node.RoomNodeData.GetNodePos();
        //init data
        obj.GetComponent<TrapBase>().InitTrap(data, node.RoomNodeData.NodeID);
        node.RoomNodeData.AddCharacterData(obj.GetComponent<TrapBase>());
        ListTrapObject.Add(obj.GetComponent<TrapBase>());
    }

    public bool CheckNodeAvaiableForTrap(RoomNodeObject nodeObj)
    {
        // Any character on the cell, of any type, makes it unavailable.
        if (nodeObj.RoomNodeData.CharacterData.Count == 0)
        {
            return true;
        }
        return false;
    }

    public void HideAllTrap()
    {
        for (int iTrap = 0; iTrap < ListTrapObject.Count; iTrap++)
        {
            ListTrapObject[iTrap].gameObject.Recycle();
        }
        ListTrapObject = new List<TrapBase>();
    }
}
