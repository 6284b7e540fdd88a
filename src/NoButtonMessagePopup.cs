/*
 * Shows a message popup that answers a tap instead of buttons. InitPopup sets the text, restarts
 * the opening animation and blocks taps for one second through EnableCanTap; TapToPopup then plays
 * a sound and runs the callback, while hiding is left to HidePopup.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NoButtonMessagePopup : MonoBehaviour 
{
	public Text Message;
	public TapToNoButtonMessagePopup Callback;

	public Animator ShowAnimator;
	public GameObject Fairy;
	public bool IsCanTap;

	public void InitPopup(string message,TapToNoButtonMessagePopup callback, bool isFairy = true)
	{
		IsCanTap = false;
		this.gameObject.SetActive (true);
		this.Message.text = message;
		this.Callback = callback;
		ShowAnimator.Play ("TutorialWindow",0,0);
		if (isFairy) {
			Fairy.SetActive (true);
		} else {
			Fairy.SetActive (false);
		}
		// WaitForSeconds counts scaled time, so a slowed or paused time scale also delays tapping.
		StartCoroutine (EnableCanTap (1));
	}

	public IEnumerator EnableCanTap(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		IsCanTap = true;
	}

	public void TapToPopup()
	{
		if (!IsCanTap) {
			return;
		}
		Singleton<SoundManager>.Instance.PlaySE (SoundName.TAP_SUCCESS);
		if (Callback != null) {
			Callback ();
		}
	}

	public void HidePopup()
	{
		this.gameObject.SetActive (false);
	}
}
