using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// This class is responsible for the Google Play services integration in our game.
/// </summary>
public class GooglePlayServices : MonoBehaviour
{
    //Reference to the Google Sign In button.
    public Transform SignInButton;
    //Reference to the Leaderboard UI button.
    public Transform LeaderboardButton;
    //Reference to the Achievements UI button.
    public Transform AchievementsButton;
    //Reference to the SyncPanel object.
    public Transform CloudSyncPanel;
    //A sprite for the Google Sign In button when it has Google Play Games services enabled.
    public Sprite SignInEnabled;
    //A sprite for the Leaderboard UI button when it has Google Play Games services enabled.
    public Sprite LeaderboardEnabled;
    //A sprite for the Achievements UI button when it has Google Play Games services enabled.
    public Sprite AchievementsEnabled;
    //Reference to the Text field which displays status of opperations.
    public Text GooglePlayText;
    //Reference to the last sync text field, which displays last saved time.
    public Text SyncText;
    //Reference to the login text field, which notifies operations.
    public Text LoginText;
    //We save data on this name
    private const string SAVE_NAME = "ShootIt";
    /// <summary>
    /// Selects what OnSavedGameOpened does: true writes local data to the cloud save, false reads
    /// it. It is set just before each open request, and both paths share it, so starting a load
    /// while a save is still opening turns that save into a read.
    /// </summary>
    private bool isSaving;
    //Static instance of our class which allows it to be accessible by any other script.
    public static GooglePlayServices instance
    {
        get;
        private set;
    }
    private bool isCloudDataLoaded = false;
    /// <summary>
    /// If instance is null, this script becomes the instance; otherwise this object is destroyed.
    /// </summary>
    private void Awake()
    {
        // The first copy becomes the shared instance and later copies are removed at once, so only
        // one object handles sign-in and save callbacks.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Before doing anything else, it configures the Play Games client. It applies the configuration created by using the PlayGamesClientConfiguration.Builder.
    /// This method must run once only at start before any use of the Play Games Plugin.
    /// Also, it Activate the Google Play Games platform instance before using it. Activate sets Social.Active to the Play Games implementation.
    /// </summary>
    void Start() {
        // The Play Games client must be configured, initialized and activated in this order before
        // any other plugin call. Saved games need EnableSavedGames here, and PlayFab login needs
        // the server auth code requested here.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                // enables saving game progress.
                .EnableSavedGames()
                // Requests the basic profile of the player.
                .AddOauthScope("profile")
                // requests a server auth code be generated so it can be passed to an
                //  associated back end server application and exchanged for an OAuth token.
                .RequestServerAuthCode(false)
                .Build();

        PlayGamesPlatform.InitializeInstance(config);

        // Enable it to see more output from the API and help in debugging.
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes Social.Active the Play Games platform; the casts to PlayGamesPlatform in
        // the save and load methods depend on it.
        PlayGamesPlatform.Activate();
        //We will check right away if we are logged in, if we are we update the UI
        SignIn();
    }

    /// <summary>
    /// Attempts to login if the user is not authenticated yet.
    /// </summary>
    public void SignIn()
    {
        //We check if already authenticated or not
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            Debug.Log("Login");
            // The callback runs on failure as well as success. ProfileManage checks authentication
            // again itself, and PlayFabInitialize only logs in when a server auth code is present.
            Social.localUser.Authenticate((bool success) =>
            {
                // The server auth code only exists after an authentication attempt, so the PlayFab
                // login has to start from this callback.
                PlayFabInitialize();

                //We update the game profile with game image, welcome name, etc..
                ProfileManage();

            });
        }
        else {
            Debug.Log("user already logged in");
            
        }
    }


