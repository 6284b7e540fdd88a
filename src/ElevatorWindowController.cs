/*
 * Fills the elevator window with stop buttons, one for every three floors, so stop i leads to
 * floor 3i-2 (1, 4, 7, ...). At most 20 stops show at once. With more than 20 unlocked, the 20
 * shown surround the player's current stop. Existing ElevatorObject entries are reused in order
 * and new ones are spawned only when the list runs short. Stops above the current one cost 10
 * rubies per stop of distance; the current stop and those below are free.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ElevatorWindowController : Singleton<ElevatorWindowController> {
	public Transform ElevatorParent;
	public Text RubyText;
	public Image RubyImg;
	public List<ElevatorObject> ListElevator = new List<ElevatorObject>();

	void Awake() {
		base.Awake();
	}

	void Start () {
		OpenElevator();
	}

	public void OpenElevator() {
		InitRuby();

		int currentFloor = UserData.CurrentFloor;
		int maxFloor = UserData.MaxClearFloorElevator;

		// Example: MaxClearFloorElevator 70 gives (69/3)+1 = 24 unlocked stops.
		int countElevator = (maxFloor - 1) / 3 + 1;

		int startFloor = 1;
		int lastFloor = 20;

		int currentElevatorFloor = (currentFloor - 1) / 3 + 1;

		// With 20 or fewer unlocked, stops 1..20 are always listed; stops past the cleared floor
		// stay visible but InitElevatorObject hides their go button.
		if (countElevator > 20) {
			int preFloorElevator = currentElevatorFloor - 10;
			int lastFloorElevator = currentElevatorFloor + 9;

			// Near the bottom the window is pushed up. Current stop 3 gives -7..12, so lastFloor
			// becomes 12+7+1 = 20 and the range is 1..20.
			if (preFloorElevator < 1) {
				startFloor = 1;
				lastFloorElevator = lastFloorElevator + (preFloorElevator * -1) + 1;
				lastFloor = lastFloorElevator;
			}
			else if (lastFloorElevator > 34) {
				lastFloor = 34;
				
				preFloorElevator = preFloorElevator + (34 - lastFloorElevator);
				startFloor = preFloorElevator;

			}
			else {
				startFloor = preFloorElevator;
				lastFloor = lastFloorElevator;
			}
		}

		int countObj = 0;
		for (int i = startFloor; i <= lastFloor; i++) {
			int elevatorFloor = (i * 3) - 2;

			// Example: current stop 5, i = 8 gives 3, so the cost is 30; i = 4 gives 0.
			int reduceRuby = Mathf.Abs(currentElevatorFloor - i);

			if (currentElevatorFloor - i >= 0) {
				reduceRuby = 0;
			}

			ElevatorObject elev;

			if (ListElevator.Count > countObj) {
				elev = ListElevator[countObj];
			}
			else {
				elev = CreateElevatorObj();
				ListElevator.Add(elev);
			}
			elev.InitElevatorObject(elevatorFloor, reduceRuby * 10);

			// The zero-padded stop index ("007_elevator") makes the object names sort in stop
			// order.
			elev.name = i.ToString("000") + "_elevator";
			countObj += 1;
		}
	}

	public ElevatorObject CreateElevatorObj() {
		GameObject elevatorObject = Singleton<ResourcesManager>.Instance.ElevatorObjectPrefab.Spawn(ElevatorParent);
		elevatorObject.transform.localScale = Vector3.one;
		return elevatorObject.GetComponent<ElevatorObject>();
	}

	public void CloseWindow() {
		Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
		gameObject.SetActive(false);
	}

	public void ClosePopupWithoutSound() {
		gameObject.SetActive(false);
	}

	public void InitRuby() {
		RubyText.gameObject.SetActive(true);

		RubyText.text = UserData.Ruby.ToString();

		int char_count = RubyText.text.Length;

		Vector3 img_pos = RubyImg.transform.localPosition;

		// The icon is moved 20 units left per character of the balance, so "1500" puts it 80 units
		// left of the text.
		img_pos.x = RubyText.transform.localPosition.x - ((char_count)*20);

		RubyImg.transform.localPosition = img_pos;

		Singleton<HeaderController>.Instance.ViewRuby();
	}
}
