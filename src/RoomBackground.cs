/*
 * Slides the room background when the player changes room or floor, using two base maps. BaseMap01
 * shows the current view, and BaseMap02 is placed one 750-unit screen away on the opposite side.
 * The whole container then tweens so that BaseMap02 comes into view. When the tween ends, a
 * callback chosen by Type tells DungeonGameManager the move is done, BaseMap02 is hidden after 0.2
 * seconds, and the two maps swap local positions.
 */
using UnityEngine;
using System.Collections;

public class RoomBackground : MonoBehaviour {
	public const float MoveBGTime=0.5f;
	public GameObject BaseMap01;
	public GameObject BaseMap02;
	public ChangeBGType Type;
	public void TweenBackground(MoveRoomType type,ChangeBGType changeType=ChangeBGType.Room){
		// Positions are reset before each tween, so every move starts from the same layout.
		transform.localPosition=Vector3.zero;
		BaseMap02.gameObject.SetActive(true);
		BaseMap01.transform.localPosition=Vector3.zero;
		Type=changeType;
		Vector3 position01=Vector3.zero;
		Vector3 position02=Vector3.zero;
		switch(type)
		{
		case MoveRoomType.Top:
			position01=new Vector3(0,750,0);
			break;
		case MoveRoomType.Right:
			position01=new Vector3(750,0,0);
			break;
		case MoveRoomType.Bottom:
			position01=new Vector3(0,-750,0);
			break;
		case MoveRoomType.Left:
			position01=new Vector3(-750,0,0);
			break;
		}
		// Example for Right: BaseMap02 sits at (-750,0,0) and the container moves to (750,0,0), so
		// BaseMap02 ends at the view origin.
		position02=position01*-1;
		BaseMap02.transform.localPosition=position02;
		// Other ChangeBGType values start no tween, so no completion callback runs.
		if(changeType==ChangeBGType.Room){
			LeanTween.moveLocal(gameObject,position01,MoveBGTime).setOnComplete(MoveRoomComplete);
		}else if(changeType==ChangeBGType.NextFloor||changeType==ChangeBGType.PreviousFloor){
			LeanTween.moveLocal(gameObject,position01,MoveBGTime).setOnComplete(MoveNewFloorComplete);
		}
		
	}
	public void MoveRoomComplete(){
		Debug.LogError("MoveRoomComplete");
		StartCoroutine(HideBGPanel());
		Singleton<DungeonGameManager>.Instance.MoveToNewRoomFinish();
		BackToDefaultPos();

	}
	public void MoveNewFloorComplete(){
		StartCoroutine(HideBGPanel());
		if(Type==ChangeBGType.NextFloor){
			Singleton<DungeonGameManager>.Instance.MoveToNextFloorComplete();
		}else if(Type==ChangeBGType.PreviousFloor){
			Singleton<DungeonGameManager>.Instance.MoveToPreviousFloorComplete();
		}
		BackToDefaultPos();
	}
	public IEnumerator HideBGPanel(){
		yield return new WaitForSeconds(0.2f);
		BaseMap02.gameObject.SetActive(false);
	}
	public void BackToDefaultPos(){
		Vector3 position01=BaseMap01.transform.localPosition;
		// Swapping puts BaseMap01 where BaseMap02 ended, at the view origin, and moves BaseMap02
		// one screen away before it is hidden.
		BaseMap01.transform.localPosition=BaseMap02.transform.localPosition;
		BaseMap02.transform.localPosition=position01;
	}
}
