/*
 * Shows one fairy's card in the unlock list and runs its unlock and equip flow. InitFairyUnlock
 * loads the fairy's data and saved level, then InitFairyView picks one of three looks: locked
 * below the required floor, purchasable with a cost image, or owned with an equip toggle. The
 * unlock button goes through UnlockFairy to a confirm popup or a shortfall popup. The shortfall
 * path can open the diamond shop, whose BuyDiamonCallback credits diamonds and retries through
 * ResetBuyDiamonPopupOfView. A positive DiamonUnlock prices the fairy in diamonds, otherwise
 * UnlockRuby in ruby applies, and equip changes are reported to the owning FairyUnlockWindow so
 * the previously equipped card is reset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FairyUnlock : MonoBehaviour
{
	public FairyType Type;
	public FairyData fairyData;
	public Text RecoveryHPText;
	public Image UnlockRubyText;
	public Button UnlockBtn;
	public Button EquipmentBtn;
	public Image UsingImg;

	/// <summary>
	/// Saved level of this fairy; 0 means not yet unlocked, and a higher value N reads ListLevel[N
	/// - 1] for the bonus HP.
	/// </summary>
	private int fairyLevel;
	/// <summary>
	/// Owning window, set by InitFairyUnlock and needed by UnlockFairySuccess and UsingFairy, which
	/// report equip changes to it.
	/// </summary>
	private FairyUnlockWindow unlockWindow;
	/// <summary>
	/// Selects which header is refreshed after purchases and equip changes: HeaderController in
	/// GamePlay, Title in Title, neither in any other scene.
	/// </summary>
	public CurrentScene Scene;
	public Image FairyImg;
    public Image FairyName;
	/// <summary>
	/// Index 0 is the unequipped button image and index 1 the equipped one, as chosen by
	/// SetViewForUseFairy.
	/// </summary>
	public Sprite[] EquipmentSprite = new Sprite[2];

    public void InitFairyUnlock(FairyUnlockWindow fairyWin, FairyType type, CurrentScene scene = CurrentScene.Title)
	{
		this.Type = type;
		this.unlockWindow = fairyWin;
        this.fairyData = GameDataParamater.GetFairyDataByType(this.Type);
		fairyLevel = UserData.GetFairyLevel(this.Type);
		// The view is built before Scene is assigned, which works because nothing InitFairyView
		// calls reads Scene.
		InitFairyView();
		this.Scene = scene;
	}

	public void InitFairyView()
	{
		int addHP = 0;
        // FairyName and UnlockFairies are indexed by Type - 1 while Fairies is indexed by Type
        // itself, so a Type value of 3 reads FairiesName[2] but Fairies[3].
        this.FairyName.sprite = Singleton<ResourcesManager>.Instance.FairiesName[(int)this.fairyData.Type - 1];
		// Level 0 splits on progress: below UnlockFloor the card shows only the locked image,
		// otherwise it shows the unlock button and its price.
		if (fairyLevel == 0) {
			if(UserData.MaxClearFloor < fairyData.UnlockFloor){
				EquipmentBtn.gameObject.SetActive(false);
				UnlockBtn.gameObject.SetActive(false);
				UsingImg.gameObject.SetActive(false);
				FairyImg.sprite = Singleton<ResourcesManager>.Instance.UnlockFairies[(int)fairyData.Type - 1];
			}
			else{
				EquipmentBtn.gameObject.SetActive(false);
				UnlockBtn.gameObject.SetActive(true);
				UsingImg.gameObject.SetActive(false);
				InitCostForUnlock();
				FairyImg.sprite = Singleton<ResourcesManager>.Instance.Fairies[(int)fairyData.Type];
			}
		} else {
			// Owned fairies add the per-level bonus; at level 2 this reads ListLevel[1].AddHp.
			addHP = fairyData.ListLevel[fairyLevel - 1].AddHp;
			FairyType usingFairy = UserData.GetUsingFairy();
			// Cleared first; SetViewForUseFairy(1) turns it back on only for the fairy saved as in
			// use.
			UsingImg.gameObject.SetActive(false);
			if (usingFairy == this.Type) {
				SetViewForUseFairy(1);
			} else {
				SetViewForUseFairy(0);
			}

			FairyImg.sprite = Singleton<ResourcesManager>.Instance.Fairies[(int)fairyData.Type];
		}
		// Shown recovery is base RecoveryHP plus the level bonus; locked and purchasable fairies
		// show the base value alone because addHP stays 0.
		this.RecoveryHPText.text = (addHP + fairyData.RecoveryHP).ToString();
	}

	/// <summary>
	/// Runs when the player accepts the confirm popup and checks the balance again before spending.
	/// Diamonds are deducted directly, ruby through GameWindowController.ReduceRuby; on a shortfall
	/// it opens the same popup UnlockFairy shows.
	/// </summary>
	public void ConfirmUnlockFairy()
	{
		bool isEnoughDiamond;
		if (fairyData.DiamonUnlock > 0) {
			if (UserData.Diamon >= fairyData.DiamonUnlock) {
				UserData.Diamon -= fairyData.DiamonUnlock;
				UnlockFairySuccess ();
			} else {
				Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
				// The flag passed to the popup is true when even the diamond route in
				// CheckCanBuySuccess cannot cover the price.
				isEnoughDiamond = !CheckCanBuySuccess();
				// The message gets the missing amount, so with DiamonUnlock 30 and 12 diamonds
				// held it is DiamonNotEnought(18).
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.DiamonNotEnought(fairyData.DiamonUnlock - UserData.Diamon), FinishConfirmUseDiamonBuyFairy, NotUseDiamon, true, 0, fairyData.DiamonUnlock, 1.5f, false, isEnoughDiamond);
			}
		} else {
			if (UserData.Ruby >= fairyData.UnlockRuby) {
				Singleton<GameWindowController>.Instance.ReduceRuby (fairyData.UnlockRuby);
				UnlockFairySuccess ();
			} else {
				Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
				isEnoughDiamond = !CheckCanBuySuccess();
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(fairyData.UnlockRuby)), FinishConfirmUseDiamonBuyFairy, NotUseDiamon, true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(fairyData.UnlockRuby), 1.5f, false, isEnoughDiamond);
			}
		}
	}

	public void ConfirmNotUnlockFairy()
	{
		Singleton<PopupController>.Instance.CloseTwoButtonPopup ();
	}

	/// <summary>
	/// Entry point for the unlock button. When the balance covers the price it only asks for
	/// confirmation and leaves the spending to ConfirmUnlockFairy; otherwise it opens the shortfall
	/// popup, whose accept button leads to FinishConfirmUseDiamonBuyFairy.
	/// </summary>
	public void UnlockFairy()
	{
		bool isEnoughDiamond;
		if (fairyData.DiamonUnlock > 0) {
			if (UserData.Diamon >= fairyData.DiamonUnlock) {
				Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamonBuyItem(), ConfirmUnlockFairy, ConfirmNotUnlockFairy, false, 0, fairyData.DiamonUnlock, 1.5f, true);
			} else {
				Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
				isEnoughDiamond = !CheckCanBuySuccess();
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.DiamonNotEnought(fairyData.DiamonUnlock - UserData.Diamon), FinishConfirmUseDiamonBuyFairy, NotUseDiamon, true, 0, fairyData.DiamonUnlock, 1.5f, false, isEnoughDiamond);
			}
		} else {
			if (UserData.Ruby >= fairyData.UnlockRuby) {
				Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
				// The ruby price goes in the ruby argument and 0 in the diamond one, mirroring the
				// diamond branch above.
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseRubyBuyItem(), ConfirmUnlockFairy, ConfirmNotUnlockFairy, false, fairyData.UnlockRuby, 0, 1.5f, true);
			} else {
				Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
				isEnoughDiamond = !CheckCanBuySuccess();
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(fairyData.UnlockRuby)), FinishConfirmUseDiamonBuyFairy, NotUseDiamon, true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(fairyData.UnlockRuby), 1.5f, false, isEnoughDiamond);
			}
		}
	}
	/// <summary>
	/// Called after a diamond purchase succeeds. It refreshes the balance displays, then unlocks at
	/// once if diamonds now cover a diamond price; for a ruby price it reopens the shortfall popup
	/// with the updated balances instead of spending.
	/// </summary>
	public void ResetBuyDiamonPopupOfView()
	{
		ResetViewRubyAndDiamon ();
		bool isEnoughDiamond;
		if (fairyData.DiamonUnlock > 0) {
			if (UserData.Diamon >= fairyData.DiamonUnlock) {
				UserData.Diamon -= fairyData.DiamonUnlock;
				UnlockFairySuccess ();
			} else {
				isEnoughDiamond = !CheckCanBuySuccess();
				Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.DiamonNotEnought(fairyData.DiamonUnlock - UserData.Diamon), FinishConfirmUseDiamonBuyFairy, NotUseDiamon, true, 0, fairyData.DiamonUnlock, 1.5f, false, isEnoughDiamond);
			}
		} else {
			isEnoughDiamond = !CheckCanBuySuccess();
			Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(fairyData.UnlockRuby)), FinishConfirmUseDiamonBuyFairy, NotUseDiamon, true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(fairyData.UnlockRuby), 1.5f, false, isEnoughDiamond);
		}
	}

	/// <summary>
	/// Accept handler of the shortfall popup. If diamonds still fall short it opens the diamond
	/// shop with BuyDiamonCallback; for a ruby price CheckIsBuy decides, and UseRubyAndDimaon does
	/// the spending before the unlock.
	/// </summary>
	public void FinishConfirmUseDiamonBuyFairy()
	{
		if (fairyData.DiamonUnlock > 0) {
			if (UserData.Diamon >= fairyData.DiamonUnlock) {
				UserData.Diamon -= fairyData.DiamonUnlock;
				UnlockFairySuccess ();
			} else {
                Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(BuyDiamonCallback, true);
			}
		} else {
			if (!GameDataParamater.CheckIsBuy(fairyData.UnlockRuby)) {
                Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(BuyDiamonCallback, true);
			} else {
				GameDataParamater.UseRubyAndDimaon (fairyData.UnlockRuby);
				UnlockFairySuccess ();
			}
		}
	}

	/// <summary>
	/// Repeats the affordability tests of FinishConfirmUseDiamonBuyFairy without spending, so the
	/// popup flag matches what accepting would do.
	/// </summary>
	public bool CheckCanBuySuccess()
	{
		bool isCheck = true;
		if (fairyData.DiamonUnlock > 0) {
			if (UserData.Diamon >= fairyData.DiamonUnlock) {
				isCheck = true;
			} else {
				isCheck = false;
			}
		} else {
			if (!GameDataParamater.CheckIsBuy(fairyData.UnlockRuby)) {
				isCheck = false;
			} else {
				isCheck = true;
			}
		}
		return isCheck;
	}

	/// <summary>
	/// Completes an unlock: the fairy is saved at level 1 and also made the fairy in use, replacing
	/// any earlier choice. The window call resets the old card's view, the header refresh follows
	/// Scene, and the game window ruby display is refreshed in every scene.
	/// </summary>
	public void UnlockFairySuccess()
	{
        Singleton<SoundManager>.Instance.PlaySE(SoundName.BUY);
        Singleton<PopupController>.Instance.CloseTwoButtonPopup ();
		fairyLevel = 1;
		UserData.SetFairyLevel (this.Type, fairyLevel);
		UserData.SetUsingFairy (this.Type);
		SetViewForUseFairy (1);
		this.unlockWindow.ChangeUsingFairy (this);
		if (this.Scene == CurrentScene.GamePlay) {
            Singleton<HeaderController>.Instance.ViewFairy();
            Singleton<HeaderController>.Instance.ViewRuby();
		} else if (this.Scene == CurrentScene.Title) {
            Singleton<Title>.Instance.InitViewRuby();
            Singleton<Title>.Instance.InitSwordAndShield();
		}
        Singleton<GameWindowController>.Instance.ViewRuby ();
	}

	public void NotUseDiamon()
	{
        Singleton<PopupController>.Instance.CloseTwoButtonPopup();
        Singleton<GameWindowController>.Instance.ViewRuby();
	}

	/// <summary>
	/// Diamond shop result: the shop popup closes on any status, and only Success credits the
	/// diamonds for the bought type and retries the unlock.
	/// </summary>
	public void BuyDiamonCallback(BuyItemStatus isSuccess, DiamonType type)
	{
        Singleton<PopupController>.Instance.CloseDiamonPopup();
		if (isSuccess == BuyItemStatus.Success) {
			UserData.Diamon += GameDataParamater.GetDiamonFromDiamonType (type);
			ResetBuyDiamonPopupOfView ();
		}
	}

	/// <summary>
	/// equipmentIndex is 0 for unequipped and 1 for equipped, and it also indexes EquipmentSprite,
	/// so only 0 and 1 are valid.
	/// </summary>
	public void SetViewForUseFairy(int equipmentIndex)
	{
		EquipmentBtn.gameObject.SetActive (true);
		UnlockBtn.gameObject.SetActive (false);
        if (equipmentIndex == 1)
        {
            UsingImg.gameObject.SetActive(true);
        } else {
            UsingImg.gameObject.SetActive(false);
        }
		EquipmentBtn.image.sprite = EquipmentSprite[equipmentIndex];
		EquipmentBtn.image.SetNativeSize();
	}

	/// <summary>
	/// Equip button handler that toggles. Tapping the equipped fairy saves FairyType.None and tells
	/// the window nothing is equipped; tapping another one equips it, and the window resets the
	/// previous card's view.
	/// </summary>
	public void UsingFairy()
	{
		Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
		FairyType usingFairy = UserData.GetUsingFairy ();
		if (usingFairy == this.Type) {
			UserData.SetUsingFairy (FairyType.None);
			SetViewForUseFairy (0);
			this.unlockWindow.ChangeUsingFairy (null);
		} else {
			UserData.SetUsingFairy (this.Type);
			SetViewForUseFairy (1);
			this.unlockWindow.ChangeUsingFairy (this);
		}
		// Only the fairy display is refreshed here, since no currency changed.
		if (this.Scene == CurrentScene.GamePlay) {
            Singleton<HeaderController>.Instance.ViewFairy();
		} else if (this.Scene == CurrentScene.Title) {
            Singleton<Title>.Instance.InitSwordAndShield();
		}
	}

	public bool CheckIsUsingFairy()
	{
		FairyType usingFairy = UserData.GetUsingFairy ();
		if (usingFairy == this.Type) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Called by the window on the card being replaced; only the view changes, and the saved choice
	/// is left to the caller.
	/// </summary>
	public void NotUseFairy()
	{
		SetViewForUseFairy (0);
	}

	public void InitCostForUnlock()
	{
		// The cost image is looked up by a key built from the price, so a DiamonUnlock of 30 asks
		// for d_30 and a ruby price of 500 for r_500.
		if(fairyData.DiamonUnlock > 0)
			UnlockRubyText.sprite = Singleton<ResourcesManager>.Instance.GetCostSprite ("d_" + fairyData.DiamonUnlock.ToString());
		else
			UnlockRubyText.sprite = Singleton<ResourcesManager>.Instance.GetCostSprite ("r_" + fairyData.UnlockRuby.ToString());
		UnlockRubyText.SetNativeSize();
	}

	/// <summary>
	/// Refreshes the ruby display that fits the current Scene, plus the game window's in every
	/// case.
	/// </summary>
	public void ResetViewRubyAndDiamon()
	{
		if (this.Scene == CurrentScene.GamePlay) {
            Singleton<HeaderController>.Instance.ViewRuby();
		} else if (this.Scene == CurrentScene.Title) {
            Singleton<Title>.Instance.InitViewRuby();
		}
        Singleton<GameWindowController>.Instance.ViewRuby();
	}
}
