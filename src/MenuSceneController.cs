using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is responsible for controlling the UI and different settings for the menu scene.
/// Example : Changing from the main menu to the setting panel, initializing the UI elements.
/// </summary>
public class MenuSceneController : MonoBehaviour {

	/// <summary>
	/// Static variable used to easily access the MenuSceneController from other classes.
	/// It references to itself.
	/// </summary>
	public static MenuSceneController singleton { get; private set; }

	/// <summary>
	/// Reference to the current ui panel that is active.
	/// </summary>
	private CustomUIPanel currentPanel;

	/// <summary>
	/// Variables for the main menu panel. 
	/// If you want to add a new reference to an UI element, please add it here.
	/// Then, initialize it in the InitializeUI. You may need to get some values from the 
	/// GamePreferences singleton to do that.
	/// 
	/// These UI items will go into that panel: mainMenuPanel.
	/// </summary>
	[Space(25), Header("MAIN MENU PANEL")]
	public CustomUIPanel mainMenuPanel;
	/// <summary>
	/// InitializeUI shows or hides each of these from a GamePreferences flag. A missing reference
	/// only logs an error there.
	/// </summary>
	public Button rateButton;
	public Button moreGamesButton;
    /// <summary>
    /// These are filled once in Start from LevelManager and SaveSystemManager. They are not
    /// refreshed while this scene stays open.
    /// </summary>
    public Text allStarsText;
    public Text totalScoreText;
    /// <summary>
    /// Panels that show the player's profile.
    /// </summary>
    [Space(25), Header("PROFILE PANEL")]
	public CustomUIPanel GooglePlayProfilePanel;
    public CustomUIPanel GameCenterProfilePanel;

    /// <summary>
    /// Variables for the level select panel. 
    /// If you want to add a new reference to an UI element, please add it here.
    /// Then, initialize it in the InitializeUI. You may need to get some values from the 
    /// GamePreferences singleton to do that.
    /// 
    /// These UI items will go into that panel: levelSelectPanel.
    /// </summary>
    [Space(25), Header("LEVEL SELECT PANEL")]
    public CustomUIPanel levelSelectPanel;
    /// <summary>
    /// Each time the level select panel opens, one copy of this prefab is instantiated for every
    /// level shown on a page.
    /// </summary>
    public LevelUIElement levelUIElementPrefab;
    /// <summary>
    /// Each parent holds one page of up to ten levels, so page i shows levels i*10 to i*10+9. The
    /// array length is the page count that NavigateList uses.
    /// </summary>
    public LayoutGroup[] levelUIElementParent;
    /// <summary>
    /// NavigateList toggles the arrows: the left one is hidden on the first page and the right one
    /// on the last.
    /// </summary>
    public Transform rightArrow;
    public Transform leftArrow;
    public Transform imageBackground;
    /// <summary>
    /// This is indexed by the page number, so it needs at least one sprite per entry in
    /// levelUIElementParent.
    /// </summary>
    public Sprite[] levelListImageBackground;

    /// <summary>
    /// Variables for the settings panel. 
    /// If you want to add a new reference to an UI element, please add it here.
    /// Then, initialize it in the InitializeUI. You may need to get some values from the 
    /// GamePreferences singleton to do that.
    /// 
    /// These UI items will go into that panel: settingPanel.
    /// </summary>
    [Space(25), Header("SETTINGS PANEL")]
	public CustomUIPanel settingPanel;
	/// <summary>
	/// InitializeUI sets this from SoundManager.musicState, and UIToggle_SetMusicState reads its
	/// value back.
	/// </summary>
	public Toggle musicToggle;
	public RectTransform contactEmailRectHolder;
	public Text contactEmailText;
    public Button removeAdsButton;
	/// <summary>
	/// InitializeUI always hides this, whatever the preferences say.
	/// </summary>
	public Button restorePurchasesButton;
	/// <summary>
	/// Its visibility follows ENABLE_LEADERBOARD rather than a preference of its own.
	/// </summary>
	public Button logoutButton;

	/// <summary>
	/// References for the section that shows the number of games played.
	/// </summary>
	public RectTransform numberOfGamesPlayedRectHolder;
	/// <summary>
	/// InitializeUI writes this even when GamePreferences is missing, so it must always be
	/// assigned.
	/// </summary>
	public Text numberOfGamesPlayed;