    /// <summary>
    /// This method updates the UI with the user profile name.
    /// </summary>
    public void ProfileManage()
    {
        // Exceptions, for example from unset UI references, are logged so the sign-in callback
        // does not stop with an error.
        try
        {
            if (PlayGamesPlatform.Instance.IsAuthenticated())
            {
                //Sets the Sign In Button image.
                SignInButton.GetComponent<Image>().sprite = SignInEnabled;
                //Sets the Leaderboards Button image.
                LeaderboardButton.GetComponent<Image>().sprite = LeaderboardEnabled;
                //Sets the Achievements Button image.
                AchievementsButton.GetComponent<Image>().sprite = AchievementsEnabled;
                LoginText.text = "Logged In";
                GooglePlayText.text = "Welcome " + Social.localUser.userName;
                // This loads from the cloud only while IsFirstTime is still 1; after that the
                // device data is what gets pushed up.
                LoadFirstTimeFromCloud();
                // This shows an empty time when no write has ever completed.
                SyncText.text = "Last Sync Was On:\n" + PlayerPrefs.GetString("LastSyncTime",string.Empty);
            }
        }
        catch (Exception e)
        {
            Debug.Log("exception" );
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// This method hides Sync panel and loads Main Menu scene.
    /// </summary>
    public void CloseSyncDialog() {
        CloudSyncPanel.gameObject.SetActive(false);
        SceneManager.LoadScene(GameSettings.MENU_SCENE);
    }

    /// <summary>
    /// This method initializes achievements based on their condition.
    /// </summary>
    /// <param name="starsNum"></param>
    public static void StarsAchievementToUnlock(int starsNum)
    {
        Debug.Log("star achievement "+ starsNum);
        // The checks are independent rather than else-if, so every tier reached is reported. For
        // example, 60 stars unlocks the 50, 20, 10 and 5 tiers, and fewer than 5 unlocks nothing.
        if (starsNum >= 100)
        {
            UnlockAchievement(GPGSIds.achievement_100_stars);
        }
        if (starsNum >= 50)
        {
            UnlockAchievement(GPGSIds.achievement_50_stars);
        }
        if (starsNum >= 20)
        {
            UnlockAchievement(GPGSIds.achievement_20_stars);
        }
        if (starsNum >= 10)
        {
            UnlockAchievement(GPGSIds.achievement_10_stars);
        }
        if (starsNum >= 5)
        {
            UnlockAchievement(GPGSIds.achievement_5_stars);
        }
    }

    /// <summary>
    /// This method initializes achievements based on their condition.
    /// </summary>
    /// <param name="gamesPlayed"></param>
    public static void GamesPlayedAchievementToUnlock(int gamesPlayed)
    {
        Debug.Log("games achievement " + gamesPlayed);
        // Like the star tiers, each threshold reached is reported; fewer than 10 games unlocks
        // nothing.
        if (gamesPlayed >= 500)
        {
            UnlockAchievement(GPGSIds.achievement_500_games);
        }
        if (gamesPlayed >= 200)
        {
            UnlockAchievement(GPGSIds.achievement_200_games);
        }
        if (gamesPlayed >= 100)
        {
            UnlockAchievement(GPGSIds.achievement_100_games);
        }
        if (gamesPlayed >= 10)
        {
            UnlockAchievement(GPGSIds.achievement_10_games);
        }
    }

    /// <summary>
    /// This method initializes achievements based on their condition.
    /// </summary>
    /// <param name="totalScore"></param>
    public static void ScoreAchievementToUnlock(int totalScore)
    {
        Debug.Log("score achievement " + totalScore);
        // Every tier reached is reported; a total below 500 unlocks nothing.
        if (totalScore >= 10000)
        {
            UnlockAchievement(GPGSIds.achievement_10000_score);
        }
        if (totalScore >= 5000)
        {
            UnlockAchievement(GPGSIds.achievement_5000_score);
        }
        if (totalScore >= 1000)
        {
            UnlockAchievement(GPGSIds.achievement_1000_score);
        }
        if (totalScore >= 500)
        {
            UnlockAchievement(GPGSIds.achievement_500_score);
        }
    }

    /// <summary>
    /// This method unlocks certain achievement of the game.
    /// </summary>
    /// <param name="id">The achievement's code.</param>
    public static void UnlockAchievement(string id)
    {
            // Progress 100 fully unlocks the achievement. The result is ignored, so a failed
            // report is not retried here.
            Social.ReportProgress(id, 100, (bool success) =>
            {
            });
        
        
    }

    /// <summary>
    /// This method increments certain achievement progress.
    /// </summary>
    /// <param name="id">The achievement's code.</param>
    /// <param name="stepsToIncrement">How many steps are to be incremented (usually 1).</param>
    public static void IncrementAchievement(string id, int stepsToIncrement)
    {
            // This is for incremental achievements; the result is ignored.
            PlayGamesPlatform.Instance.IncrementAchievement(id, stepsToIncrement, (bool success) =>
            {
            });
        
        
    }

    /// <summary>
    /// This method shows all the achievements player got.
    /// </summary>
    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// This method saves score in the leaderboard.
    /// </summary>
    /// <param name="leaderboardId">The leaderboard's Id.</param>
    /// <param name="score">Score needs to be long type.</param>
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        // The result is ignored, so a failed post is not retried.
        Social.ReportScore(score, leaderboardId, (bool success) =>
        {
        });
    }

    /// <summary>
    /// Shows the leaderboard.
    /// </summary>
    public void ShowLeaderboardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    /// <summary>
    /// This method returns the game data.
    /// </summary>
    /// <returns>Game data.</returns>
    public string GameDataToString()
    {
        return (SaveSystemManager.GetPlayerData());
    }

    /// <summary>
    /// This method saves local game data to cloud storage.
    /// </summary>
    public void SaveData()
    {
        // Cloud writes wait until IsFirstTime is 0. In this file that flag is cleared only when
        // the cloud read finds no save, which keeps local defaults from overwriting an online save
        // that has not been read yet.
        if (PlayerPrefs.GetInt("IsFirstTime", 1) == 0)
        {
            if (Social.localUser.authenticated)
            {
                // This must be set before the open request so the callback takes the write branch.
                isSaving = true;
                ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(SAVE_NAME, DataSource.ReadCacheOrNetwork,
                                                                                      GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime,
                                                                                      OnSavedGameOpened);
            }
        }
    }

    /// <summary>
    /// This method loads the game data from the cloud for the first time.
    /// </summary>
    public void LoadFirstTimeFromCloud()
    {
        // The default of 1 makes a fresh install count as the first time.
        if (PlayerPrefs.GetInt("IsFirstTime", 1) == 1)
        {
            LoadData();
        }
    }

    /// <summary>
    /// This method loads the game data from the cloud storage.
    /// </summary>
    public void LoadData()
    {

        if (Social.localUser.authenticated)
        {
            
            // Clearing the flag makes the open callback read the save instead of writing it.
            isSaving = false;
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(SAVE_NAME, DataSource.ReadCacheOrNetwork,
                                                                                  GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime,
                                                                                  OnSavedGameOpened);
        }
        else
        {
            Debug.Log("not authenticated");
        }
    }

    /// <summary>
    /// This callback is being invoked when a save game is opened.
    /// </summary>
    /// <param name="status">A request status - this method is usually invoked after a succesful open.</param>
    /// <param name="game">We receive game metadata - this has information about the game itself</param>
    private void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {

        // Any status other than Success is dropped without a message.
        if (status == SavedGameRequestStatus.Success)
        {
            // handle reading or writing of saved game.
            if (isSaving)
            {
                //this will be the case only when we overwrite existing online save
                SaveGame(game);
            }
            else
            {
               
                LoadGame(game);
            }
        }
    }

    /// <summary>
    /// We use for loading step only: this launches the process that loads the saved game.
    /// </summary>
    /// <param name="game"></param>
    private void LoadGame(ISavedGameMetadata game)
    {

        ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, OnSavedGameDataRead);
    }

