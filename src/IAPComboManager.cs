/*
 * Sets up the IAP plugin when the object wakes and asks the stores for the five diamond packs,
 * which use the same IDs on iOS and Android. A purchase shows a loading popup and keeps the
 * caller's callback in BuyCallback. When the store answers, it hides the popup and reports success
 * or failure with the pack's DiamonType. ResetBuyCallback lets a caller stop that report.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPComboManager : Singleton<IAPComboManager>
{
	public const string ANDROID_IAB_KEY = "YOUR_ANDROID_IAB_PUBLIC_KEY";

	public CallbackWhenBuyFinish BuyCallback;

	/// <summary>
	/// The IDs are listed in the same order as the Dianmon01–Dianmon05 mapping in
	/// ConvertStringToEnumItemType.
	/// </summary>
	public static string[] IosProdcutIDs = new string[]
    {
        "dungeon_dia_10",
        "dungeon_dia_30",
        "dungeon_dia_55",
        "dungeon_dia_120",
        "dungeon_dia_300"
    };

    public static string[] AndroidProdcutIDs = new string[]
    {
        "dungeon_dia_10",
        "dungeon_dia_30",
        "dungeon_dia_55",
        "dungeon_dia_120",
        "dungeon_dia_300"
    };

	void Awake ()
	{
		base.Awake ();
		InitIAPCombo ();
		// The plugin has to be initialised before product data is requested, so these two calls
		// run in this order.
		RequestProductData ();
	}

	public void InitIAPCombo ()
	{
		// Did init IAP for android
		IAP.init (ANDROID_IAB_KEY);
	}

	public void RequestProductData ()
	{
		// Requesting data from Apple/Amazon/Google so we can display it
		IAP.requestProductData (IosProdcutIDs, AndroidProdcutIDs,
			(List<IAPProduct> productList) => {
				Debug.Log ("Product list received");
				Prime31.Utils.logObject (productList);
			}
		);
	}

	public void RestoreTransactions ()
	{
		IAP.restoreCompletedTransactions((string productId) => {
			Debug.Log("restored purchased product: " + productId);
		});
	}

	public void PurchaseConsumable (string product_id, CallbackWhenBuyFinish callback)
	{
		Singleton<PopupController>.Instance.ShowLoading ();
		// The callback is read from the field when the store answers rather than captured. Because
		// of this, ResetBuyCallback or a later purchase can replace or cancel it before the result
		// arrives.
		BuyCallback = callback;
		IAP.purchaseConsumableProduct (product_id, (bool didSucceed, string error) => {
			Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
			// The popup is hidden on both success and failure, before the callback runs.
			Singleton<PopupController>.Instance.HideLoading ();
			if (!didSucceed) {
				Debug.Log("purchase error: " + error);
				if (BuyCallback != null)
					BuyCallback(BuyItemStatus.Failed, ConvertStringToEnumItemType(product_id));
			} else {
				if (BuyCallback != null)
					BuyCallback(BuyItemStatus.Success, ConvertStringToEnumItemType(product_id));
			}
		});
	}

	public void PurchaseNonConsumable (string product_id, CallbackWhenBuyFinish callback)
	{
		Singleton<PopupController>.Instance.ShowLoading ();
		BuyCallback = callback;
		IAP.purchaseNonconsumableProduct (product_id, (bool didSucceed, string error) => {
			Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
			Singleton<PopupController>.Instance.HideLoading ();
			if (!didSucceed) {
				Debug.Log("purchase error: " + error);
				if (BuyCallback != null)
					BuyCallback(BuyItemStatus.Failed, ConvertStringToEnumItemType(product_id));
			} else {
				if (BuyCallback != null)
					BuyCallback(BuyItemStatus.Success, ConvertStringToEnumItemType(product_id));
			}
		});
	}

	public void ResetBuyCallback ()
	{
		BuyCallback = null;
	}

	public DiamonType ConvertStringToEnumItemType (string product_id)
	{
		// An unknown ID falls back to Dianmon01, the same value as "dungeon_dia_10". For example,
		// "dungeon_dia_55" maps to Dianmon03.
		DiamonType result = DiamonType.Dianmon01;
		switch (product_id) {
		case "dungeon_dia_10":
			result = DiamonType.Dianmon01;
			break;
		case "dungeon_dia_30":
			result = DiamonType.Dianmon02;
			break;
		case "dungeon_dia_55":
			result = DiamonType.Dianmon03;
			break;
		case "dungeon_dia_120":
			result = DiamonType.Dianmon04;
			break;
		case "dungeon_dia_300":
			result = DiamonType.Dianmon05;
			break;
		default:
			break;
		}
		return result;
	}
}