	/// <summary>
	/// Other settings.
	/// If letUserChooseTheSamePanel is set to true, when the user tries
	/// to select the setting button while he is on the setting panel, nothing will happen.
	/// If is set to false, event if the user is on the setting panel and pressed the setting
	/// button, we will let him choose that panel again (it can use that as a refresh button.) 
	/// </summary>
	[Space(25), Header("OTHER SETTINGS")]
	public bool letUserChooseTheSamePanel;

	#region GALLERY PAGES

	/// <summary>
	/// Page number for changing the emojis
	/// </summary>
	private int pageNum;
	#endregion

	#region PANEL_TRANSITION

	/// <summary>
	/// Use this to show/hide different panel transitions.
	/// If is set to true, when the user will want to flip between them
	/// we will play a transition according to the transition type of
	/// the new panel.
	/// If set to false, we will play no transition (we will disable one 
	/// and enable the other one in the same time).
	/// </summary>
	public bool enablePanelsTransitions = true;

	#endregion

	#region UNITY_FUNCTIONS
	/// <summary>
	/// Call these methods before the start method gets called - used to start coroutines.
	/// In this method, we initialize our singleton.
	/// </summary>
	private void Awake()
	{
		// if there is no singleton
		if (singleton == null)
		{
			// that singleton is set to this.
			singleton = this;
		}
		else
		{
			// otherwise, just destroy the object.
			DestroyImmediate(gameObject);
		}
	}

	/// <summary>
	/// This will start on the first frame.
	/// </summary>
	private void Start () {

		// we set the current panel to the main menu panel.
		currentPanel = mainMenuPanel;

		// we will show that main menu panel and hide everything else.
		mainMenuPanel.panelContainer.gameObject.SetActive(true);

		// Start sets only these panels and the main menu. The profile panels keep the active state
		// saved with the scene.
		settingPanel.panelContainer.gameObject.SetActive(false);
        levelSelectPanel.panelContainer.gameObject.SetActive(false);
		// then, we initialize the ui elements if we need to.
		InitializeUI();

		// if the singleton isn't null.
		if (SoundManager.singleton != null)
		{
			// we play the background music.
			SoundManager.singleton.PlayBackgroundMusic(SoundManager.singleton.menuBackgroundMusic);
		}
		else
		{
			// otherwise, we throw an error and let the user know that the sound manager singleton isn't set.
			Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
		}
        // LevelManager.singleton must exist when this scene starts. If it is null, this throws
        // before SaveDataOnCloud runs.
        allStarsText.text = LevelManager.singleton.GetNumberOfStarsForAllLevels().ToString();
        totalScoreText.text = SaveSystemManager.GetTotalScore().ToString();
        // This runs on every entry to the menu scene, so the totals are resubmitted each time.
        SaveDataOnCloud();
    }


    /// <summary>
    /// Sends three totals, each to its leaderboard and to its achievement check, then saves the
    /// data to the cloud.
    /// </summary>
    public void SaveDataOnCloud()
    {
        /* Submit the player's all levels stars number. */
        int allLevelsStarsNumber = LevelManager.singleton.GetNumberOfStarsForAllLevels();
        // The stars total is recomputed over all levels, not read back from allStarsText.
        GooglePlayServices.AddScoreToLeaderboard(GPGSIds.leaderboard_stars, allLevelsStarsNumber);
        GooglePlayServices.StarsAchievementToUnlock(allLevelsStarsNumber);

        /* Submit the player's games played number. */
        int gamesPlayed = SaveSystemManager.GetNumberOfGamesPlayed();
        GooglePlayServices.AddScoreToLeaderboard(GPGSIds.leaderboard_games_played, gamesPlayed);
        GooglePlayServices.GamesPlayedAchievementToUnlock(gamesPlayed);
        /* Submit the player's score number. */
        int score = SaveSystemManager.GetTotalScore();
        GooglePlayServices.AddScoreToLeaderboard(GPGSIds.leaderboard_total_score, score);
        GooglePlayServices.ScoreAchievementToUnlock(score);

        // The cloud save comes last, after every leaderboard and achievement call has been issued.
        SaveSystemManager.SaveDataOnCloud();
    }
    public void CloseSyncDialog()
    {
        // This needs the GooglePlayServices instance to exist when the button is pressed.
        GooglePlayServices.instance.CloseSyncDialog();
    }

