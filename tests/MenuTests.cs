/*
 * Covers the menu and its online services. Host.Start can sign in a user, set an Android SDK level
 * and point cloud saves at a folder, and Host.Run clicks through the menus. A unique temporary
 * folder per start keeps saved games apart. The one test that must load its own save reuses a
 * folder across two starts. The output of show and of the leaderboard and achievement buttons is
 * searched for text lines, with carriage returns removed so the checks hold on either line ending.
 */
using System;
using System.IO;
using GooglePlayGames;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu's settings, Play Games, PlayFab and cloud save, and the scenery, played with the
// start's commands and the stand-ins' settings.
public class MenuTests
{
	static string Text(string name) => Host.Find<Text>(name).text;

	static string NewSaveFolder() => Path.Combine(Path.GetTempPath(), "play-games-test-" + Guid.NewGuid().ToString("N"));

	/// <summary>
	/// A first-shot win on level one gives 3 stars and 20 points, as the cloud save test reads
	/// back.
	/// </summary>
	static void WinLevelOneAndGoBackToTheMenu() => Host.Run("click LevelSelectButton", "click LevelButton 1", "click CloseTutorialButton", "tap 400 400", "wait 2", "click MenuButton");

	[Fact]
	public void SettingsShowThePreferencesAndOpenTheirAddresses()
	{
		Host.Start();
		string shown = Host.Run("click SettingsButton", "show");
		Assert.Contains("Text ContactEmailText: " + GamePreferences.singleton.SETTINGS_CONTACT_EMAIL, shown);
		Assert.Contains("Text GamesPlayedText: Games played: 0", shown);
		Assert.Contains("Button LogoutButton", shown);
		// The remove-ads and restore-purchases buttons are not shown in settings here.
		Assert.DoesNotContain("RemoveAdsButton", shown);
		Assert.DoesNotContain("RestorePurchasesButton", shown);

		Assert.Equal("Open URL: fb://page/100000000000000\nOpen URL: http://www.game-studio.example\n",
			Host.Run("click FacebookButton", "click WebsiteButton").Replace("\r", ""));
		Assert.Equal("Open URL: " + GamePreferences.singleton.URL_ANDROID_GAME + "\nOpen URL: " + GamePreferences.singleton.URL_ANDROID_MORE_GAMES + "\n",
			Host.Run("click BackButton", "click RateButton", "click MoreGamesButton").Replace("\r", ""));
		// Once GamePreferences is gone, Rate and More Games fall back to the GameSettings
		// addresses.
		UnityEngine.Object.DestroyImmediate(GamePreferences.singleton.gameObject);
		Assert.Equal("Open URL: " + GameSettings.URL_ANDROID_GAME + "\nOpen URL: " + GameSettings.URL_ANDROID_MORE_GAMES + "\n",
			Host.Run("click RateButton", "click MoreGamesButton").Replace("\r", ""));

		// Game.Quit stays false until QuitButton is clicked.
		Assert.False(Game.Quit);
		Host.Run("click SettingsButton", "click QuitButton");
		Assert.True(Game.Quit);
	}

