/*
 * Builds the collection view of MAX_COLLECTION pickup slots and tracks the slot that can be
 * unlocked next. ShowViewPickupObject reuses or spawns the slot objects, works out each slot's
 * ruby and diamond prices and passes the player's stored pickup only to unlocked slots. After a
 * purchase, FinishViewUnlock moves CurrentShowUnlockObj to the slot at
 * UserData.UnlockPickupCollection and shows its price.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickupCollectionController : Singleton<PickupCollectionController>
{
    public const int MAX_COLLECTION = 25;//max Food
    public const int RUBY_UNLOCK = 10;
    #region View
    public PickupCollectionObject CurrentShowUnlockObj;
    public Transform foodCollectParent;
    public List<PickupCollectionObject> ListPickupCollect = new List<PickupCollectionObject>();
    public List<Sprite> BGSprite = new List<Sprite>();
    #endregion
    #region Core
    void Awake()
    {
        base.Awake();
    }
    public void ShowViewPickupObject()
    {
        for (int i = 0; i < MAX_COLLECTION; i++)
        {
            GameObject item = null;
            // Slots spawned on an earlier call are reused by index, so the list grows to
            // MAX_COLLECTION only once.
            if (ListPickupCollect.Count > i)
            {
                item = ListPickupCollect[i].gameObject;
            }
            else
            {
                item = Singleton<ResourcesManager>.Instance.PickupCollectionPrefab.Spawn(foodCollectParent);
                ListPickupCollect.Add(item.GetComponent<PickupCollectionObject>());
            }
            item.transform.localScale = Vector3.one;
            PickupObjectData pickupData = Singleton<DungeonGameManager>.Instance.Player.Data.GetPickupObjectByIndex(i);
            // Slots at or past the unlock count show no pickup. The slot exactly at the count is
            // the one offered for unlocking.
            if (UserData.UnlockPickupCollection <= i)
            {
                pickupData = null;
                if (UserData.UnlockPickupCollection == i)
                {
                    CurrentShowUnlockObj = item.GetComponent<PickupCollectionObject>(); 
                }
            }
            int diamon = 0;
            // Only slots 20–24 carry a diamond price: slot 20 costs (20 - 19) * 10 = 10 and slot
            // 24 costs 50.
            if(i > 19)
            {
                diamon = (i - 19) * RUBY_UNLOCK;
            }
            // Ruby price, for example slot 12: (12 - 9) * 10 = 30. Slots 15–19 use a steeper scale
            // instead: slot 15 costs 80 and slot 19 costs 4 * 40 + 80 = 240.
            int rubyUnlock = (i - 9) * RUBY_UNLOCK;
            if (i >= 15 && i <20)
            {
                rubyUnlock = (i - 15)*40 + 80;
            }
            item.GetComponent<PickupCollectionObject>().InitPickupCollectionObject(i, rubyUnlock, pickupData, diamon);
            item.name = i.ToString("00") + "_FoodCollection";
        }
    }
    public void FinishViewUnlock()
    {
        // Once every slot is unlocked the count passes the list size and no slot is offered.
        if (ListPickupCollect.Count > UserData.UnlockPickupCollection)
        {
            CurrentShowUnlockObj = ListPickupCollect[UserData.UnlockPickupCollection];
            CurrentShowUnlockObj.ViewUnlock();
        }
        else
        {
            CurrentShowUnlockObj = null;
        }
    }
    public void CloseViewFood()
    {
        this.gameObject.SetActive(false);
    }
    #endregion
}
