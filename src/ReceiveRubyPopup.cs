/*
 * Shows a confirmation popup with a price line. InitPopup sets the message and yes callback, then
 * InitConfirmBuy picks the currency icon and amount. TapToYesBtn plays the tap sound and runs the
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReceiveRubyPopup : MonoBehaviour
{
	public TapToMessagePopupButton YesBtnCallback;
	public Text Message;
	
	
	[Header("Confirm UI")]
	public GameObject 		ConfirmBuyObj;
	public Image 			ConfirmIconImg;
	public Text 			ConfirmNumberText;
	public Sprite			DiamonSprite;
	public Sprite			RubySprite;
	
	
	public void InitPopup (string message,  TapToMessagePopupButton yesCallback, int ruby = 10, int diamon = 0 )
	{
		this.gameObject.SetActive(true);
		this.Message.text = message;
		this.YesBtnCallback = yesCallback;
		InitConfirmBuy( ruby, diamon );
	}
	
	
	
	public void TapToYesBtn ()
	{
		Singleton<SoundManager>.Instance.PlaySE( SoundName.TAP_SUCCESS );
		if( this.YesBtnCallback != null)
		{
			this.YesBtnCallback.Invoke();	
		}
	}
	
	public void InitConfirmBuy ( int ruby, int diamon )
	{
		ConfirmBuyObj.SetActive(true);
		// Diamonds are shown only when ruby is 0 and diamon is nonzero; the default arguments (10,
		// 0) show 10 rubies.
		if( ruby == 0 && diamon != 0 )
		{
			ConfirmIconImg.sprite 		= DiamonSprite;
			ConfirmNumberText.text 		= diamon.ToString();
		}
		else
		{
			ConfirmIconImg.sprite 		= RubySprite;
			ConfirmNumberText.text		= ruby.ToString();	
		}
		ConfirmIconImg.SetNativeSize();
		Vector3 pos 			= ConfirmIconImg.transform.localPosition;
		// Places the icon left of the number by 20 units per character plus 10, e.g. "10" gives x
		// = -2*20 - 10 = -50.
		pos.x					= -ConfirmNumberText.text.Length*20.0f - 10.0f;
		ConfirmIconImg.transform.localPosition = pos;
	}
}