    /// <summary>
    /// This methods will set the references to the UI elements.
    /// You must call it after you initialize the gamePreferences singleton.
    /// </summary>
    public void InitializeUI()
	{
		// if the game preferences singleton isn't null.
		if (GamePreferences.singleton != null)
		{
			// we debug some warning and then, initialize the user interface.
			Debug.Log ("You have set the game preferences. We will set the UI based on them.");
				
			// first, we get the section about "number_of_games_played".
			if (numberOfGamesPlayedRectHolder != null)
			{
				// we set the active state to the one provided by the boolean ENABLE_GAMES_PLAYED_SECTION
				// from the GamePreferences.
				numberOfGamesPlayedRectHolder.gameObject.SetActive(GamePreferences.singleton.ENABLE_GAMES_PLAYED_SECTION);
			}
			else
			{
				// if we didn't set it in the inspector, we throw an error because we can't do that.
				Debug.LogError("Number of games played text is null. Please set it in the inspector.");
			}

			if (rateButton != null)
			{
				// set the rateButton
				rateButton.gameObject.SetActive(GamePreferences.singleton.ENABLE_RATE_BUTTON);
			}
			else
			{
				Debug.LogError ("Rate button is null. Please set it in the inspector.");
			}
			
			if (moreGamesButton != null)
			{
				// more games button.
				moreGamesButton.gameObject.SetActive(GamePreferences.singleton.ENABLE_MORE_GAMES_BUTTON);
			}
			else
			{
				Debug.LogError ("More games button is null. Please set it in the inspector");
			}
			
			// The sign in and sign out button is tied to the leaderboard flag.
			if (logoutButton != null)
			{
				// sign out / sign in button.
				logoutButton.gameObject.SetActive(GamePreferences.singleton.ENABLE_LEADERBOARD);
			}
			else
			{
				Debug.LogError ("Logout button is null. Please set it in the inspector");
			}
			
			if (removeAdsButton != null)
			{
				// enables the remove ads button.
				removeAdsButton.gameObject.SetActive(GamePreferences.singleton.ENABLE_IN_APP_PURCHASES);
			}
			else
			{
				Debug.LogError ("Logout button is null. Please set it in the inspector");
			}
			
			// This stays hidden regardless of ENABLE_IN_APP_PURCHASES.
			if (restorePurchasesButton != null)
			{
				// hides the restore purchases button.
				restorePurchasesButton.gameObject.SetActive(false);
			}
			else
			{
				Debug.LogError ("Restore purchases button is null. Please set it in the inspector");
			}

			// The email text is assigned only when this holder exists, even if contactEmailText
			// itself is set.
			if (contactEmailRectHolder != null)
			{
				// this will enable/disable the -contactUs- section based on the boolean 
				// ENABLE_SETTINGS_CONTACT_SECTION
				contactEmailRectHolder.gameObject.SetActive(GamePreferences.singleton.ENABLE_SETTINGS_CONTACT_SECTION);

				// then, if the contact email text component is set -which display the email-
				if (contactEmailText != null)
				{
					// we set the new value.
					contactEmailText.text = GamePreferences.singleton.SETTINGS_CONTACT_EMAIL;
				}
				else
				{
					// otherwise, we throw an error.
					Debug.LogError("Contact us email text is null. Set it in inspector.");
				}
			}
			else
			{
				// if the contact rect holder is null, we throw an error because the user didn't 
				// set a reference to it.
				Debug.LogError ("Contact email rect transform is null. Please set it in the inspector");
			}
		}
		else
		{
			// if the game preferences is null, we just throw a warning and inform the user
			// that we are going to use the default preferences.
			Debug.LogWarning("We have tried to initialize the user interfaces based on your preferences, but " +
				"you didn't start from the splash scene or you didn't create a GamePreferences.\n" +
				"We will use default settings.");
		}

		// we set the music ui state based on the current settings.
		if (SoundManager.singleton != null)
		{
			// Setting Toggle.isOn raises onValueChanged when the value changes, so listeners on
			// the toggle fire here too. Unlike the references above, musicToggle is not
			// null-checked and must be assigned.
			musicToggle.isOn = SoundManager.singleton.musicState;
		}

		// set some text values based on the current data.
		numberOfGamesPlayed.text = "Games played: " + SaveSystemManager.GetNumberOfGamesPlayed().ToString();
    }

