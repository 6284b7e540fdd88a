/*
 * Drives one row of the sword list: it shows a sword as locked, unlockable or owned, takes payment
 * to unlock it, and switches which sword is equipped. InitSwordUnlock must run first, because it
 * loads SwordData and swordLevel, which every later method reads. UnlockSword opens a confirm
 * popup whose buttons call ConfirmUnlockSword or ConfirmNotUnlockSword. If the balance is short,
 * the popup calls FinishConfirmUseDiamonBuySword instead, which can open the diamond shop;
 * BuyDiamonCallback then credits diamonds and resumes the purchase through
 * ResetBuyDiamonPopupOfView. UnlockSwordSuccess stores level 1, equips the sword and tells the
 * owning SwordUnlockWindow, which resets the previously equipped row.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SwordUnlockObject : MonoBehaviour {
    /// <summary>
    /// Set by InitSwordUnlock; the equip checks compare it with the sword stored by
    /// UserData.GetUsingSword.
    /// </summary>
    [SerializeField]
    public SwordType Type;
    public Text AddAttackText;
    public Image RubyUnlockText;
    public Image UsingImg;
    public Button UnlockBtn;
    public Button EquipmentBtn;
    public GameObject SwordInfo;
    /// <summary>
    /// 0 means the sword is not owned; UnlockSwordSuccess sets it to 1.
    /// </summary>
    private int swordLevel;
    public SwordUnlockWindow unlockWindow;
    public Image SwordImg;
    public Image SwordName;
    public CurrentScene Scene;


    /// <summary>
    /// Index 0 is the equip button sprite for a sword that is not equipped, and index 1 is the
    /// sprite for the equipped one, as chosen in SetViewForUseSword.
    /// </summary>
    public Sprite[] EquipmentSprite = new Sprite[2];


    /// <summary>
    /// A positive DiamonUnlock makes the sword cost diamonds; otherwise RubyUp rubies are the
    /// price, and the unlock, cost and check methods all branch on this.
    /// </summary>
    public SwordData SwordData;
    /// <summary>
    /// ShowAllObject(true) runs first so a reused row that was last drawn as locked and hidden gets
    /// its controls back before InitSwordView picks a state.
    /// </summary>
    public void InitSwordUnlock(SwordUnlockWindow swordWindow, SwordType type, CurrentScene scene = CurrentScene.GamePlay)
    {
        Scene = scene;
        Type = type;
        unlockWindow = swordWindow;
        ShowAllObject(true);
        SwordData = GameDataParamater.GetSwordDataByType(Type);
        swordLevel = UserData.GetSwordLevel(Type);
        InitSwordView();
    }

    /// <summary>
    /// Picks one of three states. At level 0 with MaxClearFloor at or above UnlockFloor, the unlock
    /// button and cost show. At level 0 below that floor, the controls are hidden and the locked
    /// sprite shows; for example UnlockFloor 10 and MaxClearFloor 9 gives locked. At any higher
    /// level, the equip button shows, marked as in use if this sword is the equipped one.
    /// </summary>
    public void InitSwordView()
    {
        // Name sprites and locked sprites are indexed by enum value minus one, but Swords uses the
        // raw value; for a type with value 3 this reads SwordsName[2] and Swords[3].
        SwordName.sprite = Singleton<ResourcesManager>.Instance.SwordsName[(int)SwordData.Type - 1];
        if (swordLevel == 0)
        {
            // Locked
            if (UserData.MaxClearFloor >= SwordData.UnlockFloor)
            {
                SwordImg.sprite = Singleton<ResourcesManager>.Instance.Swords[(int)SwordData.Type];
                EquipmentBtn.gameObject.SetActive(false);
                UsingImg.gameObject.SetActive(false);
                UnlockBtn.gameObject.SetActive(true);
                InitCostForUnlock();
            }
            else
            {
                ShowAllObject(false);
                SwordImg.sprite = Singleton<ResourcesManager>.Instance.LockSwords[(int)SwordData.Type - 1];
            }
        }
       
        else
        {
            EquipmentBtn.gameObject.SetActive(true);
            UnlockBtn.gameObject.SetActive(false);
            UsingImg.gameObject.SetActive(false);

            SwordType swordUsing = UserData.GetUsingSword();
            SwordImg.sprite = Singleton<ResourcesManager>.Instance.Swords[(int)SwordData.Type];
            if (swordUsing == Type)
                SetViewForUseSword(1);
            else
                SetViewForUseSword(0);
        }
        // The attack value is filled in for every state, including a locked sword.
        AddAttackText.text = GetPlayerDamageBySwordType(Type).ToString();
        InitCostForUnlock();
    }

    /// <summary>
    /// 1 draws the equipped look with the using marker, 0 the plain equip button; SetNativeSize
    /// resizes the button to whichever sprite was assigned.
    /// </summary>
    public void SetViewForUseSword(int equipmentIndex)
    {

        EquipmentBtn.gameObject.SetActive(true);
        UnlockBtn.gameObject.SetActive(false);
        EquipmentBtn.image.sprite = EquipmentSprite[equipmentIndex];
        EquipmentBtn.image.SetNativeSize();
        if (equipmentIndex == 1)
        {
            UsingImg.gameObject.SetActive(true);
        }
        else
        {
            UsingImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Floors the float damage from the sword's data, for example 12.7 becomes 12; it reads the
    /// data again by the given type rather than using this row's SwordData.
    /// </summary>
    public int GetPlayerDamageBySwordType(SwordType type)
    {
        SwordData swordData = GameDataParamater.GetSwordDataByType(type);
        return Mathf.FloorToInt(swordData.GetAttackDamageByLevel());
    }


    #region Methods
    /// <summary>
    /// Confirm callback of the popups that UnlockSword opens when the balance is enough. It checks
    /// the balance again at confirm time. Rubies are deducted through GameWindowController and
    /// diamonds straight from UserData; if the money is short, it shows the same shortfall popup as
    /// UnlockSword.
    /// </summary>
    public void ConfirmUnlockSword()
    {
        if (SwordData.DiamonUnlock <= 0)
        {
            if (UserData.Ruby >= SwordData.RubyUp)
            {
                Singleton<GameWindowController>.Instance.ReduceRuby(SwordData.RubyUp);
                UnlockSwordSuccess();
            }
            else
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
                // The popup gets the current ruby count and the diamond amount GetNotEnoughDiamon
                // computes for the ruby shortfall.
                Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(SwordData.RubyUp)),
                           new TapToMessagePopupButton(FinishConfirmUseDiamonBuySword), new TapToMessagePopupButton(NotUseDiamon), true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(SwordData.RubyUp), 1.5f, false, true, false);
            }
        }
        else
        {
            if (SwordData.DiamonUnlock > UserData.Diamon)
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
                // The message shows the diamond shortfall; for example DiamonUnlock 50 and Diamon
                // 30 gives 20.
                Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.DiamonNotEnought(SwordData.DiamonUnlock - UserData.Diamon),
                    new TapToMessagePopupButton(FinishConfirmUseDiamonBuySword), new TapToMessagePopupButton(NotUseDiamon), true, 0, SwordData.DiamonUnlock, 1.5f, false, true, false);
            }
            else
            {
                UserData.Diamon -= SwordData.DiamonUnlock;
                UnlockSwordSuccess();
            }
        }
    }

    public void ConfirmNotUnlockSword()
    {
        Singleton<PopupController>.Instance.CloseTwoButtonPopup();
    }
    #endregion

    #region
    /// <summary>
    /// The header or title ruby display is refreshed according to Scene, and the
    /// GameWindowController display in every scene.
    /// </summary>
    public void ResetViewRubyAndDiamon()
    {
        if (Scene == CurrentScene.GamePlay)
        {
            Singleton<HeaderController>.Instance.ViewRuby();
        }
        else if (Scene == CurrentScene.Title)
        {
            Singleton<Title>.Instance.InitViewRuby();
        }

        Singleton<GameWindowController>.Instance.ViewRuby();
    }

    /// <summary>
    /// Handler for the unlock button; it makes the same affordability split as ConfirmUnlockSword
    /// but only opens popups. If affordable, it plays the success sound and asks for confirmation;
    /// if not, it plays the fail sound and offers to cover the shortfall.
    /// </summary>
    public void UnlockSword()
    {
        if (SwordData.DiamonUnlock <= 0)
        {
            if (UserData.Ruby >= SwordData.RubyUp)
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
                Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseRubyBuyItem(),
                        new TapToMessagePopupButton(ConfirmUnlockSword), new TapToMessagePopupButton(ConfirmNotUnlockSword), false, SwordData.RubyUp, 0, 1.5f, true, false, false);
            }
            else
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);

                Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(SwordData.RubyUp)),
                           new TapToMessagePopupButton(FinishConfirmUseDiamonBuySword), new TapToMessagePopupButton(NotUseDiamon), true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(SwordData.RubyUp),
                           1.5f, false, !CheckCanBuySuccess(), false);
            }
        }
        else
        {
            if (SwordData.DiamonUnlock > UserData.Diamon)
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);

                Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.DiamonNotEnought(SwordData.DiamonUnlock - UserData.Diamon),
                            new TapToMessagePopupButton(FinishConfirmUseDiamonBuySword), new TapToMessagePopupButton(NotUseDiamon), true, 0, SwordData.DiamonUnlock,
                             1.5f, false, !CheckCanBuySuccess(), false);
            }
            else
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
                Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamonBuyItem(),
                        new TapToMessagePopupButton(ConfirmUnlockSword), new TapToMessagePopupButton(ConfirmNotUnlockSword), false, 0, SwordData.DiamonUnlock, 1.5f, true, false, false);
            }
        }
    }

    /// <summary>
    /// Runs after a successful diamond purchase to redraw balances. For a ruby price it always
    /// shows the shortfall popup again with the new numbers, leaving the player to confirm. For a
    /// diamond price it unlocks at once if the new balance is enough, and otherwise shows the popup
    /// again.
    /// </summary>
    public void ResetBuyDiamonPopupOfView()
    {
        ResetViewRubyAndDiamon();
        if (SwordData.DiamonUnlock <= 0)
        {
            Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(SwordData.RubyUp)),
                       new TapToMessagePopupButton(FinishConfirmUseDiamonBuySword), new TapToMessagePopupButton(NotUseDiamon), true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(SwordData.RubyUp),
                       1.5f, false, !CheckCanBuySuccess(), false);
        }
        else
        {
            if (SwordData.DiamonUnlock > UserData.Diamon)
            {

                Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.DiamonNotEnought(SwordData.DiamonUnlock - UserData.Diamon),
                            new TapToMessagePopupButton(FinishConfirmUseDiamonBuySword), new TapToMessagePopupButton(NotUseDiamon), true, 0, SwordData.DiamonUnlock,
                             1.5f, false, !CheckCanBuySuccess(), false);
            }
            else
            {
                UserData.Diamon -= SwordData.DiamonUnlock;
                UnlockSwordSuccess();
            }
        }
    }

    /// <summary>
    /// For a diamond price it returns whether Diamon is at least DiamonUnlock (50 against 50 gives
    /// true); for a ruby price it returns GameDataParamater.CheckIsBuy(RubyUp).
    /// </summary>
    public bool CheckCanBuySuccess()
    {
        bool canBuySuccess = true;
        if (SwordData.DiamonUnlock > 0)
        {
            if (UserData.Diamon < SwordData.DiamonUnlock)
            {
                canBuySuccess = false;
            }
            else
            {
                canBuySuccess = true;
            }
        }
        else
        {
            if (!GameDataParamater.CheckIsBuy(SwordData.RubyUp))
            {
                canBuySuccess = false;
            }
            else
            {
                canBuySuccess = true;
            }
        }

        return canBuySuccess;
    }

    /// <summary>
    /// Confirm callback of the shortfall popup. If funds are still short, it opens the diamond shop
    /// with BuyDiamonCallback. Otherwise it pays, with diamonds directly or through
    /// UseRubyAndDimaon for a ruby price, and unlocks.
    /// </summary>
    public void FinishConfirmUseDiamonBuySword()
    {
        if (SwordData.DiamonUnlock > 0)
        {
            if (UserData.Diamon < SwordData.DiamonUnlock)
            {
                Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(new BuyDiamonCallback(this.BuyDiamonCallback), true);
            }
            else
            {
                UserData.Diamon -= SwordData.DiamonUnlock;
                UnlockSwordSuccess();
            }
        }
        else
        {
            if (!GameDataParamater.CheckIsBuy(SwordData.RubyUp))
            {
                Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(new BuyDiamonCallback(this.BuyDiamonCallback), true);
            }
            else
            {
                GameDataParamater.UseRubyAndDimaon(SwordData.RubyUp);
                UnlockSwordSuccess();
            }
        }
    }

    /// <summary>
    /// Closes the popup, then stores level 1 and the equipped sword before updating views.
    /// ChangeUsingSword makes the window reset the previously equipped row before recording this
    /// one. Sword and ruby headers are refreshed only for the GamePlay and Title scenes.
    /// </summary>
    public void UnlockSwordSuccess()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.BUY);
        Singleton<PopupController>.Instance.CloseTwoButtonPopup();
        swordLevel = 1;
        UserData.SetSwordLevel(Type, swordLevel);
        UserData.SetUsingSword(Type);
        SetViewForUseSword(1);
        unlockWindow.ChangeUsingSword(this);

        if (Scene == CurrentScene.GamePlay)
        {
            Singleton<HeaderController>.Instance.ViewSword();
            Singleton<HeaderController>.Instance.ViewRuby();
        }
        else if (Scene == CurrentScene.Title)
        {
            Singleton<Title>.Instance.InitViewRuby();
            Singleton<Title>.Instance.InitSwordAndShield();
        }

        Singleton<GameWindowController>.Instance.ViewRuby();
        // Makes sure the unlocked sprite from the Swords table is shown, the same table
        // InitSwordView uses for owned swords.
        SwordImg.sprite = Singleton<ResourcesManager>.Instance.Swords[(int)SwordData.Type];
    }

    /// <summary>
    /// Decline callback of the shortfall popups; it closes the popup and redraws the ruby count.
    /// </summary>
    public void NotUseDiamon()
    {
        Singleton<PopupController>.Instance.CloseTwoButtonPopup();
        Singleton<GameWindowController>.Instance.ViewRuby();
    }

    /// <summary>
    /// The diamond popup closes whatever the result; only a Success result credits the diamonds
    /// mapped from the type and resumes the purchase.
    /// </summary>
    public void BuyDiamonCallback(BuyItemStatus isSuccess, DiamonType type)
    {
        Singleton<PopupController>.Instance.CloseDiamonPopup();
        if (isSuccess == BuyItemStatus.Success)
        {
            UserData.Diamon += GameDataParamater.GetDiamonFromDiamonType(type);
            ResetBuyDiamonPopupOfView();
        }
    }

    /// <summary>
    /// Toggle for the equip button. Tapping the equipped sword stores SwordType.None and clears the
    /// window's UsingSword; tapping any other sword equips it, and the window resets the old row.
    /// </summary>
    public void UsingSword()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        SwordType swordUsing = UserData.GetUsingSword();
        if (swordUsing == Type)
        {

            UserData.SetUsingSword(SwordType.None);
            SetViewForUseSword(0);
            unlockWindow.ChangeUsingSword(null);
        }
        else
        {
            UserData.SetUsingSword(Type);
            SetViewForUseSword(1);

            unlockWindow.ChangeUsingSword(this);
        }


        if (Scene == CurrentScene.GamePlay)
        {
            Singleton<HeaderController>.Instance.ViewSword();
        }
        else if (Scene == CurrentScene.Title)
        {
            Singleton<Title>.Instance.InitSwordAndShield();
        }
    }


    /// <summary>
    /// SwordInfo and the attack text are always shown; the flag controls only the cost image, both
    /// buttons and the using marker.
    /// </summary>
    public void ShowAllObject(bool isVisible)
    {
        SwordInfo.gameObject.SetActive(true);
        AddAttackText.gameObject.SetActive(true);
        RubyUnlockText.gameObject.SetActive(isVisible);
        UnlockBtn.gameObject.SetActive(isVisible);
        EquipmentBtn.gameObject.SetActive(isVisible);
        UsingImg.gameObject.SetActive(isVisible);
    }

    /// <summary>
    /// Compares the stored equipped sword with Type; SwordUnlockWindow uses it during InitWindow to
    /// find the equipped row.
    /// </summary>
    public bool CheckIsUsingSword()
    {
        SwordType swordUsing = UserData.GetUsingSword();
        if (swordUsing == Type)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Called by SwordUnlockWindow when another row becomes equipped; it changes only the visuals,
    /// not the stored sword.
    /// </summary>
    public void NotUseSword()
    {
        SetViewForUseSword(0);
    }

    /// <summary>
    /// Builds the cost sprite key from a prefix and the price, "d_" for diamonds and "r_" for
    /// rubies; DiamonUnlock 0 with RubyUp 300 looks up "r_300".
    /// </summary>
    public void InitCostForUnlock()
    {
        if (SwordData.DiamonUnlock > 0)
        {
            RubyUnlockText.sprite = Singleton<ResourcesManager>.Instance.GetCostSprite("d_" + SwordData.DiamonUnlock);
        }
        else
        {
            RubyUnlockText.sprite = Singleton<ResourcesManager>.Instance.GetCostSprite("r_" + SwordData.RubyUp);
        }

        RubyUnlockText.SetNativeSize();
    }
    #endregion
}