    /// <summary>
    /// We use for saving step only: this launches the process that saves the local game data.
    /// </summary>
    /// <param name="game"></param>
    private void SaveGame(ISavedGameMetadata game)
    {
        // A copy of the uploaded string is also kept on the device under the save name.
        String savedData = GameDataToString();
        PlayerPrefs.SetString(SAVE_NAME, savedData);

        // The encoding must match the ASCII decoding in OnSavedGameDataRead. Characters outside
        // ASCII do not survive the round trip.
        byte[] data = System.Text.Encoding.ASCII.GetBytes(savedData);
        // No description, image or played time is set on this update.
        SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder().Build();
        ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, data, OnSavedGameDataWritten);
    }

    /// <summary>
    /// This method is being invoked when data is read.
    /// </summary>
    /// <param name="status">Request status.</param>
    /// <param name="savedData">The saved data available after loading.</param>
    void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] savedData)
    {
        /*savedData comes in with zero length if the saved game name doesnt exist online.
         * 
         * (1) SavedGameRequestStatus.Success with zero length - saved game name was created succesfully
         * (2) SavedGameRequestStatus.Success with actual data - saved game name has been loaded.
         */
        if (status == SavedGameRequestStatus.Success)
        {
            string stringData;
            // Zero length means no save existed online. Clearing IsFirstTime lets SaveData and
            // SavePlayFabData start uploading.
            if (savedData.Length == 0)
            {
                stringData = string.Empty;
                //nothing exists online, use default game data.
                Debug.Log("Online Data doesn't exist");
                PlayerPrefs.SetInt("IsFirstTime", 0);
            }
            else
            {
                stringData = System.Text.Encoding.ASCII.GetString(savedData);
                //load the game from loaded data.
                SaveSystemManager.LoadDataFromCloud(stringData);
            }
            
        }
    }

    /// <summary>
    /// Runs when the data was written on the cloud storage.
    /// </summary>
    /// <param name="status">Writing status.</param>
    /// <param name="game">Game data metadata.</param>
    void OnSavedGameDataWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        // This is local time in a fixed format, shown after "Last Sync Was On:" in ProfileManage.
        // A failed write keeps the last good time.
        if (status == SavedGameRequestStatus.Success)
        {
            string newDateAndTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            PlayerPrefs.SetString("LastSyncTime", newDateAndTime);
        }
    }

    /// <summary>
    /// This method create a saved game prompt.
    /// 
    /// </summary>
    public void ShowSelectUI()
    {
        // The picker shows at most 5 saves, does not offer a new slot, and allows deleting.
        uint maxNumToDisplay = 5;
        bool allowCreateNew = false;
        bool allowDelete = true;

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ShowSelectSavedGameUI("Select saved game ",
                                              maxNumToDisplay,
                                              allowCreateNew,
                                              allowDelete,
                                              OnSavedGameSelected);
    }

    /// <summary>
    /// This method is called when a game is selected in the saved game prompt.
    /// </summary>
    /// <param name="status"></param>
    /// <param name="game"></param>
    public void OnSavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
    {
        // The picked save is opened and read through OnSavedGameOpened, like a load.
        if (status == SelectUIStatus.SavedGameSelected)
        {
            isSaving = false;
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(game.Filename, DataSource.ReadCacheOrNetwork,
                                                                                  GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime,
                                                                                  OnSavedGameOpened);
        }
    }

    /// <summary>
    /// Logs in to PlayFab with the Google account the user is signed in with.
    /// </summary>
    public void PlayFabInitialize()
    {
        Debug.Log("PlayFabInitialize");
        // This code is only available because RequestServerAuthCode was set in the client
        // configuration.
        var serverAuthCode = PlayGamesPlatform.Instance.GetServerAuthCode();
        Debug.Log(serverAuthCode);
        Debug.Log(getSDKInt().ToString());
        // This logs in only when no PlayFab session exists, a code was returned, and the Android
        // API level is below 26. On newer devices PlayFab is never logged in from here, so
        // SavePlayFabData does nothing there.
        if (!PlayFabClientAPI.IsClientLoggedIn() && !string.IsNullOrEmpty(serverAuthCode) && getSDKInt() < 26)
        {
            // CreateAccount makes the first login for a Google account create its PlayFab account.
            LoginWithGoogleAccountRequest request = new LoginWithGoogleAccountRequest()
            {
                TitleId = PlayFabSettings.TitleId,
                ServerAuthCode = serverAuthCode,
                CreateAccount = true
            };
            PlayFabClientAPI.LoginWithGoogleAccount(request, (successLoginResult) =>
            {
                Debug.Log("Login With Google Success: " + successLoginResult.PlayFabId);

            }, (errorResult) =>
            {
                Debug.Log("Login With Google Failed");
                Debug.Log(errorResult.GenerateErrorReport());
            });


        }
    }

    /// <summary>
    /// Saves local game data to the cloud.
    /// </summary>
    public void SavePlayFabData()
    {
        // This has the same first-time guard as SaveData, so the backend is not written before the
        // first cloud read clears IsFirstTime.
        if (PlayFabClientAPI.IsClientLoggedIn() && PlayerPrefs.GetInt("IsFirstTime", 1)==0)
        {
            // Private data can be read by the player's own client only.
            UpdateUserDataRequest request = new UpdateUserDataRequest
            {
                Data = GameDataToDictionary(),
                Permission = UserDataPermission.Private
            };
            PlayFabClientAPI.UpdateUserData(request, (UpdateUserDataResult result) =>
            {
                Debug.Log("Successfully updated user data");
            }, (error) =>
            {
                Debug.Log("Got error setting user data Ancestor to Arthur");
                Debug.Log(error.GenerateErrorReport());
            });
        }
    }

    /// <summary>
    /// Returns local game data as a dictionary of strings.
    /// </summary>
    /// <returns>Returns a dictionary of strings of local game data.</returns>
    Dictionary<string, string> GameDataToDictionary() {
        // The whole save is stored as one string under a single key, so every upload replaces it
        // completely.
        Dictionary<string, string> gameData = new Dictionary<string, string>(){
                { "ALL_Game_Data", SaveSystemManager.GetPlayerData() }
            };
        return gameData;
    }

    /// <summary>
    /// Returns the Android API level of the device.
    /// It is used to skip the PlayFab Google login on newer Android versions.
    /// </summary>
    /// <returns>The Android API level.</returns>
    public static int getSDKInt()
    {
        // AndroidJavaClass only works in an Android player. The using block releases the Java
        // class reference after SDK_INT is read.
        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            return version.GetStatic<int>("SDK_INT");
        }
    }
}