    /// <summary>
    /// This method will be called by UI items on button click.
    /// It will go to the level select panel.
    /// </summary>
    public void UIButton_LevelSelect()
    {
        // The pages are rebuilt on every press, so the panel shows current level data each time it
        // opens.
        UpdateLevelsPanel();

		// if the sound manager singleton isn't null.
		if (SoundManager.singleton != null)
		{
			// we play the button click sound.
			SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
		}
		else
		{
			// otherwise, we just throw a warning.
			Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
		}
    }

	/// <summary>
	/// This method will be called by the UI elements on the button click.
	/// It will active the main menu panel from other panels.
	/// </summary>
	public void UIButton_BackToMainMenu()
	{
		// activate main menu panel.
		ActivatePanel(mainMenuPanel);

		// if the sound manager singleton isn't null.
		if (SoundManager.singleton != null)
		{
			// we play the button click sound.
			SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
		}
		else
		{
			// otherwise, we just throw a warning.
			Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
		}
	}

    /// <summary>
	/// This method will be called by UI items on button click.
	/// It will go to the settings panel.
	/// </summary>
	public void UIButton_GoToSettings()
	{
		// activate settings panel.
		ActivatePanel(settingPanel);

		// if the sound manager singleton isn't null.
		if (SoundManager.singleton != null)
		{
			// we play the button click sound.
			SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
		}
		else
		{
			// otherwise, we just throw a warning.
			Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
		}
	}

    public void UIButton_GoToProfile()
    {
        // activate profile panel.
        ActivatePanel(GooglePlayProfilePanel);
        // ProfileManage runs after the panel switch, so the profile panel is already active by
        // then.
        GooglePlayServices.instance.ProfileManage();

        // if the sound manager singleton isn't null.
        if (SoundManager.singleton != null)
		{
			// we play the button click sound.
			SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
		}
		else
		{
			// otherwise, we just throw a warning.
			Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
		}
    }

	/// <summary>
	/// This method will be called when the music status is changed.
	/// </summary>
	public void UIToggle_SetMusicState()
	{
		// if the sound manager isn't null, we change the music state and save it in the settings.
		if (SoundManager.singleton != null)
		{
			// we change the music state.
			SoundManager.singleton.UpdateMusicState(musicToggle.isOn);
		}
		else
		{
			// otherwise, we throw an error and inform the user.
			Debug.LogWarning("We have tried to set the sound state but the sound manager is null.");
		}
	}

	/// <summary>
	/// This method will be called by the UI things on the remove ads button click.
	/// </summary>
	public void UIButton_RemoveAds()
	{
		// we debug the buying of the product
		Debug.LogWarning("You have tried to buy a product evene if the current platform isn't supporting that.");
	}

	/// <summary>
	/// This method will be called by the UI elements on the button click.
	/// </summary>
	public void UIButton_RestorePurchases()
	{
	}

	/// <summary>
	/// This method will be called by the UI things on the rate button click.
	/// </summary>
	public void UIButton_Rate()
	{
		// if the sound manager singleton isn't null.
		if (SoundManager.singleton != null)
		{
			// we play the button click sound.
			SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
		}
		else
		{
			// otherwise, we just throw a warning.
			Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
		}

		// if the game preferences singleton isn't null, this means that we started from the
		// splash scenec. Normally, the game preferences singleton is supposed to be present
		// in all the scenes.
		if (GamePreferences.singleton != null)
		{
			// we are going to open the rate url address.
			Application.OpenURL(GamePreferences.singleton.URL_ANDROID_GAME);
		}
		else
		{
			// otherwise, we throw an error.
			Debug.LogError("You don't have the game preferences singleton in this scene." +
				" Please make sure that you start from the SplashScene. We will use the " +
				"default settings from GameSettings class.");
			// This fallback covers starting without the splash scene: the GameSettings URL is used
			// instead.
			Application.OpenURL(GameSettings.URL_ANDROID_GAME);
		}
	}

