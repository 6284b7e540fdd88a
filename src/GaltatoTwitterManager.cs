/*
 * Connects the game to the TwitterCombo plugin. It initialises the plugin on Start and offers
 * status posts with or without an image. A text post checks the login state first and calls
 * LoginTwitter when the user is logged out. LoginTwitter shows the login dialog and hands off to
 * ResourcesManager.PostTwitter once the user is logged in.
 */
using UnityEngine;

public class GaltatoTwitterManager : Singleton<GaltatoTwitterManager>
{
	public TwitterEventListener TwitterCallback;

	public bool IsLogged;

	#region Init Twitter
	void Start()
	{
		InitTwitterApp();
	}

	public void InitTwitterApp()
	{
		Debug.LogError ("InitTwitterApp");
		//TWITTER INIT
		TwitterCombo.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );
	}
	#endregion Init Twitter

	#region Login Twitter
	public void LoginTwitter()
	{
		IsLogged = TwitterCombo.isLoggedIn();
		Debug.LogError ("LoginTwitter:" + IsLogged);
		if (!IsLogged) {
			Debug.LogError ("LoginTwitter:");
			TwitterCombo.showLoginDialog ();
		}
		// The state is read again here instead of reusing IsLogged, so the handoff happens only if
		// the user is logged in at this point.
		if (TwitterCombo.isLoggedIn ()) {
			Debug.LogError ("PostTwitter:");
			ResourcesManager.PostTwitter();
		}
	}
	#endregion Login Twitter

	#region Post Twitter
	public void PostTwitter( string message)
	{
		IsLogged = TwitterCombo.isLoggedIn();
		if (IsLogged) {
			Debug.LogError ("PostTwitter:" + message);
			TwitterCombo.postStatusUpdate (message);
		} else {
			LoginTwitter ();
		}
	}

	public void PostTwitterWithImage( string message, string pathImgName)
	{
		// The image name is taken relative to persistentDataPath: "shot.png" becomes
		// persistentDataPath + "/shot.png". No login check is made before posting.
		string filePath = Application.persistentDataPath + "/" + pathImgName;
		TwitterCombo.postStatusUpdate( message, filePath );
	}
	#endregion Post Twitter
}
