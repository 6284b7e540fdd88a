/*
 * Lists level-up rows for a fixed set of eight fairy types. InitWindow sets the window type, runs
 * the base setup, then fills the rows in FairyList order. FairyArr[i] always shows FairyList[i].
 * Existing rows are reused and new ones are spawned under FairyParent only when FairyArr is
 * shorter than the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FairyLevelWindow : GameWindowBase {
	public Transform FairyParent;
	public List<FairyLevelUpObject> FairyArr = new List<FairyLevelUpObject>();

	public List<FairyType> FairyList = new List<FairyType> {FairyType.Girl, FairyType.Maid, FairyType.PinkNurse, FairyType.Lightning, FairyType.Kigurumi, FairyType.Alice, FairyType.Clown, FairyType.Cleopatra};

	public override void InitWindow(CurrentScene scene = CurrentScene.GamePlay) {
		Type = GameWindowType.FairyLevel;
		base.InitWindow(scene);

		for (int i = 0; i < FairyList.Count; i++) {
			FairyLevelUpObject fairyLevelUpObjectView;
			if (i < FairyArr.Count) {
				fairyLevelUpObjectView = FairyArr[i];
			}
			else {
				fairyLevelUpObjectView = CreateFairyObject();
				FairyArr.Add(fairyLevelUpObjectView);
			}
			fairyLevelUpObjectView.InitFairyLevelUp(FairyList[i]);
		}
	}

	public FairyLevelUpObject CreateFairyObject() {
		GameObject fairyObject = Singleton<ResourcesManager>.Instance.FairyLevelPrefab.Spawn(FairyParent);
		fairyObject.transform.localScale = Vector3.one;
		return fairyObject.GetComponent<FairyLevelUpObject>();
	}
}