	/// <summary>
	/// This method will be called by the UI things on the more games button click.
	/// </summary>
	public void UIButton_MoreGames()
	{
		// if the sound manager singleton isn't null.
		if (SoundManager.singleton != null)
		{
			// we play the button click sound.
			SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
		}
		else
		{
			// otherwise, we just throw a warning.
			Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
		}

		// if the game preferences singleton isn't null, this means that we started from the
		// splash scenec. Normally, the game preferences singleton is supposed to be present
		// in all the scenes.
		if (GamePreferences.singleton != null)
		{
			// we are going to open the more games url address.
			Application.OpenURL(GamePreferences.singleton.URL_ANDROID_MORE_GAMES);
		}
		else
		{
			Debug.LogError("You don't have the game preferences singleton in this scene." +
				" Please make sure that you start from the SplashScene. We will use the " +
				"default settings from GameSettings class.");
			// The same fallback applies as for the rate URL.
			Application.OpenURL(GameSettings.URL_ANDROID_MORE_GAMES);
		}
	}

	/// <summary>
	/// This method will be called by the UI elements on the leaderboard item.
	/// It plays the button click sound and shows the leaderboard through GooglePlayServices.
	/// </summary>
	public void UIButton_Leaderboard()
	{
		// if the sound manager singleton isn't null.
		if (SoundManager.singleton != null)
		{
			// we play the button click sound.
			SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
		}
		else
		{
			// otherwise, we just throw a warning.
			Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
		}

		// if the google play services instance isn't null.
		if (GooglePlayServices.instance != null)
		{
			// we show the leaderboard.
			GooglePlayServices.instance.ShowLeaderboardUI();
		}
		else
		{
			// otherwise, we just debug something saying that we need to set up google play services
			// to do something like this.
			Debug.LogWarning("Google Play Services isn't present in this scene. We won't be able to show" +
				" the leaderboard.");
		}
	}

