/*
 * Runs a digit-combination prompt. OpenPresentWindow resets every PresentNumberObject wheel to 0
 * and stores the yes and no callbacks. TapToYesBtn compares wheel i with entry i of a fixed
 * four-digit sequence; any mismatch swaps the message text and keeps the window open, and only a
 * full match runs the yes callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentWindow : MonoBehaviour
{
	public PresentNumberObject[]	ListNumber;

	public Text	Message;
	public TapToMessagePopupButton	YestBtnCallback;
	public TapToMessagePopupButton	NoBtnCallback;
	
	public void OpenPresentWindow ( string message, TapToMessagePopupButton yesCallback, TapToMessagePopupButton noCallback)
	{
		this.gameObject.SetActive(true);
		this.Message.text	= message;
		for( int i = 0; i < this.ListNumber.Length; ++i)
		{
			this.ListNumber[i].InitText(0);
		}
		this.YestBtnCallback	=	yesCallback;
		this.NoBtnCallback	=	noCallback;
	}
	
	
	public void TapToYesBtn ()
	{
		int[]	correctNumber	= new int[4]{1,1,3,8};
		// Check number is correct	
		for( int i= 0; i< this.ListNumber.Length; ++i)
		{
			if( this.ListNumber[i].CurrentNumber != correctNumber[i])
			{
				this.Message.text = MessageData.PresentMessage[1];
				return;	
			}
		}
		
		if( this.YestBtnCallback != null)
		{
			this.YestBtnCallback.Invoke();
		}
	}
	
	public void TapToNoBtn ()
	{
		if( this.NoBtnCallback != null)
		{
			this.NoBtnCallback.Invoke();	
		}
	}
	
}
