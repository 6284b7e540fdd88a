/*
 * Places obstacles in the current dungeon room. CreateListObstacle takes the obstacle data of
 * DungeonGameManager.CurrentRoom and hands off to GetObstacleOfPos. On a room's first visit it
 * picks random free nodes from a fixed candidate set and saves their IDs in the room data; on
 * later visits it rebuilds at the saved IDs. Every spawned obstacle goes through
 * CreateObstacleWithNode, and HideAllObstacle recycles them all. The room reference is cached in
 * Awake, so the other calls depend on Awake having run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObstacleController : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; serves both as the source of nodes by index and as the spawn parent.
    /// </summary>
    private RoomController room;
    #region Data
    private List<ObstacleData> ObstacleDataList = new List<ObstacleData>();
    public List<ObstacleObject> ListObstacleObject = new List<ObstacleObject>();
    #endregion
    #region Core
    void Awake()
    {
        room = Singleton<DungeonGameManager>.Instance.Room;
    }
    public void CreateListObstacle()
    {
        ObstacleDataList = new List<ObstacleData>();
        // The list now refers to the room's own obstacle list, and GetObstacleOfPos reads it by
        // index.
        ObstacleDataList = Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom].ListObstalce;
        GetObstacleOfPos();
    }
    public void GetObstacleOfPos()
    {
        RoomData roomData = Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom];
        List<RoomNodeObject> ListNodeAcceptObstacle = new List<RoomNodeObject>();
        // An empty saved-ID list marks the room as not laid out yet; the IDs added in this branch
        // send later visits to the else branch.
        if (roomData.ObstacleNodeID.Count <= 0)
        {
            // Indices into room.ListNode; only these nodes are ever offered to obstacles on a
            // first visit.
            int[] candidateNodeIDs = { 9, 16, 18, 19, 29, 30, 32, 39 };
            for (int i = 0; i < candidateNodeIDs.Length; i++)
            {
                if (CheckNodeAvaiableForObstacle(room.ListNode[candidateNodeIDs[i]]))
                {
                    ListNodeAcceptObstacle.Add(room.ListNode[candidateNodeIDs[i]]);
                }
            }
            // Each obstacle takes a random remaining candidate, which is then removed, so no two
            // obstacles share a node. With 3 free candidates and 5 obstacles, only the first 3 are
            // placed and only 3 IDs are saved.
            for (int i = 0; i < ObstacleDataList.Count; i++)
            {
                if (ListNodeAcceptObstacle.Count > 0)
                {
                    int index = UnityEngine.Random.Range(0, ListNodeAcceptObstacle.Count);
                    CreateObstacleWithNode(ObstacleDataList[i], ListNodeAcceptObstacle[index]);
                    // Saved IDs follow the ObstacleDataList order, which the rebuild branch relies
                    // on when it pairs them by index.
                    roomData.ObstacleNodeID.Add(ListNodeAcceptObstacle[index].RoomNodeData.NodeID);
                    ListNodeAcceptObstacle.RemoveAt(index);
                }
            }
        }
        else
        {
            // Rebuilds from saved IDs by index. Obstacles past the saved IDs were not placed on the
            // first visit and stay out.
            for (int i = 0; i < ObstacleDataList.Count && i < roomData.ObstacleNodeID.Count; i++)
            {
                int nodeID = UnityEngine.Random.Range(0, ListNodeAcceptObstacle.Count);
                RoomNodeObject nodeObj = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(roomData.ObstacleNodeID[i]);
                CreateObstacleWithNode(ObstacleDataList[i], nodeObj);
            }
        }
    }
    /// <summary>
    /// Spawns an obstacle prefab under the room's map parent at the node's position and registers
    /// it once on the node and in ListObstacleObject.
    /// </summary>
    public void CreateObstacleWithNode(ObstacleData data, RoomNodeObject node)
    {
        GameObject obj = Singleton<ResourcesManager>.Instance.ObstalcePrefab.Spawn(room.MapParent);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = node.RoomNodeData.GetNodePos();
        // InitObstacle registers the obstacle on the node.
        obj.GetComponent<ObstacleObject>().InitObstacle(data, node);
        ListObstacleObject.Add(obj.GetComponent<ObstacleObject>());
    }
    /// <summary>
    /// Returns true only when the node holds no character data at all. Obstacles add themselves to
    /// their node, so a node that already has one is rejected.
    /// </summary>
    public bool CheckNodeAvaiableForObstacle(RoomNodeObject nodeObj)
    {
        if (nodeObj.RoomNodeData.CharacterData.Count == 0)
        {
            return true;
        }
        return false;
    }
    public void HideAllObstacle()
    {
        for (int i = 0; i < ListObstacleObject.Count; i++)
        {
            ListObstacleObject[i].gameObject.Recycle();
        }
        // A fresh list, so obstacles recycled here are not recycled again on the next call.
        ListObstacleObject = new List<ObstacleObject>();
    }
    #endregion
}
