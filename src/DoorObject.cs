/*
 * Handles one door in a room: it rotates the door, places it on its node, registers it in that
 * node's character data and shows a sprite chosen by door type and open state. A tap passes the
 * tutorial gate in TapToDoor. MoveCharacterToDoor then checks the door's stage, the key and
 * whether the boss room is cleared before asking DungeonGameManager to move the player. Every
 * sprite comes from GetDoorSprite, which picks a sprite set by floor group; key doors use other
 * sprites on floors where FloorNumber % 3 == 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorObject : CharacterBase
{
	public DoorData Data ;
	public Image DoorImg;
	public RoomNodeObject CurrentNode;
	public Image DoorSpecialImg;

	public void InitDoor (DoorData data ,RoomNodeObject node)
	{
		DoorSpecialImg.gameObject.SetActive (false);
		Type=DungeonCharacterType.Door;
		Data = data;
		CurrentNode = node;
		// RotateDoor reads Data.Pos, so Data must be assigned before this call.
		RotateDoor ();
		transform.localPosition = node.RoomNodeData.GetNodePos ();
		// Registering the door in the node's data lets lookups by character type find it on that
		// node.
		node.RoomNodeData.AddCharacterData (this);
		// Stage becomes Clear here whatever stage the passed data held.
		Data.Stage = DoorStage.Clear;
		InitDoorSprite ();
	}

	public void RotateDoor ()
	{
		switch (Data.Pos) {
		
		case DoorPos.Top:
			transform.localEulerAngles = Vector3.zero;
			break;
		case DoorPos.Bottom:
			transform.localEulerAngles = new Vector3 (0, 0, 180);
			break;
		case DoorPos.Right:
			transform.localEulerAngles = new Vector3 (0, 0, -90);
			break;
		case DoorPos.Left:
			transform.localEulerAngles = new Vector3 (0, 0, 90);
			break;
		}
	}
	public void TapToDoor ()
	{
		// During the tutorial only step TwentyEight lets taps through, and only on the top door;
		// every other step and every other door ignores them.
		if (DungeonGameManager.Instance.Tutorial != TutorialStep.None && DungeonGameManager.Instance.Tutorial != TutorialStep.TwentyEight) {
			return;
		}
		if (DungeonGameManager.Instance.Tutorial == TutorialStep.TwentyEight) {
			if (Data.Pos != DoorPos.Top) {
				return;
			}
			PopupController.Instance.Tutorial.FinishStepTwentyEight ();
		}
		// PreviousFloor doors do nothing on tap; every other type tries to move the player.
		if (Data.Type == DoorType.PreviousFloor) {
		} else {
			MoveCharacterToDoor ();
		}
	}
	public void MoveCharacterToDoor ()
	{
		// A door whose stage is not Clear ignores the request, for example after CloseDoor has set
		// it to None.
		if (Data.Stage == DoorStage.Clear) {
			if (Data.Type == DoorType.Key) {
				if (!DungeonGameManager.Instance.Player.Data.CheckIsKey ()) {
					SoundManager.Instance.PlaySE(SoundName.LOCK);
					return;
				}
			} else if (Data.Type == DoorType.Boss) {
				if (!DungeonGameManager.Instance.Room.Data.CheckClearRoom ()) {
					return;
				}
			}
			// The sprite changes only when the manager reports that the move went ahead, and only
			// for plain doors.
			if (DungeonGameManager.Instance.MoveCharacterToDoor (CurrentNode, this)) {
				if (Data.Type == DoorType.None) {
					DoorImg.sprite = GetDoorSprite (1);
				}
			}
		}
	}
	public void CloseDoor ()
	{
		SoundManager.Instance.PlaySE(SoundName.DOOR_CLOSE);
		Data.Stage = DoorStage.None;
		DoorImg.sprite = GetDoorSprite (2);
	}
	public void OpenDoorWhenDestroyAllEnemy ()
	{
		Data.Stage = DoorStage.Clear;
		InitOpenDoorSprite ();

	}
	public void InitOpenDoorSprite ()
	{
		if (Data.Type == DoorType.None) {
			DoorImg.sprite = GetDoorSprite (0);
		} else if (Data.Type == DoorType.Boss) {
			DoorImg.sprite = GetDoorSprite (10);
		} else if (Data.Type == DoorType.Key) {
			// Floors 3, 6 and 9 use sprite index 3 and all other floors use index 5;
			// InitNormalDoor and InitOpenedDoorImg follow the same split.
			if (DungeonGameManager.FloorNumber % 3 == 0) {
				DoorImg.sprite = GetDoorSprite (3);
			} else {
				DoorImg.sprite = GetDoorSprite (5);
			}
		} else if (Data.Type == DoorType.NextFloor) {
			DoorImg.sprite = GetDoorSprite (10);
		}

	}

	public void InitNormalDoor ()
	{
		if (Data.Type == DoorType.None) {
			DoorImg.sprite = GetDoorSprite (0);
		} else if (Data.Type == DoorType.Key) {
			if (DungeonGameManager.FloorNumber % 3 == 0) {
				DoorImg.sprite = GetDoorSprite (3);
			} else {
				DoorImg.sprite = GetDoorSprite (5);
			}
		} else if (Data.Type == DoorType.Boss) {
			DoorImg.sprite = GetDoorSprite (10);
		} else if (Data.Type == DoorType.Elevator) {
			DoorImg.sprite = GetDoorSprite (7);
		} else if (Data.Type == DoorType.NextFloor) {
			DoorImg.sprite = GetDoorSprite (10);
		} else if (Data.Type == DoorType.PreviousFloor) {
			DoorImg.sprite = GetDoorSprite (2);
			// A PreviousFloor door also turns on the frame overlay through DoorSpecialImg.
			OpenDoorFrame ();
		}
	}
	public void OpenKeyDoor ()
	{
		SoundManager.Instance.PlaySE(SoundName.DOOR_OPEN);
		// IsOpen is kept in the door data, so InitDoorSprite shows the opened look again when the
		// door is rebuilt.
		Data.IsOpen = true;
		InitOpenedDoorImg ();
	}

	public void OpenDoorFrame ()
	{
		DoorSpecialImg.gameObject.SetActive (true);
		DoorSpecialImg.sprite = GetDoorSprite (11);
	}

	public void InitOpenedDoorImg ()
	{
		// The base image becomes the open plain sprite, and the overlay image is switched on with
		// a floor-dependent sprite on top of it.
		DoorImg.sprite = GetDoorSprite (0);
		if (DungeonGameManager.FloorNumber % 3 == 0) {
			DoorSpecialImg.gameObject.SetActive (true);
			DoorSpecialImg.sprite = GetDoorSprite (4);
		} else {
			DoorSpecialImg.gameObject.SetActive (true);
			DoorSpecialImg.sprite = GetDoorSprite (6);
		}
	}
	public void OpenElevatorDoor ()
	{
		 SoundManager.Instance.PlaySE(SoundName.DOOR_OPEN);
		DoorImg.sprite = GetDoorSprite (8);
	}
	public void CloseElevatorDoor ()
	{
		SoundManager.Instance.PlaySE(SoundName.DOOR_CLOSE);
		DoorImg.sprite = GetDoorSprite (7);
	}
	public void OpenBossDoor ()
	{
		DoorImg.sprite = GetDoorSprite (10);
	}
	public void OpenPreviousDoor ()
	{
		DoorImg.sprite = GetDoorSprite (9);
	}
	public void ClosePreviousDoor ()
	{
		SoundManager.Instance.PlaySE(SoundName.DOOR_CLOSE);
		DoorImg.sprite = GetDoorSprite (2);
	}

	public void InitDoorSprite ()
	{
		InitNormalDoor ();
		// The opened state is drawn after the type sprite, so a door loaded with IsOpen ends with
		// the opened image and its overlay.
		if (Data.IsOpen) {
			InitOpenedDoorImg ();
		}
	}

	public void DestroyDoor ()
	{
		// Recycle returns the object to the pool that Spawn in DoorController took it from.
		gameObject.Recycle ();
	}

	public Sprite GetDoorSprite (int index)
	{
		// Integer division groups floors in nines: floors 1 to 9 give cycle 0 and floors 10 to 18
		// give cycle 1. DoorSprite needs an entry for each cycle that is reached.
		int cycle = (DungeonGameManager.FloorNumber - 1) / 9;
		return DungeonGameManager.Instance.DoorSprite [cycle].DoorSprite [index];
	}

}