	[Fact]
	public void SigningInFillsTheProfileAndLogsInToPlayFabBelowAndroid26()
	{
		Host.Start(user: "Ada", saves: NewSaveFolder());
		string shown = Host.Run("click ProfileButton", "show");
		Assert.Contains("Text LoginText: Logged In", shown);
		Assert.Contains("Text GooglePlayText: Welcome Ada", shown);
		Assert.Equal("SignInEnabled", Host.Find<Image>("SignInButton").sprite.name);
		Assert.Equal("LeaderboardEnabled", Host.Find<Image>("ShowLeaderboardsButton").sprite.name);
		Assert.Equal("AchievementsEnabled", Host.Find<Image>("ShowAchievementsButton").sprite.name);
		Assert.True(PlayFabClientAPI.IsClientLoggedIn());

		// At SDK 26, Play Games still signs in, but PlayFab login is skipped.
		Host.Start(user: "Ada", sdk: "26", saves: NewSaveFolder());
		Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.False(PlayFabClientAPI.IsClientLoggedIn());

		// With no user given, clicking SignInButton leaves the player signed out and keeps the
		// plain sprite.
		Host.Start();
		shown = Host.Run("click ProfileButton", "click SignInButton", "show");
		Assert.False(PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.Contains("Text LoginText: Not logged in", shown);
		Assert.Equal("SignInButton", Host.Find<Image>("SignInButton").sprite.name);
		Assert.False(PlayFabClientAPI.IsClientLoggedIn());
	}

	[Fact]
	public void EachMenuEntrySubmitsTheTotalsAndUnlocksTheTiersReached()
	{
		Host.Start(user: "Ada", saves: NewSaveFolder());
		// Games played: 9 stored plus 2 level selections make 11. Score: 980 plus 20 for level one
		// plus 40 for level two make 1040. Stars: 3 plus 3 make 6.
		SaveSystemManager.AddGamesPlayedPlayerData(9);
		SaveSystemManager.AddScorePlayerData(980);
		WinLevelOneAndGoBackToTheMenu();
		Host.Run("click LevelSelectButton", "click LevelButton 2", "tap 400 400", "wait 2", "click MenuButton");

		string shown = Host.Run("click LeaderboardButton").Replace("\r", "");
		Assert.Contains("  " + GPGSIds.leaderboard_stars + ": 6\n", shown);
		Assert.Contains("  " + GPGSIds.leaderboard_games_played + ": 11\n", shown);
		Assert.Contains("  " + GPGSIds.leaderboard_total_score + ": 1040\n", shown);
		// The profile's leaderboard button prints the same board values as the menu's.
		Assert.Equal(shown, Host.Run("click ProfileButton", "click ShowLeaderboardsButton").Replace("\r", ""));

		shown = Host.Run("click ShowAchievementsButton");
		// The tiers reached are 6 stars of at least 5, 11 games of at least 10, and 1040 points of
		// at least 500 and 1000. The next tiers up stay locked.
		foreach (string unlocked in new[] { GPGSIds.achievement_5_stars, GPGSIds.achievement_10_games, GPGSIds.achievement_500_score, GPGSIds.achievement_1000_score })
		{
			Assert.Contains("  " + unlocked + ": unlocked", shown);
		}
		Assert.DoesNotContain(GPGSIds.achievement_10_stars, shown);
		Assert.DoesNotContain(GPGSIds.achievement_100_games, shown);
		Assert.DoesNotContain(GPGSIds.achievement_5000_score, shown);
	}

	[Fact]
	public void TheCloudSaveStartsUploadsLoadsInALaterRunAndCanBePicked()
	{
		// The save file lies under the folder, the user name and a fixed save name.
		string saves = NewSaveFolder(), save = Path.Combine(saves, "Ada", "ShootIt");
		Host.Start(user: "Ada", saves: saves);
		// At the first start the save exists but is empty, and IsFirstTime is set to 0.
		Assert.Empty(File.ReadAllBytes(save));
		Assert.Equal(0, PlayerPrefs.GetInt("IsFirstTime", 1));

		WinLevelOneAndGoBackToTheMenu();
		// After a win, the same player-data string is in the save file and in PlayFab user data.
		Assert.Equal(SaveSystemManager.GetPlayerData(), File.ReadAllText(save));
		Assert.Equal(SaveSystemManager.GetPlayerData(), PlayFabClientAPI.UserData["ALL_Game_Data"]);
		Assert.Contains("Text SyncText: Last Sync Was On: " + PlayerPrefs.GetString("LastSyncTime"), Host.Run("click ProfileButton", "show"));

		// A second run on the same folder offers the sync. Its stats stay at 0 until
		// CloseSyncButton applies the saved 3 stars and 20 points.
		Host.Start(user: "Ada", saves: saves);
		Assert.True(Host.Find<Button>("CloseSyncButton").gameObject.activeInHierarchy);
		Assert.Equal("0", Text("AllStarsText"));
		Host.Run("click CloseSyncButton");
		Assert.Equal("3", Text("AllStarsText"));
		Assert.Equal("20", Text("TotalScoreText"));

		SaveSystemManager.AddScorePlayerData(5);
		Host.Run("click ProfileButton", "click SavedGamesButton");
		Assert.True(Host.Find<Button>("CloseSyncButton").gameObject.activeInHierarchy);
		// The 5 points added locally are not in the save, and after SavedGamesButton the total is
		// back to the saved 20.
		Assert.Equal(20, SaveSystemManager.GetTotalScore());
	}

	[Fact]
	public void TheSignOutButtonSignsOutAndBackIn()
	{
		Host.Start(user: "Ada", saves: NewSaveFolder());
		Host.Run("click SettingsButton", "click LogoutButton");
		Assert.False(Social.localUser.authenticated);
		// A second click on the same button signs back in and restores the welcome text.
		Host.Run("click LogoutButton");
		Assert.True(Social.localUser.authenticated);
		Assert.Equal("Welcome Ada", Text("GooglePlayText"));
	}

	[Fact]
	public void TheFadeCoversSceneLoadsAndTheSceneryMoves()
	{
		Host.Start();
		Host.Run("click LevelSelectButton");
		Host.ClickThroughTheFade("LevelButton", "Level1");
		Host.Run("click CloseTutorialButton", "tap 400 400", "wait 2");
		Host.ClickThroughTheFade("MenuButton", "MenuScene");

		Transform camera = Host.Find<Transform>("Main Camera"), planet = Host.Find<Transform>("Planet"), spider = Host.Find<Transform>("Spider");
		Host.Run("wait 12.5");
		Assert.InRange((camera.position - new Vector3(0f, 0.5f, -5f)).magnitude, 0f, 0.1f);
		Assert.InRange((spider.position - new Vector3(12.5f, 0f, 0f)).magnitude, 0f, 0.1f);
		Vector3 up = planet.rotation * Vector3.up;
		Host.Run("wait 1");
		Vector3 turned = planet.rotation * Vector3.up;
		// The angle between the planet's up vector before and after one second is the arc cosine
		// of their dot product, in degrees. It should be about 60.
		Assert.InRange(MathF.Acos(up.x * turned.x + up.y * turned.y + up.z * turned.z) * 180f / MathF.PI, 59f, 61f);
		// The camera reaches its target at 25 seconds and comes back.
		Host.Run("wait 24");
		// At 37.5 seconds the camera is as far past its turn at 25 as 12.5 was before it, so it is
		// back at the same point.
		Assert.InRange((camera.position - new Vector3(0f, 0.5f, -5f)).magnitude, 0f, 0.1f);
	}
}
