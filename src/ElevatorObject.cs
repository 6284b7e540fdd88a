/*
 * Drives one stop button in the elevator list. InitElevatorObject stores the stop's floor and ruby
 * cost, then shows or hides the go button, exit marker, current-position marker and floor label
 * from UserData's current and cleared floors. GoToFloor opens a two-button popup: floor 1 offers
 * an exit with a ruby reward, other floors ask to pay Ruby or, if short, to cover the gap with
 * diamonds. Each confirm path ends in GoToFloorSuccess or ChangeFloor, which moves the player and
 * closes the elevator window. The cost in Ruby is set by InitElevatorObject and read by every
 * payment method.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ElevatorObject : MonoBehaviour {
	int FloorID;
	public int Ruby;
	public Image CurrentPos, RubyText;
	public Text FloorText;
	public Transform GoToFloorObj;
	public GameObject ExitObj;

	public void InitElevatorObject(int floor, int ruby = 0) {
		FloorText.gameObject.SetActive(true);

		int currentFloor = UserData.CurrentFloor;
		int maxFloor = UserData.MaxClearFloorElevator;

		FloorID = floor;
		Ruby = ruby;

		CurrentPos.gameObject.SetActive(false);
		// A stop that is the current floor or above the highest cleared floor cannot be travelled
		// to, so its go button is hidden; floor 1 swaps its number for the exit marker.
		if (FloorID == currentFloor || FloorID > maxFloor) {
			GoToFloorObj.gameObject.SetActive(false);

			ExitObj.gameObject.SetActive(false);
			if (FloorID == 1) {
				ExitObj.gameObject.SetActive(true);
				FloorText.gameObject.SetActive(false);
			}
			if (FloorID == currentFloor) {
				CurrentPos.gameObject.SetActive(true);
			}
		}
		else {
			if (FloorID == 1) {
				ExitObj.gameObject.SetActive(true);
				GoToFloorObj.gameObject.SetActive(true);
				FloorText.gameObject.SetActive(false);
				InitCostForUnlock();
			}
			else {
				ExitObj.gameObject.SetActive(false);
				GoToFloorObj.gameObject.SetActive(true);
				InitCostForUnlock();
			}
		}
		// The label is set on every path, including the ones where it was just hidden.
		FloorText.text = FloorID.ToString();
	}

	public void GoToFloor() {
		Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
		// Floor 1 skips the ruby check: its popup shows the reward from GetReceiveRubyByExit
		// instead of a cost.
		if (FloorID != 1) {
			if (UserData.Ruby >= Ruby) {
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseElevatorByRuby(Ruby), ConfirmGoToFloor, CloseTwoButtonPopup, false, Ruby, 0, 1.5f, true, false, false);
			}
			else {
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(Ruby)), FinishConfirmUseDiamonBuyElevator, CloseTwoButtonPopup, true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(Ruby), 1.5f, false, false, false);
			}
		}
		else {
			Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.ExitMessage(), ChangeFloor, CloseTwoButtonPopup, false, GetReceiveRubyByExit(UserData.CurrentFloor), 0, 1.5f, true, true, false);
		}
	}

	public void ConfirmGoToFloor() {
		// The balance is checked again when the popup is confirmed; if it is now below the cost,
		// the diamond popup opens instead.
		if (UserData.Ruby >= Ruby) {
			UserData.Ruby -= Ruby;
			GoToFloorSuccess();
		}
		else {
			Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(Ruby)), FinishConfirmUseDiamonBuyElevator, CloseTwoButtonPopup, true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(Ruby), 1.5f, false, false, false);
		}
	}

	public void FinishConfirmUseDiamonBuyElevator() {
		// When CheckIsBuy fails, the diamond shop opens and BuyDiamonCallback takes over;
		// otherwise UseRubyAndDimaon charges the cost and travel goes ahead.
		if (!GameDataParamater.CheckIsBuy(Ruby)) {
			Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
			Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(BuyDiamonCallback, true);
		}
		else {
			GameDataParamater.UseRubyAndDimaon(Ruby);
			GoToFloorSuccess();
		}
	}

	public void GoToFloorSuccess() {
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
		// Choosing floor 1 while already on floor 1 only closes the popup.
		if (UserData.CurrentFloor == 1 && FloorID == 1) return;

		if (FloorID != 1) {
			ChangeFloor();
		}
		else {
			Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.ExitMessage(), ChangeFloor, CloseTwoButtonPopup, false, GetReceiveRubyByExit(UserData.CurrentFloor), 0, 1.5f, true, true, false);
		}
	}

	/// <summary>
	/// Pays 10 per three-floor block, rising by 10 for each higher block, for blocks between
	/// UserData.ExitFloorRuby and startFloor. Example: startFloor 10, ExitFloorRuby 1 gives i =
	/// 0..2, so 10+20+30 = 60; startFloor 7, ExitFloorRuby 4 gives only i = 1, so 20. A startFloor
	/// at or below ExitFloorRuby pays 0.
	/// </summary>
	public int GetReceiveRubyByExit(int startFloor) {
		int exitFloorRuby = UserData.ExitFloorRuby;

		int totalRuby = 0;

		if (startFloor > exitFloorRuby) {
			int blocksGained = (startFloor - 1) / 3 - (exitFloorRuby - 1) / 3;
			if (blocksGained > 0) {
				for (int i = (exitFloorRuby - 1) / 3; i < (startFloor - 1) / 3; i++) {
					totalRuby += ((i + 1) * 10);
				}
			}
		}

		return totalRuby;
	}

	public void ChangeFloor() {
		CloseTwoButtonPopup();

		// The player move gets the current floor, the target floor and the cost together.
		Singleton<DungeonGameManager>.Instance.Player.MovePlayerToElevatorDoor(UserData.CurrentFloor, FloorID, Ruby);

		Singleton<ElevatorWindowController>.Instance.ClosePopupWithoutSound();
		Singleton<HeaderController>.Instance.ViewRuby();
	}			

	public void CloseTwoButtonPopup() {
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
	}

	public void BuyDiamonCallback(BuyItemStatus isSuccess, DiamonType type) {
		Singleton<PopupController>.Instance.CloseDiamonPopup();
		// Only a successful purchase reopens the shortfall popup, so the player can confirm again
		// with the new diamonds; a failed one just closes the shop.
		if (isSuccess == BuyItemStatus.Success) {
			UserData.Diamon += GameDataParamater.GetDiamonFromDiamonType(type);
			ResetBuyDiamonPopupOfView();
		}
	}

	public void ResetBuyDiamonPopupOfView() {
		Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(Ruby)), FinishConfirmUseDiamonBuyElevator, CloseTwoButtonPopup, true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(Ruby), 1.5f, false, false, false);
	}

	public IEnumerator WaitASecond() {
		yield return new WaitForSeconds(0.5f);
		FinishConfirmUseDiamonBuyElevator();
	}

	public void InitCostForUnlock() {
		Debug.LogError(Ruby.ToString());
		// The cost sprite is looked up by a name built from the Ruby amount, so each cost value
		// needs its own sprite.
		RubyText.sprite = Singleton<ResourcesManager>.Instance.GetCostSprite("r_"+Ruby.ToString());
		RubyText.SetNativeSize();
	}
}
