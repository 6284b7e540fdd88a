/*
 * Keeps one ad manager alive across scene loads and passes requests for banner, custom-size,
 * interstitial and wall ads to AdfurikunUtility. For reward movies, PlayVideo stores the caller's
 * callback and starts playback. The status messages then arrive in MovieRewardCallback or
 * MovieReward_isNotPrepared, which call the stored callback when playback ends, fails or cannot
 * start. ResetAdsCallback clears that callback after a short delay.
 */
using UnityEngine;
using System.Collections;

public class AdfurikunAdsManager : Singleton<AdfurikunAdsManager>
{
	public AdfurikunUtility AdfurikunUtility;
	
	public AdfurikunMovieRewardUtility AdfurikunMovie;

	public FinishPlayVideoCallback finishPlayCallback;

	private string logText;
	private bool initialized = false;

	// Use this for initialization
	void Awake ()
	{
		base.Awake ();
		// Keeping the object between scenes lets movie status messages reach it after a scene
		// change.
		DontDestroyOnLoad (this);
	}

	// Use this for initialization
	void Start ()
	{
		logText = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";
	}

	// Update is called once per frame
	void Update ()
	{
		// The flag makes sure this object is registered only once, on its first frame, as the
		// target of reward-movie status messages.
		if (!initialized) {
			initialized = true;
			AdfurikunMovie.setMovieRewardSrcObject(this.gameObject);
		}
	}

	void OnGUI ()
	{

	}

	public void  PlayVideo (FinishPlayVideoCallback finish)
	{
		// The stored callback is what MovieRewardCallback calls later. Each call replaces it, so
		// only the latest caller is notified.
		finishPlayCallback = finish;
		if (AdfurikunMovie != null)
		{
			AdfurikunMovie.playMovieReward ();
		}
		else
		{
			// With no movie component, completion is reported at once, so the caller is not left
			// waiting.
			finishPlayCallback ();
		}
	}
	// using AdfurikunUtility anywhere
	public void ShowAdfurikunBannerAd (int index, bool show)
	{
		if (show)
			this.AdfurikunUtility.showBannerAd (index);
		else
			this.AdfurikunUtility.hideBannerAd (index);
	}

	public void ShowAdfurikunCustomSizeAd(int index, bool show)
	{
		if (show)
			this.AdfurikunUtility.showCustomSizeAd(index);
		else
			this.AdfurikunUtility.hideCustomSizeAd(index);
	}

	public void ShowAdfurikunIntersAd (int index)
	{
		this.AdfurikunUtility.showIntersAd (this.gameObject, index);
	}

	public void ShowAdfurikunWallAd ()
	{
		this.AdfurikunUtility.showWallAd (this.gameObject);
	}

	// Call back
	public void MovieRewardCallback (ArrayList vars)
	{
		// The list is expected as [0] int status, [1] string app ID, [2] string message. A
		// different type at any of these places throws InvalidCastException.
		int status = (int)vars [0];
		string appID_local = (string)vars [1];
		string message = (string)vars [2];
		Debug.LogError ("MovieRewardCallback:" + status + "|" + appID_local + "|" + message);
		// The stored callback runs for NotPrepared, FinishedPlaying, FailedPlaying and unknown
		// statuses, but not for PrepareSuccess or StartPlaying. The screen goes back to portrait
		// only for the first three.
		switch (status) {
		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
			Debug.Log ("NotPrepared");
			addLog (string.Empty + appID_local + ":NotPrepared(" + message + ")");
			if (finishPlayCallback != null) {
				finishPlayCallback ();
			}
			Screen.orientation = ScreenOrientation.Portrait;
			break;
		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
			addLog (string.Empty + appID_local + ":PrepareSuccess(" + message + ")");
			break;
		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
			Debug.Log ("StartPlaying");
			addLog (string.Empty + appID_local + ":StartPlaying");
			break;
		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
			Debug.Log ("FinishedPlaying");
			if (finishPlayCallback != null) {
				finishPlayCallback ();
			}
			Screen.orientation = ScreenOrientation.Portrait;
			addLog (string.Empty + appID_local + ":FinishedPlaying");
			break;
		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
			Debug.Log ("FailedPlaying");
			Screen.orientation = ScreenOrientation.Portrait;
			addLog (string.Empty + appID_local + ":FailedPlaying");
			if (finishPlayCallback != null) {
				finishPlayCallback ();
			}
			Screen.orientation = ScreenOrientation.Portrait;
			break;
		default:
			Debug.Log ("MovieRewardCallback:default");
			if (finishPlayCallback != null) {
				finishPlayCallback ();
			}
			break;
		}
	}

	/// <summary>
	/// This is a second path for a not-prepared notice. It ignores appID and ends the same way as
	/// the NotPrepared case.
	/// </summary>
	public void MovieReward_isNotPrepared (string appID)
	{
		if (finishPlayCallback != null) {
			finishPlayCallback ();
		}

		Screen.orientation = ScreenOrientation.Portrait;
	}

	// Utility
	private void addLog (string str)
	{
		// The newest entry goes first. For example, StartPlaying at 14:03:07 prepends
		// "<size=18>14:03:07: id:StartPlaying</size>\n".
		logText = "<size=18>" + System.DateTime.Now.ToString ("HH:mm:ss: ") + str + "</size>\n" + logText;
	}

	/// <summary>
	/// The interstitial and wall ad notices below are only logged. They never touch the stored
	/// movie callback.
	/// </summary>
	public void AdfurikunIntersAdCustomClose (int index)
	{
		Debug.Log ("AdfurikunIntersAdCustomClose:" + index);
	}

	public void AdfurikunIntersAdClose (int index)
	{
		Debug.Log ("AdfurikunIntersAdClose:" + index);
	}

	public void AdfurikunIntersAdNotDisplayed (int index)
	{
		Debug.Log ("AdfurikunIntersAdNotDisplayed:" + index);
	}

	public void AdfurikunWallAdClose ()
	{
		Debug.Log ("AdfurikunWallAdClose");
	}

	public void AdfurikunWallAdNotDisplayed ()
	{
		Debug.Log ("AdfurikunWallAdNotDisplayed");
	}

	public IEnumerator WaitForResetCallback()
	{
		yield return new WaitForSeconds(0.1f);
		// Because of the 0.1 s wait, a status that arrives in that time still reaches the old
		// callback.
		finishPlayCallback = null;
	}

	public void ResetAdsCallback()
	{
		// The clearing runs later, through a coroutine. Call PlayVideo again only after 0.1 s has
		// passed, or the new callback is cleared too.
		StartCoroutine (WaitForResetCallback());
		
	}
}
