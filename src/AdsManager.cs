using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Singleton that shows the Unity Ads videos. It survives scene loads.
/// </summary>
public class AdsManager : MonoBehaviour {

	public static AdsManager singleton { get; private set; }

	public string simpleVideoPlacementId = "video";
	public string rewardedVideoPlacementId = "rewardedVideo";

	void Awake ()
	{
		if (singleton == null) {
			singleton = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			DestroyImmediate (this.gameObject);
		}
	}

	//interstitial video, shown every few games by GameplayManager
	//============================================================
	public void UNITY_ADS_ShowSimpleVideo ()
	{
		Advertisement.Show (simpleVideoPlacementId);
	}

	//rewarded video, the price of a continue
	//=======================================
	public void UNITY_ADS_ShowRewardedVideo_To_Continue_Game ()
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleRewardedVideoResult;
		Advertisement.Show (rewardedVideoPlacementId, options);
	}

	void HandleRewardedVideoResult (ShowResult result)
	{
		// Only a video watched to the end pays for the continue.
		if (result == ShowResult.Finished && GameplayManager.singleton != null) {
			GameplayManager.singleton.ContinueGame ();
		} else {
			Debug.Log ("The rewarded video wasn't watched to the end: " + result);
		}
	}
}
