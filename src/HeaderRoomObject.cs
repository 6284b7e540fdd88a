/*
 * Draws one room of the floor map in the header. It resets the street pieces and treasure icon,
 * then shows a street piece for each door that is a way or needs a key. Finally it places itself
 * on a grid by room ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeaderRoomObject : MonoBehaviour {

	public static Vector3 StartPos = new Vector3 (0,0,0);
	public UnityEngine.UI.Image BackgroundImg;
	private RoomData Data;
	public List<UnityEngine.UI.Image> ListStreet=new List<UnityEngine.UI.Image>();
	public UnityEngine.UI.Image TreasureBoxImg;
	public GameObject RoomObj;
	public void InitRoom(RoomData data)
	{
		Data = data;
		TreasureBoxImg.enabled = false;
		for (int i = 0; i < ListStreet.Count; i++) {
			ListStreet [i].gameObject.SetActive (false);
		}

		// Doors are counted against ListStreet.Count, but the street is chosen by door.Pos.
		for (int i = 0; i < data.DoorList.Count; i++) {
			DoorData door = data.DoorList [i];
			if (i < ListStreet.Count) {
				// Way doors use street sprite 0 and key doors sprite 1; other doors leave their
				// street hidden.
				if (door.CheckIsWay ()) {
					ListStreet [(int)door.Pos].gameObject.SetActive (true);
					ListStreet [(int)door.Pos].sprite = Singleton<HeaderController>.Instance.StreetSprite [0];
				} else if(door.CheckIsKey()){
					ListStreet [(int)door.Pos].gameObject.SetActive (true);
					ListStreet [(int)door.Pos].sprite = Singleton<HeaderController>.Instance.StreetSprite [1];
				}
			}

		}

		int roomID = Data.RoomID;
		// Four rooms per row, with columns going left by 45.3 and rows going up by 45. Example:
		// room 6 is column 2 and row 1, giving x -90.6 and y 45, and the name "06_header".
		float x = (roomID % 4) * -45.3f;
		float y = (roomID / 4) * 45;
		Vector3 pos = StartPos + new Vector3 (x,y,0);
		transform.localPosition=pos;
		name = roomID.ToString ("00") + "_header";
	}

	public void ShowTreasureBoxImg()
	{
		TreasureBoxImg.enabled = true;
	}

	public void HideTreasureBoxImg()
	{
		TreasureBoxImg.enabled = false;
	}

	public void HideRoom()
	{
		RoomObj.gameObject.SetActive (false);
	}

	public void ShowRoom()
	{
		RoomObj.gameObject.SetActive (true);
	}

	public void HideAllObject()
	{
		RoomObj.gameObject.SetActive (false);
		TreasureBoxImg.enabled = false;
	}
}
