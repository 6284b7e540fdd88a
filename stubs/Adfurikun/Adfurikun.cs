// Stand-in for the Adfurikun ad SDK (AdfurikunUtility, AdfurikunMovieRewardUtility): no ad network; it prints what it would show.
using System.Collections;
using UnityEngine;

/// <summary>Banners, custom-size, interstitial and wall ads: each prints what it would show. Interstitials
/// and walls answer the given object that nothing was displayed, as no ad can be had here.</summary>
public class AdfurikunUtility : MonoBehaviour
{
    public void showBannerAd(int index) { Debug.Log("Adfurikun: would show banner ad " + index); }
    public void hideBannerAd(int index) { Debug.Log("Adfurikun: would hide banner ad " + index); }
    public void showCustomSizeAd(int index) { Debug.Log("Adfurikun: would show custom-size ad " + index); }
    public void hideCustomSizeAd(int index) { Debug.Log("Adfurikun: would hide custom-size ad " + index); }

    public void showIntersAd(GameObject callbackObject, int index)
    {
        Debug.Log("Adfurikun: would show interstitial ad " + index + " (no ad network: not displayed)");
        if (callbackObject != null) callbackObject.SendMessage("AdfurikunIntersAdNotDisplayed", index, SendMessageOptions.DontRequireReceiver);
    }

    public void showWallAd(GameObject callbackObject)
    {
        Debug.Log("Adfurikun: would show wall ad (no ad network: not displayed)");
        if (callbackObject != null) callbackObject.SendMessage("AdfurikunWallAdNotDisplayed", null, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Reward videos: with no video to be had, playMovieReward answers NotPrepared.</summary>
public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying }

    public string appID = "";
    private GameObject srcObject;

    public void setMovieRewardSrcObject(GameObject obj) { srcObject = obj; }

    /// <summary>Answers the object given to setMovieRewardSrcObject through MovieRewardCallback([status, appId, message]).</summary>
    public void playMovieReward()
    {
        const string message = "no movie reward ad can be had here";
        Debug.Log("Adfurikun: would play a reward movie: " + message);
        if (srcObject == null) { Debug.Log("Adfurikun: no object to answer (setMovieRewardSrcObject not called)"); return; }
        srcObject.SendMessage("MovieRewardCallback", new ArrayList { (int)ADF_MovieStatus.NotPrepared, appID, message });
    }
}
