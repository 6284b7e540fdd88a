using UnityEngine;

/// <summary>
/// Signs the player in to the platform's game service, reports scores to its leaderboards and
/// shows them.
/// </summary>
public class SocialGameConnect : Singleton<SocialGameConnect>
{
	/// <summary>The service's sign-in, which outlives this scene's object.</summary>
	public bool IsAuthenticated { get { return Social.localUser.authenticated; } }

	public void AuthenticateSocial()
	{
		Social.localUser.Authenticate(success => Debug.Log("Authenticate: " + success));
	}

	/// <summary>
	/// Signs in first where needed; the board shows only once signed in.
	/// </summary>
	public void OpenLeaderBoard()
	{
		if (!IsAuthenticated)
		{
			AuthenticateSocial();
		}
		if (IsAuthenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}

	/// <summary>
	/// Reports the score to that board; nothing is sent while signed out.
	/// </summary>
	public void ShareScore(int score, string leaderboardId)
	{
		if (IsAuthenticated)
		{
			Social.ReportScore(score, leaderboardId, success => Debug.Log("ReportScore " + leaderboardId + " " + score + ": " + success));
		}
	}
}
