/*
 * Shows a diamond purchase popup, buys a store product picked by index, and reports each outcome
 * to a callback supplied by the caller. InitDiamonPopup must run first because it stores that
 * callback, and both purchase results and the close button report through it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyDiamonPopup : MonoBehaviour
{
	public BuyDiamonCallback Callback;

	public Image BlackImg;

	public static int[] DiamonNumber = new int[5] { 10, 30, 55, 120, 300 };

	/// <summary>
	/// With isUpPosition true the popup sits at y=250 over an almost clear shade (alpha 0.01); with
	/// false it is centered and the background is dimmed at alpha 0.2.
	/// </summary>
	public void InitDiamonPopup(BuyDiamonCallback callback, bool isUpPosition = true)
	{
		base.gameObject.SetActive(true);
		this.Callback = callback;
		Color shadeColor = Color.black;
		if (isUpPosition)
		{
			base.transform.localPosition = new Vector3(0f, 250f, 0f);
			shadeColor.a = 0.01f;
			this.BlackImg.color = shadeColor;
		}
		else
		{
			base.transform.localPosition = Vector3.zero;
			shadeColor.a = 0.2f;
			this.BlackImg.color = shadeColor;
		}
	}

	public void BuyProduct(int id)
	{
		string productID = IAPComboManager.IosProdcutIDs[id];
		productID = IAPComboManager.AndroidProdcutIDs[id];
		Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
		Singleton<IAPComboManager>.Instance.PurchaseConsumable(productID, BuyProductSuccess);
	}

	public void BuyProductSuccess(global::BuyItemStatus status, DiamonType diamonType)
	{
		// With no callback stored, the purchase sound is skipped as well, not only the report.
		if (this.Callback != null)
		{
			if (status == global::BuyItemStatus.Success)
			{
				Singleton<SoundManager>.Instance.PlaySE(SoundName.BUY);
			}
			this.Callback(status, diamonType);
		}
	}

	public void CloseBuyDiamonPopup()
	{
		Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
		if (this.Callback != null)
		{
			// A cancel always reports Dianmon01 as the type, so callers should check the status
			// before using the type.
			this.Callback(global::BuyItemStatus.Cancle, DiamonType.Dianmon01);
		}
		base.gameObject.SetActive(false);
	}
}
