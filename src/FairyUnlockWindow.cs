/*
 * Builds the list of fairy unlock cards and tracks which card is equipped. InitWindow fills a card
 * for each entry of FairyList in order, reusing existing cards and spawning the rest, and
 * ChangeUsingFairy lets each card report equip changes so the old card's view is reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FairyUnlockWindow : GameWindowBase
{
	public Transform FairyParent;
	public FairyUnlock UsingFairy;

	public List<FairyUnlock> FairyArr = new List<FairyUnlock>();
	public List<FairyType> FairyList = new List<FairyType>(){FairyType.Girl, FairyType.Maid, FairyType.PinkNurse, FairyType.Lightning, 
        FairyType.Kigurumi, FairyType.Alice, FairyType.Clown, FairyType.Cleopatra};

	public override void InitWindow(CurrentScene scene = CurrentScene.GamePlay)
	{
		this.Type = GameWindowType.FairyUnlock;
		base.InitWindow (scene);


		for (int i = 0; i < FairyList.Count; i++) {
			FairyUnlock fairy;
			if (i < FairyArr.Count) {
				fairy = FairyArr [i];
			} else {
				fairy = CreateFairyObject ();
				FairyArr.Add (fairy);
			}
			fairy.InitFairyUnlock (this, FairyList [i], Scene);
			// The card matching the saved choice becomes UsingFairy; if none matches, the previous
			// value is kept.
			if (fairy.CheckIsUsingFairy ())
				UsingFairy = fairy;
		}
	}


	public FairyUnlock CreateFairyObject()
	{
        GameObject obj = Singleton<ResourcesManager>.Instance.FairyUnlockPrefab.Spawn(FairyParent);
        obj.transform.localScale = Vector3.one;
		return obj.GetComponent<FairyUnlock>();
	}

	public void ChangeUsingFairy(FairyUnlock fairy)
	{
		// The old card's view is reset before the reference moves; passing null leaves nothing
		// equipped.
		if (UsingFairy != null) {
			UsingFairy.NotUseFairy ();
		}
		UsingFairy = fairy;
	}
}
