/*
 * Spawns one door object for each entry in the room's door data and places it on a fixed room node
 * chosen by its side. It keeps the spawned doors in ListDoor so later calls can open, close, frame
 * or recycle them together. CreateDoor must run first, because the other methods only act on
 * ListDoor.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorController : MonoBehaviour
{
	public RoomController Room;
	public Transform DoorRoot;
	public List<DoorObject> ListDoor = new List<DoorObject> ();

	public void CreateDoor ()
	{

		List<DoorData> doorListData = new List<DoorData> ();
		doorListData = Room.Data.DoorList;
		for (int i = 0; i < doorListData.Count; i++) {

			// When the room is already cleared, each door's stored stage is set to Clear before
			// InitDoor reads the data.
			if (Room.Data.CheckClearRoom ()) {
				Room.Data.DoorList [i].Stage = DoorStage.Clear;
			}

			GameObject door = ResourcesManager.Instance.DoorPrefab.Spawn (DoorRoot);
			RoomNodeObject node = CreateDoorPos (doorListData [i]);
			door.GetComponent<DoorObject> ().InitDoor (doorListData [i], node);
			door.transform.localScale = Vector3.one;

			ListDoor.Add (door.GetComponent<DoorObject> ());
		}
	}
	public void OpenDoorWhenDestroyAllEnemy ()
	{
		for (int i = 0; i < ListDoor.Count; i++) {
			// In a boss room only the top door of boss type opens once the enemies are gone; in
			// other rooms every door opens.
			if (Room.CheckIsBossRoom ()) {
				if (ListDoor [i].Data.Pos == DoorPos.Top && ListDoor [i].Data.Type == DoorType.Boss) {
					ListDoor [i].OpenDoorWhenDestroyAllEnemy ();
				}

			} else {
				ListDoor [i].OpenDoorWhenDestroyAllEnemy ();
			}

		}
	}

	public void OpenDoorWhenEndGame ()
	{
		for (int i = 0; i < ListDoor.Count; i++) {
			ListDoor [i].OpenDoorFrame ();
		}
	}

	public void CloseDoor ()
	{
		for (int i = 0; i < ListDoor.Count; i++) {
			ListDoor [i].CloseDoor ();
		}
	}
	public RoomNodeObject CreateDoorPos (DoorData data)
	{
		int nodeID = 0;
		// A position outside these four cases leaves nodeID at 0, so the door would sit on node 0.
		switch (data.Pos) {

		case DoorPos.Top:
			nodeID = 3;
			break;
		case DoorPos.Bottom:
			nodeID = 45;
			break;
		case DoorPos.Right:
			nodeID = 27;
			break;
		case DoorPos.Left:
			nodeID = 21;
			break;
		}
		RoomNodeObject node = Room.ListNode [nodeID];

		return node;
	}

	public void HideAllDoor ()
	{
		for (int i = 0; i < ListDoor.Count; i++) {
			ListDoor [i].DestroyDoor ();
		}
		// Replacing the list after recycling keeps pooled doors from being reached through
		// ListDoor again.
		ListDoor = new List<DoorObject> ();
	}
}
