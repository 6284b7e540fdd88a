/*
 * Builds and drives the shield list. ShieldUnlockWindow creates or reuses one ShieldUnlockObject
 * row for each entry in its fixed shield list, and each row reads its shield data and saved level
 * to show a locked, purchasable or owned state. A purchase starts at UnlockShield, which either
 * asks for confirmation or offers diamonds to cover a shortfall; the confirm callbacks check the
 * balance again before paying. A diamond-shop purchase returns through BuyDiamonCallback, which
 * rebuilds the shortfall popup. A successful unlock saves level 1 and equips the shield, and the
 * window keeps track of the one equipped row so that switching clears the previous row's marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the shield window. Its price comes from ShieldData: a positive DiamonUnlock means a
/// diamond price, and otherwise RubyUp rubies are charged.
/// </summary>
public class ShieldUnlockObject : MonoBehaviour
{
    public ShieldType                  Type;

    public ShieldData                  ShieldData;

    public Text AddDefendText;

    public Image                       RubyUnlockText;

    public Image                       UsingShieldImg;

    public Button                      UnlockBtn;

    public Button                      EquipmentBtn;

    public GameObject                  ShieldInfo;

    /// <summary>
    /// Equip button sprites, chosen by SetViewForUseShield: index 0 for not equipped, index 1 for
    /// equipped.
    /// </summary>
    public Sprite[]                    EquipmentSprite = new Sprite[2];

    /// <summary>
    /// Saved level of this shield; 0 means not yet unlocked, and UnlockShieldSuccess sets it to 1.
    /// </summary>
    int                                shieldLevel = 0;

    public ShieldUnlockWindow          unlockWindow;

    public Image                       ShieldImg;

    public Image                       ShieldName;

    /// <summary>
    /// Decides which header is refreshed after purchases and equip changes, and whether the
    /// in-dungeon player's shield animation is updated.
    /// </summary>
    public CurrentScene                Scene;

    /// <summary>
    /// Scene is stored after InitShieldView runs; this order works because the view setup never
    /// reads Scene, while the later purchase and equip handlers do.
    /// </summary>
    public void InitShieldUnlock (ShieldUnlockWindow shieldWindow, ShieldType type, CurrentScene scene = CurrentScene.GamePlay)
    {
        this.Type = type;
        unlockWindow = shieldWindow;
        ShowAllObject(true);
        ShieldData = GameDataParamater.GetShieldDataByType(Type);
        shieldLevel = UserData.GetShieldLevel(Type);
        InitShieldView();

        this.Scene = scene;
    }

    public void InitShieldView()
    {
        // The name sprite array is offset by one from the shield sprite arrays used below, which
        // are indexed by the raw enum value.
        ShieldName.sprite = ResourcesManager.Instance.ShieldsName[(int)ShieldData.Type - 1];
        // Three states: not owned with the floor requirement unmet (locked), not owned but
        // reachable (unlock button with price), or owned (equip button).
        if (shieldLevel == 0)
        {
            // Example: with UnlockFloor 10 and MaxClearFloor 9 the row stays locked, and clearing
            // floor 10 makes it purchasable.
            if (UserData.MaxClearFloor < ShieldData.UnlockFloor)
            {
                // Hides the price, both buttons and the equipped marker, but keeps the info panel
                // and defense text visible.
                ShowAllObject(false);
                ShieldImg.sprite = ResourcesManager.Instance.LockShield;
            }
            else
            {
                EquipmentBtn.gameObject.SetActive(false);
                UnlockBtn.gameObject.SetActive(true);
                UsingShieldImg.gameObject.SetActive(false);
                InitCostForUnlock();
                ShieldImg.sprite = ResourcesManager.Instance.Shields[(int)ShieldData.Type];
            }
        }
        else
        {
            EquipmentBtn.gameObject.SetActive(true);
            UnlockBtn.gameObject.SetActive(false);
            UsingShieldImg.gameObject.SetActive(false);
            // Only the currently equipped shield shows the equipped marker and the index 1 button
            // sprite.
            ShieldType usingShield = UserData.GetUsingShield();
            if(usingShield == Type)
            {
                SetViewForUseShield(1);
            }
            else
            {
                SetViewForUseShield(0);
            }
            
            ShieldImg.sprite = ResourcesManager.Instance.Shields[(int)ShieldData.Type];
        }
        // Defense is shown in every state, including locked, and it arrives already rounded to an
        // int.
        var defense = GetPlayerDefendByShieldType(Type);
        AddDefendText.text    = Mathf.RoundToInt(defense).ToString();
        // Sets the price sprite in every state, including owned ones.
        InitCostForUnlock();
    }

    public void SetViewForUseShield(int equipmentIndex)
    {
        EquipmentBtn.gameObject.SetActive(true);
        UnlockBtn.gameObject.SetActive(false);

        // Any value other than 1 counts as not equipped, but the index also selects from
        // EquipmentSprite, so it must be 0 or 1.
        if (equipmentIndex == 1)
        {
            UsingShieldImg.gameObject.SetActive(true);
        }
        else
        {
            UsingShieldImg.gameObject.SetActive(false);
        }

        EquipmentBtn.image.sprite = this.EquipmentSprite[equipmentIndex];
        // Resizes the button so it takes the size of whichever sprite was picked.
        EquipmentBtn.image.SetNativeSize();
    }

    /// <summary>
    /// Reads the defense from the shield table for any type, not only this row's, rounded to the
    /// nearest integer.
    /// </summary>
    public int GetPlayerDefendByShieldType(ShieldType type)
    {
        var data = GameDataParamater.GetShieldDataByType(type);
        return Mathf.RoundToInt(data.DefenseDamage);
    }
    /// <summary>
    /// Yes callback of the confirmation popup from UnlockShield. Balances are checked again here
    /// because they can change while the popup is open, and a shortfall turns into the diamond
    /// offer instead of a purchase.
    /// </summary>
    public void ConfirmUnlockShield()
    {
        if (ShieldData.DiamonUnlock <= 0)
        {
            // Ruby price: pay with ReduceRuby when the balance covers RubyUp; otherwise offer
            // diamonds for the shortfall computed by GetNotEnoughDiamon.
            if (UserData.Ruby >= ShieldData.RubyUp)
            {
                GameWindowController.Instance.ReduceRuby(ShieldData.RubyUp);
                this.UnlockShieldSuccess();
            }
            else
            {
                SoundManager.Instance.PlaySE(SoundName.TAP_FALSE);
                PopupController.Instance.TwoButtonPopup.InitPopup (
                    MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(ShieldData.RubyUp)),
                    new TapToMessagePopupButton(FinishConfirmUseDiamonBuyShield),
                    new TapToMessagePopupButton(NotUseDiamon),
                    true,
                    UserData.Ruby,
                    GameDataParamater.GetNotEnoughDiamon(ShieldData.RubyUp),
                    1.5f,
                    false,
                    !CheckCanBuySuccess(),
                    false
                    );
            }
        }
        else if (ShieldData.DiamonUnlock > UserData.Diamon)
        {
            // Diamond price and not enough diamonds: the message shows the missing amount, e.g. a
            // price of 50 with 30 held reports 20.
            SoundManager.Instance.PlaySE(SoundName.TAP_FALSE);
            PopupController.Instance.TwoButtonPopup.InitPopup(
                    MessageData.DiamonNotEnought(ShieldData.DiamonUnlock - UserData.Diamon),
                    new TapToMessagePopupButton(FinishConfirmUseDiamonBuyShield),
                    new TapToMessagePopupButton(NotUseDiamon),
                    true,
                    0,
                    ShieldData.DiamonUnlock,
                    1.5f,
                    false,
                    !CheckCanBuySuccess(),
                    false
                    );
        }
        else
        {
            // Diamonds are deducted directly from UserData, while rubies go through
            // GameWindowController.
            UserData.Diamon -= ShieldData.DiamonUnlock;
            this.UnlockShieldSuccess();
        }
    }

    public void ConfirmNotUnlockShield()
    {
        // Only closes the popup; nothing has been charged at this point.
        PopupController.Instance.CloseTwoButtonPopup();
    }

    /// <summary>
    /// Entry point from the unlock button. An affordable price opens a confirmation whose yes
    /// button runs ConfirmUnlockShield; an unaffordable price goes straight to the diamond offer,
    /// whose yes button runs FinishConfirmUseDiamonBuyShield.
    /// </summary>
    public void UnlockShield()
    {
        if(ShieldData.DiamonUnlock <= 0)
        {
            if(UserData.Ruby >= ShieldData.RubyUp)
            {
                // The success sound marks the affordable branches, and TAP_FALSE marks the
                // shortage branches.
                SoundManager.Instance.PlaySE(SoundName.TAP_SUCCESS);
                PopupController.Instance.TwoButtonPopup.InitPopup(
                        MessageData.UseRubyBuyItem(),
                        new TapToMessagePopupButton(ConfirmUnlockShield),
                        new TapToMessagePopupButton(ConfirmNotUnlockShield),
                        false,
                        ShieldData.RubyUp,
                        0,
                        1.5f,
                        true,
                        false,
                        false
                    );
            }
            else
            {
                SoundManager.Instance.PlaySE(SoundName.TAP_FALSE);
                PopupController.Instance.TwoButtonPopup.InitPopup(
                    MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(ShieldData.RubyUp)),
                    new TapToMessagePopupButton(FinishConfirmUseDiamonBuyShield),
                    new TapToMessagePopupButton(NotUseDiamon),
                    true,
                    UserData.Ruby,
                    GameDataParamater.GetNotEnoughDiamon(ShieldData.RubyUp),
                    1.5f,
                    false,
                    !CheckCanBuySuccess(),
                    false
                    );
            }
        }
        else if(ShieldData.DiamonUnlock > UserData.Diamon)
        {
            SoundManager.Instance.PlaySE(SoundName.TAP_FALSE);
            PopupController.Instance.TwoButtonPopup.InitPopup(
                    MessageData.DiamonNotEnought(ShieldData.DiamonUnlock - UserData.Diamon),
                    new TapToMessagePopupButton(FinishConfirmUseDiamonBuyShield),
                    new TapToMessagePopupButton(NotUseDiamon),
                    true,
                    0,
                    ShieldData.DiamonUnlock,
                    1.5f,
                    false,
                    !CheckCanBuySuccess(),
                    false
                    );
        }
        else
        {
            SoundManager.Instance.PlaySE(SoundName.TAP_SUCCESS);
            PopupController.Instance.TwoButtonPopup.InitPopup(
                        MessageData.UseDiamonBuyItem(),
                        new TapToMessagePopupButton(ConfirmUnlockShield),
                        new TapToMessagePopupButton(ConfirmNotUnlockShield),
                        false,
                        0,
                        ShieldData.DiamonUnlock,
                        1.5f,
                        true,
                        false,
                        false
                    );
        }
    }
    /// <summary>
    /// Rebuilds the shortage popup with fresh balances after a diamond purchase. A diamond price
    /// that is now covered is paid and unlocked without asking again, while a ruby price always
    /// re-shows the offer.
    /// </summary>
    public void ResetBuyDiamonPopupOfView()
    {
        // Refreshes the ruby and diamond displays first, so the popup and the header show the same
        // new balance.
        ResetViewRubyAndDiamon();
        if (ShieldData.DiamonUnlock <= 0)
        {
            PopupController.Instance.TwoButtonPopup.InitPopup(
                    MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(ShieldData.RubyUp)),
                    new TapToMessagePopupButton(FinishConfirmUseDiamonBuyShield),
                    new TapToMessagePopupButton(NotUseDiamon),
                    true,
                    UserData.Ruby,
                    GameDataParamater.GetNotEnoughDiamon(ShieldData.RubyUp),
                    1.5f,
                    false,
                    !CheckCanBuySuccess(),
                    false
                    );
        }
        else if (ShieldData.DiamonUnlock > UserData.Diamon)
        {
            PopupController.Instance.TwoButtonPopup.InitPopup(
                    MessageData.DiamonNotEnought(ShieldData.DiamonUnlock - UserData.Diamon),
                    new TapToMessagePopupButton(FinishConfirmUseDiamonBuyShield),
                    new TapToMessagePopupButton(NotUseDiamon),
                    true,
                    0,
                    ShieldData.DiamonUnlock,
                    1.5f,
                    false,
                    !CheckCanBuySuccess(),
                    false
                    );
        }
        else
        {
            UserData.Diamon -= ShieldData.DiamonUnlock;
            this.UnlockShieldSuccess();
        }
    }

    /// <summary>
    /// Uses the same test that FinishConfirmUseDiamonBuyShield uses to choose between paying and
    /// opening the diamond shop; the popup calls receive its negation.
    /// </summary>
    public bool CheckCanBuySuccess()
    {
        var isSuccess = true;
        if (ShieldData.DiamonUnlock > 0)
        {
            if (UserData.Diamon < ShieldData.DiamonUnlock)
            {
                isSuccess = false;
            }
            else
            {
                isSuccess = true;
            }
        }
        else
        {
            // For ruby prices the decision is left to GameDataParamater.CheckIsBuy with the ruby
            // amount.
            if (!GameDataParamater.CheckIsBuy(ShieldData.RubyUp))
            {
                isSuccess = false;
            }
            else
            {
                isSuccess = true;
            }
        }
        return isSuccess;
    }

    /// <summary>
    /// Yes callback of the diamond offer. If the balance still falls short, it opens the diamond
    /// shop with BuyDiamonCallback, which later returns through ResetBuyDiamonPopupOfView;
    /// otherwise it pays and unlocks.
    /// </summary>
    public void FinishConfirmUseDiamonBuyShield()
    {
        if (ShieldData.DiamonUnlock > 0)
        {
            if (UserData.Diamon < ShieldData.DiamonUnlock)
            {
                PopupController.Instance.DiamonPopup.InitDiamonPopup(new BuyDiamonCallback(BuyDiamonCallback), true);
            }
            else
            {
                UserData.Diamon -= ShieldData.DiamonUnlock;
                this.UnlockShieldSuccess();
            }
        }
        else
        {
            if (!GameDataParamater.CheckIsBuy(ShieldData.RubyUp))
            {
                PopupController.Instance.DiamonPopup.InitDiamonPopup(new BuyDiamonCallback(BuyDiamonCallback), true);
            }
            else
            {
                // The ruby price is paid through UseRubyAndDimaon, which receives only the ruby
                // amount.
                GameDataParamater.UseRubyAndDimaon(ShieldData.RubyUp);
                UnlockShieldSuccess();
            }
        }
    }
    /// <summary>
    /// Order matters here: the level is saved before SetUsingShield equips the shield, and
    /// equipping goes through the window so the previously equipped row loses its marker.
    /// </summary>
    public void UnlockShieldSuccess()
    {
        SoundManager.Instance.PlaySE(SoundName.BUY);
        ShieldImg.sprite = ResourcesManager.Instance.Shields[(int)ShieldData.Type];
        PopupController.Instance.CloseTwoButtonPopup();
        // This row only uses levels 0 and 1, and unlocking always writes 1.
        shieldLevel = 1;
        UserData.SetShieldLevel(Type, shieldLevel);
        SetUsingShield();
        // Scenes other than GamePlay and Title refresh only the game window's ruby view below.
        if(Scene == CurrentScene.GamePlay)
        {
            HeaderController.Instance.ViewShield();
            HeaderController.Instance.ViewRuby();
        }else if(Scene == CurrentScene.Title)
        {
            Title.Instance.InitViewRuby();
            Title.Instance.InitSwordAndShield();
        }
        GameWindowController.Instance.ViewRuby();
    }
    public void NotUseDiamon()
    {
        PopupController.Instance.CloseTwoButtonPopup();
        GameWindowController.Instance.ViewRuby();
    }

    public void BuyDiamonCallback(BuyItemStatus isSuccess, DiamonType type)
    {
        // The diamond shop closes whatever the outcome, and a failed purchase does nothing
        // further.
        PopupController.Instance.CloseDiamonPopup();
        if (isSuccess == BuyItemStatus.Success)
        {
            // Adds the diamonds for the bought package, then runs the purchase decision again with
            // the new balance.
            UserData.Diamon += GameDataParamater.GetDiamonFromDiamonType(type);
            ResetBuyDiamonPopupOfView();
        }
    }
	/// <summary>
	/// Waits half a second, then runs the diamond-offer callback.
	/// </summary>
	public IEnumerator WaitASecond()
	{
		yield return new WaitForSeconds(0.5f);
        this.FinishConfirmUseDiamonBuyShield();
	}
    /// <summary>
    /// Toggle for the equip button: tapping the equipped shield unequips it, and tapping any other
    /// owned shield equips it.
    /// </summary>
    public void UsingShield()
    {
        SoundManager.Instance.PlaySE(SoundName.TAP_SUCCESS);
        ShieldType usingShield = UserData.GetUsingShield();
        if (usingShield == Type)
        {
            UserData.SetUsingShield(ShieldType.None);
            SetViewForUseShield(0);
            // Passing null clears the window's equipped row; ChangeUsingShield first resets this
            // row's button view.
            unlockWindow.ChangeUsingShield(null);
            if (Scene == CurrentScene.GamePlay)
            {
                DungeonGameManager.Instance.Player.PlayerAnimation.SetUsingShield(ShieldType.None);
            }
        }
        else
        {
            SetUsingShield();
        }
        if (Scene == CurrentScene.GamePlay)
        {
            HeaderController.Instance.ViewShield();
        }
        else if (Scene == CurrentScene.Title)
        {
            Title.Instance.InitSwordAndShield();
        }
    }

    /// <summary>
    /// Saves the choice, shows this row as equipped, and then lets the window reset the previous
    /// row; in GamePlay the player's shield animation switches too.
    /// </summary>
    public void SetUsingShield()
    {
        UserData.SetUsingShield(Type);
        SetViewForUseShield(1);
        unlockWindow.ChangeUsingShield(this);

        if (Scene == CurrentScene.GamePlay)
        {
            DungeonGameManager.Instance.Player.PlayerAnimation.SetUsingShield(Type);
        }
    }

    public void ShowAllObject(bool isVisible)
    {
        // The info panel and defense text stay visible in every state; only the price, the buttons
        // and the equipped marker follow isVisible.
        ShieldInfo.gameObject.SetActive(true);
        AddDefendText.gameObject.SetActive(true);
        RubyUnlockText.gameObject.SetActive(isVisible);
        UnlockBtn.gameObject.SetActive(isVisible);
        EquipmentBtn.gameObject.SetActive(isVisible);
        UsingShieldImg.gameObject.SetActive(isVisible);
    }

    public bool CheckIsUsingShield()
    {
        ShieldType usingShield = UserData.GetUsingShield();
        if (usingShield == Type)
        {
            return true;
        }
        return false;
    }

    public void NotUseShield()
    {
        SetViewForUseShield(0);
    }

    /// <summary>
    /// The cost sprite key is a prefix plus the amount: DiamonUnlock 30 gives "d_30", and with no
    /// diamond price RubyUp 500 gives "r_500".
    /// </summary>
    public void InitCostForUnlock()
    {
        if(ShieldData.DiamonUnlock > 0)
        {
            RubyUnlockText.sprite = ResourcesManager.Instance.GetCostSprite("d_" + ShieldData.DiamonUnlock.ToString());
        }
        else
        {
            RubyUnlockText.sprite = ResourcesManager.Instance.GetCostSprite("r_" + ShieldData.RubyUp.ToString());
        }
        RubyUnlockText.SetNativeSize();
    }

    /// <summary>
    /// Refreshes the header that matches Scene, then always refreshes the game window's ruby view.
    /// </summary>
    public void ResetViewRubyAndDiamon()
    {
        if (Scene == CurrentScene.GamePlay)
        {
            HeaderController.Instance.ViewRuby();
        }
        else if (Scene == CurrentScene.Title)
        {
            Title.Instance.InitViewRuby();
        }
        GameWindowController.Instance.ViewRuby();
    }
}

/// <summary>
/// Window listing every shield; its rows are pooled in ShieldArr and reused each time it opens.
/// </summary>
public class ShieldUnlockWindow : GameWindowBase
{
    public Transform                        ShieldParent;

    /// <summary>
    /// Pool of rows, matched by index to ListShield; it only grows.
    /// </summary>
    public List<ShieldUnlockObject>         ShieldArr = new List<ShieldUnlockObject>();

    /// <summary>
    /// Row of the currently equipped shield, or null after unequipping.
    /// </summary>
    public ShieldUnlockObject               UsingShield;

    /// <summary>
    /// This order is both the display order and the row index.
    /// </summary>
    public List<ShieldType>                 ListShield    = new List<ShieldType>()
                                                    {
                                                        ShieldType.Shield01,
                                                        ShieldType.Shield02,
                                                        ShieldType.Shield03,
                                                        ShieldType.Shield04,
                                                        ShieldType.Shield05,
                                                        ShieldType.Shield06,
                                                        ShieldType.Shield07,
                                                        ShieldType.Shield08
                                                    };

    public override void InitWindow(CurrentScene scene = CurrentScene.GamePlay)
    {
        Type            = GameWindowType.ShieldUnlock;

        base.InitWindow(scene);
        // Reuses existing rows and spawns only the missing ones, so reopening the window creates
        // no duplicates.
        for (int i = 0; i < ListShield.Count; i++)
        {
            ShieldUnlockObject currentShield;

            if (i < ShieldArr.Count)
            {
                currentShield  = ShieldArr[i];
            }
            else
            {
                currentShield = CreateShieldObject();
                ShieldArr.Add(currentShield);
            }
            currentShield.InitShieldUnlock(this, ListShield[i], Scene);
            // Records the equipped row so that later equip changes can reset it.
            if (currentShield.CheckIsUsingShield())
            {
                UsingShield = currentShield;
            }
        }
    }

    public ShieldUnlockObject CreateShieldObject()
    {
        var shieldObj                  = ResourcesManager.Instance.ShieldUnlockPrefab.Spawn(ShieldParent);
        // Scale is reset to one after the row is spawned under ShieldParent.
        shieldObj.transform.localScale = Vector3.one;
        return shieldObj.GetComponent<ShieldUnlockObject>();
    }

    /// <summary>
    /// Keeps a single equipped row: the previous row switches to the unequipped button view before
    /// the new one is stored.
    /// </summary>
    public void ChangeUsingShield(ShieldUnlockObject shield)
    {
        if(UsingShield != null)
        {
            UsingShield.NotUseShield();
        }
        UsingShield = shield;
    }
}
