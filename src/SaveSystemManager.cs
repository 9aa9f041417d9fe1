using UnityEngine;
using SimpleJSON;

/// <summary>
/// Keeps the player's stats as JSON in PlayerPrefs, the way LevelManager keeps the levels, and moves
/// the whole save to and from the cloud.
/// </summary>
public static class SaveSystemManager {

	//the stats saved so far. Nothing is saved on the first run, so every stat reads as zero.
	//========================================================================================
	static JSONNode LoadPlayerStats ()
	{
		return JSON.Parse (PlayerPrefs.GetString (GameSettings.PLAYER_STATS_PP, "{}"));
	}

	static void SavePlayerStats (JSONNode stats)
	{
		PlayerPrefs.SetString (GameSettings.PLAYER_STATS_PP, stats.ToJSON (1));
		PlayerPrefs.Save ();
	}

	static void AddToPlayerStat (string stat, int amount)
	{
		JSONNode stats = LoadPlayerStats ();
		stats ["PlayerStats"] [stat].AsInt += amount;
		SavePlayerStats (stats);
	}

	public static int GetNumberOfGamesPlayed ()
	{
		return LoadPlayerStats () ["PlayerStats"] ["GamesPlayed"].AsInt;
	}

	public static void AddGamesPlayedPlayerData (int gamesPlayed)
	{
		AddToPlayerStat ("GamesPlayed", gamesPlayed);
	}

	public static int GetTotalScore ()
	{
		return LoadPlayerStats () ["PlayerStats"] ["TotalScore"].AsInt;
	}

	public static void AddScorePlayerData (int score)
	{
		AddToPlayerStat ("TotalScore", score);
	}

	// Nothing in the game sells the removal of ads, so this only reads the saved flag.
	public static bool GetPaidForRemoveAds ()
	{
		return LoadPlayerStats () ["PlayerStats"] ["PaidForRemoveAds"].AsBool;
	}

	//the whole save, the stats and the level data, as one ASCII string for the cloud.
	//================================================================================
	public static string GetPlayerData ()
	{
		JSONNode data = JSON.Parse ("{}");
		data [GameSettings.PLAYER_STATS_PP] = LoadPlayerStats ();
		data [GameSettings.LEVEL_DATA_PP] = JSON.Parse (PlayerPrefs.GetString (GameSettings.LEVEL_DATA_PP, "{}"));
		return data.ToJSON (1);
	}

	/// <summary>
	/// Puts a save made by GetPlayerData back into PlayerPrefs. Finding a cloud save ends the first
	/// time, so the device's data may be uploaded from now on, and the sync dialog tells the player.
	/// </summary>
	public static void LoadDataFromCloud (string playerData)
	{
		JSONNode data = JSON.Parse (playerData);
		SavePlayerStats (data [GameSettings.PLAYER_STATS_PP]);
		PlayerPrefs.SetString (GameSettings.LEVEL_DATA_PP, data [GameSettings.LEVEL_DATA_PP].ToJSON (1));
		PlayerPrefs.SetInt ("IsFirstTime", 0);
		PlayerPrefs.Save ();

		if (GooglePlayServices.instance != null) {
			// Its close button reloads the menu, so the synced progress shows.
			GooglePlayServices.instance.CloudSyncPanel.gameObject.SetActive (true);
		}
	}

	//uploads the save to the saved game and to PlayFab
	//=================================================
	public static void SaveDataOnCloud ()
	{
		if (GooglePlayServices.instance != null) {
			GooglePlayServices.instance.SaveData ();
			GooglePlayServices.instance.SavePlayFabData ();
		} else {
			Debug.LogWarning ("We have tried to save on the cloud but GooglePlayServices isn't in this scene.");
		}
	}
}
