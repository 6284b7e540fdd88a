/*
 * Shows a message with confirm and cancel buttons, storing both callbacks on InitPopup. Each
 * button handler runs its callback when one is set, then hides the window, and ResetCallback
 * clears both callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickupObjectInfoWindow : MonoBehaviour
{
	public TapToPickupPopupButton	CallbackWhenTap;
	public TapToPickupPopupButton	CancelCallback;
	
	public Text Message;
	
	public void InitPopup (string message, TapToPickupPopupButton callback, TapToPickupPopupButton cancel )
	{
		this.gameObject.SetActive(true);
		this.Message.text 				= message;
		this.CallbackWhenTap			= callback;
		this.CancelCallback				= cancel;
	}
	
	public void UsingPickupObject ()
	{
		if( this.CallbackWhenTap != null)
		{
			// The callback runs before the window hides, so it sees the window still active.
			this.CallbackWhenTap.Invoke();
		}
		this.gameObject.SetActive(false);
	}
	
	public void CancelUsing ()
	{	
		if( this.CancelCallback != null)
		{
			this.CancelCallback.Invoke();
		}	
		this.gameObject.SetActive(false);
	}

	public void ResetCallback ()
	{
		Debug.LogError("ResetCallback");
		CancelCallback = null;
		CallbackWhenTap = null;
	}
}