	/// <summary>
	/// This method will be called by UI elements on button click.
	/// It signs out of Play Games when signed in, otherwise it signs in.
	/// </summary>
	public void UIButton_Logout()
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated())
		{
			PlayGamesPlatform.Instance.SignOut();
		}
		else
		{
			GooglePlayServices.instance.SignIn();
		}
	}

    /// <summary>
    /// This method will be called by the UI elements on button click.
    /// It will quit the game and exit.
    /// </summary>
    public void UIButton_Quit()
    {
        // Application.Quit is ignored in the Unity editor.
        Application.Quit();
    }
    
    public void OpenFacebookPage()
    {
        Application.OpenURL("fb://page/100000000000000");
    }
        
    public void OpenZalteTroWebsite()
    {
        Application.OpenURL("http://www.game-studio.example");
    }
	#endregion

	#region UI_MANAGER_METHODS
	/// <summary>
	/// This methods will show the next panel.
	/// </summary>
	public void ActivatePanel(CustomUIPanel nextPanel)
	{
		// if the user doesn't want to let the user to select the same panel.
		if (!letUserChooseTheSamePanel)
		{
			// we check to see if the current panel is the same as the next panel.
			if (currentPanel == nextPanel)
			{
				// if they are the same, we don't go further.
				return;
			}
		}

		// if the refefence of the panel we want to swith to is null.
		if (nextPanel.panelContainer == null)
		{
			// we throw an error and break from the code.
			Debug.LogError("You didn't set the panel that you want to go to." +
				" Set it in inspector (Settings Panel, Main Menu Panel or Level Select Panel");
			// Returning here leaves currentPanel unchanged, so the old panel stays visible.
			return;
		}

		// if the panels transition is activated.
		if (enablePanelsTransitions)
		{
			#region GETTING_TRANSITION_POSITIONS
			// we get the transition start end positions based on the type of transition.
			Vector2 transitionStartPosition = Vector2.one, transitionEndPosition = Vector2.one;

			// we will set the start and end position based on the type of transition.
			switch (nextPanel.transitionType)
			{
				// in the case of from down to up.
			case TransitionType.FROM_DOWN_TO_UP:

				// we set the start position from the bottom of the screen (low y value) and the end
				// position at the normal position.
				transitionStartPosition = new Vector2 (0f, -1f);
				transitionEndPosition = new Vector2 (1f, 0f);

				// we exit the switch.
				break;

				// in the case of from up to down transition.
			case TransitionType.FROM_UP_TO_DOWN:

				// we set the start position from the upper side of the screen (y = 1f);
				transitionStartPosition = new Vector2 (0f, 1f);

				// and the end position is just 1 step lower than the normal one.
				transitionEndPosition = new Vector2 (1f, 2f);

				// we exit the switch.
				break;

				// in the case of from left to right transition.
			case TransitionType.FROM_LEFT_TO_RIGHT:

				// we set the start position from the left side.
				transitionStartPosition = new Vector2 (-1f, 0);

				// and the end position is back to the normal position.
				transitionEndPosition = new Vector2 (0, 1);

				// we exit the switch.
				break;

				// in the case of from right to left transition.
			case TransitionType.FROM_RIGHT_TO_LEFT:

				// we set the start position from the right side.
				transitionStartPosition = new Vector2 (1f, 0);

				// and the end position is back to the normal position.
				transitionEndPosition = new Vector2 (2, 1);

				// we exit the switch.
				break;

				// otherwise.
			default:
				// no transition positions are set.
				break;
			}

			// we will do the same but for the current ui element.
			Vector2 fromTransitionStartPosition = Vector2.one, fromTransitionEndPosition = Vector2.one;

			// we will set the start and end position based on the type of transition.
			switch (currentPanel.transitionType)
			{
				// in the case of from down to up.
			case TransitionType.FROM_DOWN_TO_UP:

				// we set the start position from the bottom of the screen (low y value) and the end
				// position at the normal position.
				fromTransitionStartPosition = new Vector2 (0f, -1f);
				fromTransitionEndPosition = new Vector2 (1f, 0f);

				// we exit the switch.
				break;

				// in the case of from up to down transition.
			case TransitionType.FROM_UP_TO_DOWN:

				// we set the start position from the upper side of the screen (y = 1f);
				fromTransitionStartPosition = new Vector2 (0f, 1f);

				// and the end position is just 1 step lower than the normal one.
				fromTransitionEndPosition = new Vector2 (1f, 2f);

				// we exit the switch.
				break;

				// in the case of from left to right transition.
			case TransitionType.FROM_LEFT_TO_RIGHT:

				// we set the start position from the left side.
				fromTransitionStartPosition = new Vector2 (-1f, 0);

				// and the end position is back to the normal position.
				fromTransitionEndPosition = new Vector2 (0, 1);

				// we exit the switch.
				break;

				// in the case of from right to left transition.
			case TransitionType.FROM_RIGHT_TO_LEFT:

				// we set the start position from the right side.
				fromTransitionStartPosition = new Vector2 (1f, 0);

				// and the end position is back to the normal position.
				fromTransitionEndPosition = new Vector2 (2, 1);

				// we exit the switch.
				break;

				// otherwise.
			default:
				// no transition positions are set.
				break;
			}
			#endregion

			#region TRANSITIONS
			// we hide the current panel
			currentPanel.panelContainer.gameObject.SetActive(false);

			// and show the nextPanel
			nextPanel.panelContainer.gameObject.SetActive(true);

			// then, we set the current panel to the next panel.
			currentPanel = nextPanel;
			#endregion
		}
		else
		{	
			// we hide the current panel
			currentPanel.panelContainer.gameObject.SetActive(false);
			
			// and show the nextPanel
			nextPanel.panelContainer.gameObject.SetActive(true);
			
			// then, we set the current panel to the next panel.
			currentPanel = nextPanel;

		}
	}
	#endregion

	/// <summary>
	/// Rebuilds every page: it clears each parent's old elements, fills it with up to ten levels
	/// and then shows the level select panel.
	/// </summary>
	private void UpdateLevelsPanel()
    {
        for (int i = 0; i < levelUIElementParent.Length; i++)
        {
            // if the references to the level ui element parents is still here.
            if (levelUIElementParent[i] != null)
            {
                // we remove all the content of this parent.
                foreach (Transform item in levelUIElementParent[i].transform)
                {
                    // Destroy is deferred to the end of the frame, so destroying children while
                    // iterating the transform is allowed. The old elements still exist until then.
                    Destroy(item.gameObject);
                }

                // we get all levels from the level manager.
                List<Level> levels = LevelManager.singleton.levels;

                // we instatiate one level ui element per level.
                if (levelUIElementPrefab != null)
                {
                    // number of levels shown on one page.
                    const int levelsPerPage = 10;

                    // For example, 25 levels over three parents give pages of 10, 10 and 5. A page
                    // beyond the last level stays empty.
                    for (int j = 0; j < levelsPerPage; j++)
                    {
                        // Page i starts at level i*10, so page 2, slot 4 is level 24.
                        int globalLevelIndex = i * levelsPerPage + j;
                        // globalLevelIndex is always below (i+1)*10, so the modulo leaves it
                        // unchanged: 24 % 30 = 24.
                        int localLevelIndex = globalLevelIndex % ((i + 1) * levelsPerPage);

                        // make sure we don't overflow the levels array
                        if (localLevelIndex < levels.Count)
                        {
                            // The element is created at the origin, and SetUpLevelUIElement
                            // receives the page parent to attach it to.
                            LevelUIElement levelUIElement = Instantiate(levelUIElementPrefab, Vector3.zero, Quaternion.identity);
                            // Each element gets its level, its index and LevelManager.SelectLevel
                            // as its click callback.
                            levelUIElement.SetUpLevelUIElement(levels[localLevelIndex], localLevelIndex,
                                LevelManager.singleton.SelectLevel, levelUIElementParent[i].transform);
                        }
                    }
                    // after all the levels are loaded into the parents, activate the new panel
                    ActivatePanel(levelSelectPanel);
                }
                else
                {
                    // Without a prefab the panel is never activated, so the button only plays its
                    // sound.
                    Debug.LogError("You haven't set the level ui element prefab.\n" +
                        "Please make sure that you do that in the MenuSceneUIController.");
                }
            }
            else
            {
                // A missing parent skips only that page. The other pages still build.
                Debug.LogError("You haven't set a parent for levels ui element!\n" +
                    "We won't show the level select panel.");
            }
        }
    }

    /// <summary>
    /// Expects "right" or "left", matched case-sensitively. Any other string hides every page and
    /// leaves pageNum as it is.
    /// </summary>
    public void NavigateList(string direction)
    {
        // The page count comes from the parents array, not from the number of levels.
        int totalSets = levelUIElementParent.Length;
        foreach (var item in levelUIElementParent)
        {
            // Every page is hidden first, so at most one is visible after the move.
            item.transform.gameObject.SetActive(false);
        }

        if (direction == "right")
        {
            // pageNum starts at 0 and is not reset when the level select panel is rebuilt.
            pageNum++;
            // The arrows below are hidden at either end, which keeps presses within 0 to
            // totalSets-1.
            levelUIElementParent[pageNum].transform.gameObject.SetActive(true);
        }
        else if (direction == "left")
        {
            pageNum--;
            levelUIElementParent[pageNum].transform.gameObject.SetActive(true);
        }

        // On the first page only forward is possible.
        if(pageNum == 0)
        {
            leftArrow.gameObject.SetActive(false);
            rightArrow.gameObject.SetActive(true);
        }
        else if(pageNum == totalSets-1 )
        {
            // On the last page only back is possible.
            leftArrow.gameObject.SetActive(true);
            rightArrow.gameObject.SetActive(false);
        }
        else
        {
            leftArrow.gameObject.SetActive(true);
            rightArrow.gameObject.SetActive(true);
        }

        // The background follows the page, so page 1 uses levelListImageBackground[1].
        imageBackground.GetComponent<Image>().sprite = levelListImageBackground[pageNum];
    }
}

/// <summary>
/// This class will store a cummon form for a panel.
/// I am using this class to store a common form for all the panels on the scene.
/// The idea is to set a panel container -with that transition duration and transition type
/// and when the user wants to go to next panel, we check to see it we need to add a transition
/// or not.
/// </summary>
[System.Serializable]
public class CustomUIPanel
{
	/// <summary>
	/// This is the container for the panel.
	/// We are going to disable/enable the panels while switching) from what I use to call container to a new one.
	/// I store this variable as a RectTransform because I am using the UI system from Unity3D.
	/// </summary>
	public RectTransform panelContainer;

	/// <summary>
	/// Variable used for transition.
	/// This is the duration that the transition will be performed in.
	/// </summary>
	public float transitionDuration = 1f;

	/// <summary>
	/// This is the type of transition that you would like to perform.
	/// </summary>
	public TransitionType transitionType = TransitionType.FROM_UP_TO_DOWN;

}
