/*
 * Places treasure boxes in the current room and keeps them in ListTreasureBox.
 * CreateListTreasureBox loads the room's TreasureData list. Outside tutorials, boxes go to random
 * free cells on the first visit and to saved cells later. The monster-house tutorial uses one
 * fixed cell, and other tutorials place no boxes. CreateTreasureBox only spawns and sets up a box,
 * so each caller adds it to the list; RemoveTreasureBox recycles them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureBoxController : MonoBehaviour
{

    RoomController room;
    //main
    public List<TreasureBoxObject> ListTreasureBox = new List<TreasureBoxObject>();
    public List<TreasureData> ListData = new List<TreasureData>();
    public Transform TreasureRoot;

    // Use this for initialization
    void Start()
    {
        room = Singleton<DungeonGameManager>.Instance.Room;
    }

    public void CreateListTreasureBox()
    {
        // Read again here, so room is set even when this runs before Start.
        room = Singleton<DungeonGameManager>.Instance.Room;
        // The room's own list, in the same order as room.Data.TreasureNodeID.
        ListData = Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom].ListTreasureBox;
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial())
        {
            if (Singleton<DungeonGameManager>.Instance.CheckIsTutorialOfMonsterHouse())
            {
                CreateTreasureBoxForTutorialOfMonsterHouse();
            }
        }
        else
        {

            GetTreasureBoxOfPos();
        }
    }

    #region GetEnemyOfPos
    /// <summary>
    /// On the first visit, boxes go to random free cells and the cells are saved. An opened DieRuby
    /// box, or a box that finds no free cell, is skipped and its saved cell is -1.
    /// </summary>
    public void GetTreasureBoxOfPos()
    {
        //check have saved pos of monster OR not
        int currentNode = Singleton<DungeonGameManager>.Instance.Player.Data.CurrentNode;
        if (room.Data.TreasureNodeID.Count <= 0)
        {
            List<RoomNodeObject> listChoice = new List<RoomNodeObject>();
            for (int i = 0; i < room.ListNode.Count; i++)
            {
                // Free cells are found with the same test as enemy placement.
                if (room.ListNode[i].RoomNodeData.CheckIsCanInsertEnemyNode())
                {
                    listChoice.Add(room.ListNode[i]);
                }
            }
            for (int i = 0; i < ListData.Count; i++)
            {
                room.Data.TreasureNodeID.Add(-1);
                if (listChoice.Count > 0)
                {
                    int index = Random.Range(0, listChoice.Count);
                    // True for any box except an opened DieRuby box. A skipped box keeps its -1,
                    // and the drawn cell stays free for the next box.
                    if (ListData[i].BoxType != TreasureBoxType.DieRuby || (ListData[i].BoxType == TreasureBoxType.DieRuby && ListData[i].IsOpen != true))
                    {
                        TreasureBoxObject obj = CreateTreasureBox(ListData[i], listChoice[index]);
                        ListTreasureBox.Add(obj);
                        room.Data.TreasureNodeID[i] = listChoice[index].RoomNodeData.NodeID;
                        listChoice.RemoveAt(index);
                    }
                }
            }
        }
        else
        {
            // Saved ids are unique, so at most one box can sit on the player's current cell; that
            // box is held back here.
            int displacedBoxIndex = -1;
            for (int i = 0; i < ListData.Count; i++)
            {

                // Skips opened DieRuby boxes and boxes that were never placed (-1).
                if ((ListData[i].BoxType != TreasureBoxType.DieRuby || (ListData[i].BoxType == TreasureBoxType.DieRuby && ListData[i].IsOpen != true)) && room.Data.TreasureNodeID[i] != -1)
                {
                    if (room.Data.TreasureNodeID[i] != currentNode)
                    {
                        RoomNodeObject savedNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(room.Data.TreasureNodeID[i]);
                        TreasureBoxObject obj = CreateTreasureBox(ListData[i], savedNode);
                        ListTreasureBox.Add(obj);
                    }
                    else
                    {
                        displacedBoxIndex = i;
                    }
                }
            }

            // The held-back box goes to a random free cell for this visit only. TreasureNodeID is
            // not changed, so the next visit tries the saved cell again. If no free cell exists,
            // the box is not shown.
            if (displacedBoxIndex != -1)
            {
                List<RoomNodeObject> listChoice = new List<RoomNodeObject>();
                for (int i = 0; i < room.ListNode.Count; i++)
                {
                    if (room.ListNode[i].RoomNodeData.CheckIsCanInsertEnemyNode())
                    {
                        listChoice.Add(room.ListNode[i]);
                    }
                }
                if (listChoice.Count > 0)
                {
                    int index = Random.Range(0, listChoice.Count);
                    TreasureBoxObject obj = CreateTreasureBox(ListData[displacedBoxIndex], listChoice[index]);
                    ListTreasureBox.Add(obj);
                }
            }
        }
    }

    public void CreateTreasureBoxForTutorialOfMonsterHouse()
    {
        //check have saved pos of monster OR not
        if (room.Data.TreasureNodeID.Count <= 0)
        {
            // There is one fixed cell, id 17, so this tutorial room must hold at most one box.
            List<RoomNodeObject> listChoice = new List<RoomNodeObject>() { 
                                                                             room.GetNodeByNodeID(17), 
                                                                             };
            for (int i = 0; i < ListData.Count; i++)
            {
                TreasureBoxObject obj = CreateTreasureBox(ListData[i], listChoice[i]);
                room.Data.TreasureNodeID.Add(listChoice[i].RoomNodeData.NodeID);
                ListTreasureBox.Add(obj);
            }
        }
        else
        {
            // Saved ids are reused without checking for -1 or the player's cell, because this
            // routine only ever saves 17.
            for (int i = 0; i < ListData.Count; i++)
            {
                if (ListData[i].BoxType == TreasureBoxType.DieRuby && ListData[i].IsOpen == true)
                {
                    continue;
                }
                RoomNodeObject savedNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(room.Data.TreasureNodeID[i]);
                TreasureBoxObject obj = CreateTreasureBox(ListData[i], savedNode);
                ListTreasureBox.Add(obj);
            }
        }
    }

    /// <summary>
    /// Does not add the box to ListTreasureBox; callers that want it tracked add it themselves.
    /// </summary>
    public TreasureBoxObject CreateTreasureBox(TreasureData data, RoomNodeObject currentNode)
    {
        GameObject obj = Singleton<ResourcesManager>.Instance.TreasureBoxPrefab.Spawn(TreasureRoot);
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<TreasureBoxObject>().InitTreasureBox(data, currentNode.RoomNodeData.GetNodePos(), currentNode);
        return obj.GetComponent<TreasureBoxObject>();
    }

    public void CreateTreasureBoxForBoss(TreasureData data, RoomNodeObject currentNode)
    {

        TreasureBoxObject obj = CreateTreasureBox(data, currentNode);
        ListTreasureBox.Add(obj);
    }

    public void DestroyTreasureBox(TreasureBoxObject boxObj)
    {
        // The box object is not recycled here. Setting IsOpen makes later loads skip it only if it
        // is a DieRuby box.
        boxObj.DisableAnimationAndItemImage();
        boxObj.Data.IsOpen = true;
    }
    #endregion
    #region Remove Enemy
    public void RemoveTreasureBox()
    {
        for (int i = 0; i < ListTreasureBox.Count; i++)
        {
            // Null entries are skipped, and the list is then replaced with an empty one.
            if (ListTreasureBox[i] != null)
            {
                ListTreasureBox[i].gameObject.Recycle();
            }
        }
        ListTreasureBox = new List<TreasureBoxObject>();
    }
    #endregion

    public void ResetTreasureBoxStage()
    {
        for (int i = 0; i < ListTreasureBox.Count; i++)
        {
            if (ListTreasureBox[i] != null)
            {
                ListTreasureBox[i].ResetStage();
            }
        }
    }
}
