/*
 * One slot of the pickup collection. Its state comes from comparing PickupCollectID with
 * UserData.UnlockPickupCollection: below the count the slot is unlocked and may hold a pickup, at
 * the count it is the next one to buy and shows its price, and above the count it stays blank.
 * TapToCollection opens the shared PickupInfo popup with callbacks that either use the pickup or
 * unlock the slot, and isShowDetail records that this slot owns the open popup. Unlocking spends
 * rubies or diamonds, or opens purchase popups whose callbacks come back into the same checks.
 * BGSprite index 0 marks unlocked slots, index 1 slots not yet unlocked, and index 2 a slot whose
 * popup is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickupCollectionObject : MonoBehaviour
{
    /// <summary>
    /// Slot index; the controller assigns 0 to MAX_COLLECTION - 1.
    /// </summary>
    public int PickupCollectID;
    public PickupObjectData Data;
    public int UnlockRubyCost;
    /// <summary>
    /// A value above zero means the slot is paid in diamonds, and the ruby cost is then ignored on
    /// every payment path.
    /// </summary>
    public int UnlockDiamon;
    public Image BG;
    public Image PickupObjectImg;
    public GameObject UnlockObj;
    public Image RubyText;
    public Image Rate;

    /// <summary>
    /// True while the PickupInfo popup was opened by this slot; the use, unlock and cancel
    /// callbacks clear it.
    /// </summary>
    private bool isShowDetail;
    public void InitPickupCollectionObject(int id, int rubyUnlock, PickupObjectData data, int diamon = 0)
    {
        // Resets the popup ownership flag and the rate icon first, so a reused slot carries
        // nothing over from its previous content.
        isShowDetail = false;
        Rate.gameObject.SetActive(false);
        UnlockRubyCost = rubyUnlock;
        UnlockDiamon = diamon;
        PickupCollectID = id;
        if (UserData.UnlockPickupCollection > PickupCollectID)
        {
            BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[0];
            UnlockObj.gameObject.SetActive(false);
            // An unlocked slot with no stored pickup keeps its image hidden and its old Data is
            // left untouched.
            if (data != null)
            {
                Data = data;
                InitViewForFood();
            }
            else
            {
                PickupObjectImg.gameObject.SetActive(false);
            }
        }
        else
        {
            PickupObjectImg.gameObject.SetActive(false);
            BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[1];
            InitViewForUnlock();
        }
    }
    public void InitViewForFood()
    {
        if (Data != null)
        {
            PickupObjectImg.gameObject.SetActive(true);
            PickupObjectImg.sprite = Data.GetPickupObjectSprite();
            PickupObjectImg.SetNativeSize();
            //Food Rate
            Sprite foodRate = Data.GetRateSprite();
            if (foodRate != null)
            {
                Rate.gameObject.SetActive(true);
                Rate.sprite = foodRate;
            }
            else
            {
                Rate.gameObject.SetActive(false);
            }
        }
    }
    //Init for Unlock Pickup
    public void InitViewForUnlock()
    {
        // Only the next slot to unlock shows a price. The sprite key joins a prefix with the
        // amount, for example "r_30" for slot 12 or "d_10" for slot 20, and diamonds take
        // precedence.
        if (PickupCollectID == UserData.UnlockPickupCollection)
        {
            UnlockObj.gameObject.SetActive(true);
            if (UnlockDiamon > 0)
            {
                RubyText.sprite = Singleton<ResourcesManager>.Instance.GetCostSprite("d_" + UnlockDiamon.ToString());
            }
            else
            {
                RubyText.sprite = Singleton<ResourcesManager>.Instance.GetCostSprite("r_" + UnlockRubyCost.ToString());
            }           
            RubyText.SetNativeSize();
        }
        else
        {
            UnlockObj.gameObject.SetActive(false);
        }
    }
    public void TapToCollection()
    {
        // A second tap while this slot's popup is open goes to PickupInfo.UsingPickupObject
        // instead of opening the popup again.
        if (isShowDetail)
        {
            Singleton<PopupController>.Instance.PickupInfo.UsingPickupObject();
            return;
        }
        else if (Singleton<PopupController>.Instance.PickupInfo.gameObject.activeSelf)
        {
            Singleton<PopupController>.Instance.PickupInfo.CancelUsing();
            return;
        }
        if (UserData.UnlockPickupCollection > PickupCollectID)
        {
            ShowItemContent();
        }
        else
        {
            // Slots above the unlock count ignore taps.
            if (PickupCollectID == UserData.UnlockPickupCollection)
            {
                ShowUnlockContent();
            }
        }
    }
    /// <summary>
    /// Confirm action of the two-button popup. It checks the funds again: if they are short it
    /// opens the diamond purchase popup, and otherwise it pays and unlocks. For ruby slots both the
    /// check and the payment go through GameDataParamater with the ruby cost.
    /// </summary>
    public void FinishConfirmUseDiamonUnlockPickup()
    {
        if (UnlockDiamon > 0)
        {
            if (UserData.Diamon < UnlockDiamon)
            {
                Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(BuyDiamonCallback, true);
            }
            else
            {
                UserData.Diamon -= UnlockDiamon;
                UnlockPickupColletion();
            }
        }
        else
        {
            if (!GameDataParamater.CheckIsBuy(UnlockRubyCost))
            {
                Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(BuyDiamonCallback, true);
            }
            else
            {
                GameDataParamater.UseRubyAndDimaon(UnlockRubyCost);
                UnlockPickupColletion();
            }
        }
    }
    /// <summary>
    /// Runs the same test as FinishConfirmUseDiamonUnlockPickup without spending anything; the
    /// popups get its negation as a flag.
    /// </summary>
    public bool CheckCanUnlock()
    {
        bool isCanBuy = false;
        if (UnlockDiamon > 0)
        {
            if (UserData.Diamon < UnlockDiamon)
            {
                isCanBuy = false;
            }
            else
            {
                isCanBuy = true;
            }
        }
        else
        {
            if (!GameDataParamater.CheckIsBuy(UnlockRubyCost))
            {
                isCanBuy = false;
            }
            else
            {
                isCanBuy = true;
            }
        }
        return isCanBuy;
    }
    /// <summary>
    /// Advancing the count to PickupCollectID + 1 turns this slot unlocked and makes the next one
    /// purchasable. Slot 12, for example, sets the count to 13. FinishViewUnlock has to run after
    /// that so it reads the new count.
    /// </summary>
    public void UnlockPickupColletion()
    {
        Singleton<PopupController>.Instance.PickupInfo.ResetCallback();
        Singleton<SoundManager>.Instance.PlaySE(SoundName.BUY);
        Singleton<PopupController>.Instance.CloseTwoButtonPopup();
        UserData.UnlockPickupCollection = PickupCollectID + 1;
        UnlockFinish();
        Singleton<PickupCollectionController>.Instance.FinishViewUnlock();
        Singleton<HeaderController>.Instance.ViewRuby();
    }
    public void NotUseDiamon()
    {
        Singleton<PopupController>.Instance.CloseTwoButtonPopup();
    }
    /// <summary>
    /// On success, credits the diamonds for the bought type and resumes the unlock flow; any other
    /// status only closes the popup.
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
    /// Acts only if this slot is still the next one. Ruby slots reopen the confirm popup. Diamond
    /// slots either show the remaining shortfall again or, if the purchase now covers the cost, pay
    /// and unlock at once.
    /// </summary>
    public void ResetBuyDiamonPopupOfView()
    {
        if (PickupCollectID == UserData.UnlockPickupCollection)
        {
            BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[1];
            if (UnlockDiamon <= 0)
            {
                Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(UnlockRubyCost)), new TapToMessagePopupButton(FinishConfirmUseDiamonUnlockPickup), new TapToMessagePopupButton(NotUseDiamon), true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(UnlockRubyCost), 1.5f, false, !CheckCanUnlock(), true);
            }
            else
            {
                if (UnlockDiamon > UserData.Diamon)
                {
                    Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.DiamonNotEnought(UnlockDiamon - UserData.Diamon), new TapToMessagePopupButton(FinishConfirmUseDiamonUnlockPickup), new TapToMessagePopupButton(NotUseDiamon), true, 0, UnlockDiamon, 1.5f, false, !CheckCanUnlock(), true);
                }
                else
                {
                    UserData.Diamon -= UnlockDiamon;
                    UnlockPickupColletion();
                }
            }
        }
    }
    /// <summary>
    /// Coroutine that waits 0.5 seconds of scaled time and then runs the confirm path.
    /// </summary>
    public IEnumerator WaitASecond()
    {
        yield return new WaitForSeconds(0.5f);
        FinishConfirmUseDiamonUnlockPickup();
    }
    /// <summary>
    /// Food plays its sound and passes its HP, stomach and turn values to the player, and treasure
    /// boxes go to UsingTreasure. Any other type has no effect here.
    /// </summary>
    public void UsingPickupObject()
    {
        PlayerObject player = Singleton<DungeonGameManager>.Instance.Player;
        Debug.LogError(Data);
        if (Data.Type == PickupObjectType.Food)
        {
            Data.Food.AddSound();
            player.EatFood(Data.Food.AddHP, Data.Food.AddStomach, Data.Food.NumberTurn);
        }
        else if (Data.Type == PickupObjectType.TreasureBox)
        {

            player.UsingTreasure(Data.Treasure);
        }
    }
    public void UnlockFinish()
    {
        BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[0];
        UnlockObj.gameObject.SetActive(false);
    }
    public void ViewUnlock()
    {
        InitViewForUnlock();
    }
    public void ShowItemContent()
    {
        // Needs both a visible image and data, so an empty unlocked slot opens no popup.
        if (PickupObjectImg.gameObject.activeSelf && Data != null)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
            isShowDetail = true;
            BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[2];
            Singleton<PopupController>.Instance.PickupInfo.InitPopup(Data.GetPickupObjectMessage(), new TapToPickupPopupButton(UsingItemContent), new TapToPickupPopupButton(CancelUsing));
        }
    }
    /// <summary>
    /// Use callback: applies the pickup, removes it from the player's data and clears the slot,
    /// then advances tutorial step TwentyThree if that step is active. The PickupInfo callbacks are
    /// reset in every case, even when nothing was used.
    /// </summary>
    public void UsingItemContent()
    {
        isShowDetail = false;
        BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[1];
        if (PickupObjectImg.gameObject.activeSelf && Data != null)
        {
            UsingPickupObject();
            Singleton<DungeonGameManager>.Instance.Player.Data.RemovePickupObject(Data);
            Data = null;
            PickupObjectImg.gameObject.SetActive(false);
            Rate.gameObject.SetActive(false);
            BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[0];
            if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.TwentyThree)
            {
                Singleton<PopupController>.Instance.Tutorial.FinishStepTwentyThree();
            }
        }
        Singleton<PopupController>.Instance.PickupInfo.ResetCallback();

    }
    public void ShowUnlockContent()
    {
        // Unlocking cannot start while any tutorial step is active.
        if (Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        isShowDetail = true;
        BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[2];
        Singleton<PopupController>.Instance.PickupInfo.InitPopup(PickupObjectData.GetUnlockCollectionMessage(), new TapToPickupPopupButton(UnlockCollection), new TapToPickupPopupButton(CancelUsing));
    }
    /// <summary>
    /// Unlock callback. A ruby slot with enough rubies pays from UserData.Ruby and unlocks;
    /// otherwise it plays TAP_FALSE and offers to cover the shortfall with diamonds through the
    /// two-button popup. A diamond slot does the same with the missing amount: needing 30 while
    /// holding 12 shows DiamonNotEnought(18).
    /// </summary>
    public void UnlockCollection()
    {
        isShowDetail = false;
        if (PickupCollectID == UserData.UnlockPickupCollection)
        {
            BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[1];
            if (UnlockDiamon <= 0)
            {
                if (UserData.Ruby < UnlockRubyCost)
                {
                    Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
                    Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(UnlockRubyCost)), new TapToMessagePopupButton(FinishConfirmUseDiamonUnlockPickup), new TapToMessagePopupButton(NotUseDiamon), true, UserData.Ruby, GameDataParamater.GetNotEnoughDiamon(UnlockRubyCost), 1.5f, false, !CheckCanUnlock(), true);
                }
                else
                {
                    UserData.Ruby -= UnlockRubyCost;
                    UnlockPickupColletion();
                }
            }
            else
            {
                if (UnlockDiamon > UserData.Diamon)
                {
                    Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
                    Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.DiamonNotEnought(UnlockDiamon - UserData.Diamon), new TapToMessagePopupButton(FinishConfirmUseDiamonUnlockPickup), new TapToMessagePopupButton(NotUseDiamon), true, 0, UnlockDiamon, 1.5f, false, !CheckCanUnlock(), true);
                }
                else
                {
                    UserData.Diamon -= UnlockDiamon;
                    UnlockPickupColletion();
                }
            }
        }
    }
    /// <summary>
    /// Restores the background that matches the slot's state and hands the popup callbacks back to
    /// PickupInfo.
    /// </summary>
    public void CancelUsing()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        isShowDetail = false;
        if (PickupCollectID == UserData.UnlockPickupCollection)
        {
            BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[1];
        }
        else
        {
            BG.sprite = Singleton<PickupCollectionController>.Instance.BGSprite[0];
        }
        Singleton<PopupController>.Instance.PickupInfo.ResetCallback();
    }
}
