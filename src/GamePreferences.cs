using UnityEngine;

/// <summary>
/// Singleton that holds all main game preferences.
/// </summary>
public class GamePreferences : MonoBehaviour {

	/// <summary>
	/// Establish GamePreferences as a singleton, so we have only one object from this class.
	/// </summary>
	private static GamePreferences singletonGamePreferences;
	/// <summary>
	/// Returns null until the first instance runs Awake, so callers that run earlier in the first
	/// scene must not rely on it.
	/// </summary>
	public static GamePreferences singleton { 
		get { 
			return singletonGamePreferences;
		} 
	}


	[Space(20)]
	[Header ("In app purchases.")]
	/// <summary>
	/// Enables the in app purchases.
	/// </summary>
	public bool ENABLE_IN_APP_PURCHASES;



	/// <summary>
	/// Control if we should use IOS Gamecenter Leaderboard at the end level.
	/// </summary>
	[Space(20)]
	[Header ("IOS Leardeboard section")]
	public bool ENABLE_LEADERBOARD;


	/// <summary>
	/// Enables the unity ads. Put false if you don't want to have ads.
	/// </summary>
	[Header ("Ads section")]
	public bool ENABLE_UNITY_ADS = true;
	/// <summary>
	/// Ad frequency in games played; GameSettings also declares this setting with its own value of
	/// 3, so the two can disagree.
	/// </summary>
	public int SHOW_ADS_AFTER_NUMBER_OF_GAMES = 5;


	/// <summary>
	/// Rate section
	/// </summary>
	[Space (20)]
	[Header ("Rate section")]
	public bool ENABLE_RATE_BUTTON = true;

	/// <summary>
	/// Store links opened by the rate button, one per platform; the placeholder ids must be
	/// replaced before release.
	/// </summary>
	public string URL_ANDROID_GAME = "market://details?id=APP_PACKAGE_ID";
	public string URL_IOS_GAME = "itms-apps://itunes.apple.com/app/idAPP_STORE_ID";
	public string URL_WP_GAME = "http://www.google.com";
	public string URL_WEBGL_GAME = "http://www.google.com";
	public string URL_MAC_GAME = "http://www.google.com";
	public string URL_WINDOWS_GAME = "http://www.google.com";



	/// <summary>
	/// More games section. Here you should put URL for your account on store (Play Store, AppStore, Windws etc.)
	/// </summary>
	[Space (20)]
	[Header ("More games section")]
	public bool ENABLE_MORE_GAMES_BUTTON = true;

	/// <summary>
	/// Store links opened by the more games button, one per platform.
	/// </summary>
	public string URL_ANDROID_MORE_GAMES = "https://play.google.com/store/apps/dev?id=DEVELOPER_ID";
	public string URL_IOS_MORE_GAMES = "itms-apps://itunes.apple.com/app/idAPP_STORE_ID";
	public string URL_WP_MORE_GAMES = "http://www.google.com";
	public string URL_WEBGL_MORE_GAMES = "http://www.google.com";
	public string URL_MAC_MORE_GAMES = "http://www.google.com";
	public string URL_WINDOWS_MORE_GAMES = "http://www.google.com";



	/// <summary>
	/// Admob rewarded and interstitial IDs for android and iOs
	/// </summary>

	public string ADMOB_REWARDED_ID_ANDROID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	/// <summary>
	/// AdMob ad unit ids in the ca-app-pub publisher/unit form; the X placeholders are not usable
	/// ids.
	/// </summary>
	public string ADMOB_REWARDED_ID_IOS = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";


	public string ADMOB_Interstitial_ID_ANDROID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public string ADMOB_Interstitial_ID_IOS = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";


	[Space (20)]
	[Header ("Contact")]
	public bool ENABLE_SETTINGS_CONTACT_SECTION = true;
	public string SETTINGS_CONTACT_EMAIL = "support@studio.example";
	/// <summary>
	/// Purchase product id for removing ads; it must match the id registered in the store.
	/// </summary>
	public string REMOVE_ADS_ID = "remove_ads";
	/// <summary>
	/// Game Center leaderboard ids; each must equal the id configured for the app.
	/// </summary>
	public string LEADERBOARD_STARS_IOS_ID = "shootit_stars";
	public string LEADERBOARD_GAMES_PLAYED_IOS_ID = "shootit_gamesplayed";
	public string LEADERBOARD_TOTAL_SCORE_IOS_ID = "shootit_totalscore";


	[Space (20)]
	[Header ("IOS Achievements section")]
	public string ACHIEVEMENT_5_STARS = "5stars";
	public string ACHIEVEMENT_10_STARS = "10stars";
	public string ACHIEVEMENT_20_STARS = "20stars";
	public string ACHIEVEMENT_50_STARS = "50stars";
	public string ACHIEVEMENT_100_STARS = "100stars";

	public string ACHIEVEMENT_10_GAMES = "10games";
	public string ACHIEVEMENT_100_GAMES = "100games";
	public string ACHIEVEMENT_200_GAMES = "200games";
	public string ACHIEVEMENT_500_GAMES = "500games";

	public string ACHIEVEMENT_500_SCORE = "500score";
	public string ACHIEVEMENT_1000_SCORE = "1000score";
	public string ACHIEVEMENT_5000_SCORE = "5000score";
	public string ACHIEVEMENT_10000_SCORE = "10000score";


	/// <summary>
	/// Number of games played section.
	/// </summary>
	[Space (20)]
	[Header ("Number of games played section")]
	public bool ENABLE_GAMES_PLAYED_SECTION = true;




	/// <summary>
	/// The first instance to wake keeps the slot and survives scene loads; any later copy destroys
	/// itself, so a copy placed in another scene never replaces the one set up first.
	/// </summary>
	private void Awake (){

		if (singletonGamePreferences == null){
			singletonGamePreferences = this;
			DontDestroyOnLoad (this.gameObject);
		}else {
			Debug.LogWarning ("It looks like you have more than one GamePreferences in one scene. Take care because we will delete until them we have only one.");
			// DestroyImmediate removes the copy within this Awake, so only one instance exists for
			// the rest of the frame.
			DestroyImmediate (this.gameObject);
		}
	}


}
