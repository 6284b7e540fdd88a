/*
 * Shows one level-up row for a fairy type: the HP recovered at its level and the ruby cost of the
 * next level. The type comes from InitFairyLevelUp, its level from UserData and its data from
 * GameDataParamater. LevelUpFairy pays in rubies when the balance covers the cost. Otherwise it
 * opens a diamond popup, and from there the diamond shop, whose success callback calls
 * LevelUpFairy again. UpFairyLevel raises and saves the level, then redraws the row and the ruby
 * display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

[System.Serializable]
public class FairyLevelUpObject : MonoBehaviour {
	public FairyType Type;
	public FairyData fairyData;
	public Text AddHPText, RubyLevelUpText;
	public Button UpLevelBtn;
	int fairyLevel;

	public GameObject LevelImg;
	public Image CostImg;

	public void InitFairyLevelUp(FairyType type) {
		Type = type;
		// Reshows everything first, so a reused row that was hidden for a previous type becomes
		// visible again before InitFairyView decides.
		ShowAllObject(true);
		fairyData = GameDataParamater.GetFairyDataByType(Type);
		fairyLevel = UserData.GetFairyLevel(Type);

		InitFairyView();
	}

	public void InitFairyView() {
		// ListLevel[fairyLevel].Ruby is the cost of the next level. Level 0, or a level at or past
		// the last entry, hides the controls. Example: with 5 entries, level 2 shows the cost at
		// index 2 and level 5 hides the row.
		if (fairyLevel == 0 || fairyLevel >= fairyData.ListLevel.Count) {
			ShowAllObject(false);
		}
		else {
			AddHPText.text = fairyData.GetRecoveryHP(fairyLevel).ToString();

			InitCostForUpLevel(fairyData.ListLevel[fairyLevel].Ruby);
		}
	}

	public void LevelUpFairy() {
		if (UserData.Ruby >= fairyData.ListLevel[fairyLevel].Ruby) {
			Singleton<GameWindowController>.Instance.ReduceRuby(fairyData.ListLevel[fairyLevel].Ruby);
			UpFairyLevel();
		}
		else {
			// The shortfall from GetNotEnoughDiamon is put into the message text.
			Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(fairyData.ListLevel[fairyLevel].Ruby)), FinishConfirmUseDiamonUpFairyLevel, NotUseDiamon, true, 0, 0, 1.5f, false, true, false);
		}
	}

	public void FinishConfirmUseDiamonUpFairyLevel() {
		if (!GameDataParamater.CheckIsBuy(fairyData.ListLevel[fairyLevel].Ruby)) {
			Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(BuyDiamonCallback, true);
		}
		else {
			GameDataParamater.UseRubyAndDimaon(fairyData.ListLevel[fairyLevel].Ruby);
			UpFairyLevel();
		}
	}

	public void UpFairyLevel () {
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();

		// The level is saved to UserData before the view is redrawn, so InitFairyView reads the
		// new cost or hides the row at the top level.
		fairyLevel += 1;
		UserData.SetFairyLevel(Type, fairyLevel);

		InitFairyView();

		// ReduceRuby(0) changes no balance; it and ViewRuby refresh the window's ruby display
		// after either payment path.
		Singleton<GameWindowController>.Instance.ReduceRuby(0);
		Singleton<GameWindowController>.Instance.ViewRuby();
	}

	public void NotUseDiamon() {
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
	}

	public void BuyDiamonCallback(BuyItemStatus isSuccess, DiamonType type) {
		Singleton<PopupController>.Instance.CloseDiamonPopup();
		if (isSuccess == BuyItemStatus.Success) {
			UserData.Diamon += GameDataParamater.GetDiamonFromDiamonType(type);
			// LevelUpFairy checks the balance again and can reopen the diamond popup if the
			// purchase still does not cover the cost.
			LevelUpFairy();
		}
	}

	public IEnumerator WaitASecond() {
		yield return new WaitForSeconds(0.5f);
		FinishConfirmUseDiamonUpFairyLevel();
	}

	public void ShowAllObject(bool isVisible) {
		LevelImg.gameObject.SetActive(isVisible);
		AddHPText.gameObject.SetActive(isVisible);
		RubyLevelUpText.gameObject.SetActive(isVisible);
		UpLevelBtn.gameObject.SetActive(isVisible);
	}

	public void InitCostForUpLevel(int ruby) {
		CostImg.sprite = Singleton<ResourcesManager>.Instance.RubySprite;
		RubyLevelUpText.text = ruby.ToString();
		Vector3 textPos = RubyLevelUpText.transform.localPosition;
		// The icon sits 10 units left of the text per digit, so a cost of "300" puts it 30 units
		// left.
		CostImg.transform.localPosition = new Vector3(textPos.x - (RubyLevelUpText.text.Length * 10), 0, 0);
	}
}
