using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that drives the HUD, pause, tutorial and game-over panels. GameplayManager calls into
/// it.
/// </summary>
public class GameplayUIController : MonoBehaviour {
	//Tutorial
	//========
	[Header("TUTORIAL PANEL")]
	public RectTransform tutorialPanel;

	[Space(25f)]
	[Header("Game Pause UI")]
	//game pause
	//==========
	public RectTransform gamePausePanel;
	public Toggle musicToggle;

	//holder hud panel in game
	//========================
	[Space(25f)]
	[Header("Game hud UI")]
	public RectTransform gameHudPanel;
	public Text numberOfProjectileLeftText;
	public Text numberOfCurrentLevel;

	//holder gameover panel
	//=====================
	[Space(25f)]
	[Header("Game over UI")]
	public RectTransform gameOverPanel;
	public Text gameOverText;
	public Button nextLevelButton;
	public Button rateButton;
	public Button continueButton;
	public RectTransform starsHolder;
	public Sprite gameWinSprite;
	public Sprite gameLoseSprite;
	public Text scoreText;


	[Space(20f),Header("Stars")]
	public Image firstStarImage;
	public Image secondStarImage;
	public Image thirdStarImage;

	List<Image> starsImagesList = new List<Image>();

	[Space(20f),Header("Game lost/won string")]
	public string gameLostString = "Y O U  L O S T";
	public string gameWonString = "G O O D  J O B";
	public string gameCompletedString = "G A M E  C O M P L E T E";

	public Transform comingSoon;

	//singleton <==
	//=============
	public static GameplayUIController singleton { get; private set; }
	
	//Awake
	//=====
	void Awake(){
		// A duplicate is destroyed immediately, so only the first instance in the scene keeps the
		// singleton.
		if (singleton == null)
			singleton = this;
		else
			DestroyImmediate (this.gameObject);

		//add each star to stars list
		//==========================
		starsImagesList.Clear();
		// The order in this list must match the star order, because the stars are switched on by
		// index, from the first up to numberOfStars.
		starsImagesList.Add(firstStarImage);
		starsImagesList.Add(secondStarImage);
		starsImagesList.Add(thirdStarImage);

	}

	void Start () 
	{
		//Initially activate the game hud in UI
		if (GameplayManager.singleton.everythingSet) {
			gameHudPanel.gameObject.SetActive (true);
			gameOverPanel.gameObject.SetActive (false);
		}

		if (LevelManager.singleton != null) {
			int levelToShow = LevelManager.singleton.currentLevelIndex + 1;
			numberOfCurrentLevel.text = "Level "+levelToShow;
		}
	}

	//reset all the panels to what they should be at the start of the game
	//====================================================================
	public void ResetPanels()
	{
		// Replays Start to bring back the HUD after a continue. The level label is written again,
		// which is harmless.
		Start ();
	}

	//enable/disable tutorial
	//=======================
	public void SetTutorialPanel(bool state)
	{
		tutorialPanel.gameObject.SetActive (state);
	}

	//update the number of projectile left text <=== called by GameplayManager
	//=======================================
	public void UpdateNumberOfProjectilesText (int value)
	{
		numberOfProjectileLeftText.text = value.ToString ();
	}


	//update gameover panel
	//=====================
	public void UpdateGameOverPanel(bool gameWon, int numberOfStars, int levelScore)
	{
		// The "coming soon" marker is hidden first and shown again only on the last level once it
		// is finished and won.
		comingSoon.gameObject.SetActive (false);

		//set the gameover panel
		//======================
		gameHudPanel.gameObject.SetActive (false);
		gameOverPanel.gameObject.SetActive (true);


		//write text, depending if we have won or lost
		//============================================
		gameOverText.text = (gameWon==true)? gameWonString: gameLostString;

		// Continue and rate need a connection. Below, continue also needs the lost-and-not-continued
		// rule.
		continueButton.interactable = rateButton.interactable =
			Utilities.CheckIfInternetConnection ();
		// This is provisional. When a LevelManager exists, it is overridden below by whether the
		// current level is recorded as finished.
		nextLevelButton.interactable = gameWon;

		scoreText.text = "Score: "+levelScore;

		starsHolder.gameObject.SetActive (gameWon);


		//update starts images
		//====================
		if (starsImagesList.Count > 0) {
			//first we need to disable all stars images
			//=========================================
			for (int i = 0; i < starsImagesList.Count; i++) {
				starsImagesList [i].gameObject.SetActive (false);
			}
			//then we need to activate only the number of stars we've won.
			//============================================================
			for (int i = 0; i <numberOfStars; i++) {
				// numberOfStars must stay within 0 to 3, the size of the list, or this indexing
				// throws.
				starsImagesList [i].gameObject.SetActive (true);
			}
		}


		//the continue button is usable only if we lost the game and haven't continued yet
		//================================================================
		continueButton.interactable &= (GameplayManager.singleton.continuedGame == false && gameWon == false);


		//only display continue button if unity ads are enabled
		//and rate button if it is enabled in the preferences
		//=============================================================
		if (GamePreferences.singleton != null) 
		{
			continueButton.gameObject.SetActive (GamePreferences.singleton.ENABLE_UNITY_ADS);

			rateButton.gameObject.SetActive (
				GamePreferences.singleton.ENABLE_RATE_BUTTON
			);
		} else {
			Debug.LogError (
				"We couldn't find the GamePreferences. Either you didn't start from the SplashScene, where it initializes, " 
				+ "either you didn't create one.\nWe will use our default values.");
			
		}


		if (LevelManager.singleton != null) {
			
			bool isLevelFinished = LevelManager.singleton.CheckIfCurrentLevelIsFinished ();
			nextLevelButton.interactable = isLevelFinished;

			//if the next level button is the last level, then
			//we can't go anymore, we have finished the game.
			//===============================================
			bool isLastLevel = LevelManager.singleton.CheckIfCurrentLevelIsLastLevel ();
			// On the last level the next button is hidden entirely rather than just disabled.
			nextLevelButton.gameObject.SetActive (!isLastLevel);

			//do we need to display the game completed string?
			//================================================
			if (isLevelFinished && gameWon && isLastLevel) {
				gameOverText.text = gameCompletedString;
				comingSoon.gameObject.SetActive (true);
			}
		}

		continueButton.gameObject.SetActive (continueButton.gameObject.activeSelf);

		//setting the panel image
		//=======================
		foreach (RectTransform child in gameOverPanel) {
			// The panel background is found by the child's name. Renaming that object in the scene
			// silently stops the sprite from swapping.
			if (child.name == "GameOverPanelHolder") {
				if (gameWon) {
					child.GetComponent<Image> ().sprite = gameWinSprite;
				} else {
					child.GetComponent<Image> ().sprite = gameLoseSprite;
				}
			} 
		}

	}

	//when player clicks on the continue game button, reward him.
	//===========================================================
	public void UIButton_ContinueGame()
	{
		if (AdsManager.singleton != null) {
			// The ad manager decides the reward. Continuing is expected to come back through
			// GameplayManager.ContinueGame.
			AdsManager.singleton.UNITY_ADS_ShowRewardedVideo_To_Continue_Game ();
		} else {
			Debug.LogError ("You have tried to show an ad without the AdsManager in scene.");
		}

		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.buttonClickSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}
	}

	//when player clicks on the replay button
	//here we restart the game, on the same level he was playing
	//==========================================================
	public void UIButton_RetryGame()
	{
		GameplayManager.singleton.RetryGame ();

		//play sound
		//==========
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.buttonClickSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}
	}

	//when player clicks on menu button
	//he will go back to menu
	//========================================
	public void UIButton_GoToMenu()
	{
		GameplayManager.singleton.GoToMenu ();

		//play sound
		//==========
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.buttonClickSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}
	}

	//when player clicks on rate game button
	//he will go to the rate game url
	//=========================================
	public void UIButton_RateGame()
	{
		if (GamePreferences.singleton != null) {
			Application.OpenURL (GamePreferences.singleton.URL_ANDROID_GAME);
		} else {
			Debug.LogError ("You don't have the game preferences singleton in this scene. Please make sure that you start from the SplashScene. We will use the default settings from GameSettings class.");
			Application.OpenURL (GameSettings.URL_ANDROID_GAME);
		}

		//play sound
		//==========
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.buttonClickSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}
	}

	/**
	 * you would get here only after you have won a level.
	 */ 
	public void UIButton_NextLevel()
	{
		//we don't want the button to be used multiple time.
		nextLevelButton.interactable = false;

		//play sound
		//==========
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.buttonClickSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}

		if (LevelManager.singleton != null) {
			LevelManager.singleton.SelectLevel (LevelManager.singleton.currentLevelIndex + 1);
		} else {
			Debug.LogError ("You can't continue with the next level if you aren't coming from the menu scene.");
		}
		Debug.Log ("Next level button pressed");
	}

	/**
	 * method called when we click on close in tutorial panel
	 */ 
	public void UIButton_CloseTutorial()
	{
		tutorialPanel.gameObject.SetActive (false);

		GameplayManager.singleton.SetTutorialOff ();

		//play sound
		//==========
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.buttonClickSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}
	}

	//method used to pause the game
	//=============================
	public void UIButton_PauseGame()
	{
		
		if (SoundManager.singleton != null) {
			// The toggle is synced before the panel shows, so that showing it does not flip the
			// stored music state.
			musicToggle.isOn = SoundManager.singleton.musicState;
		}

		gamePausePanel.gameObject.SetActive (true);

		//set the tutorial on so the user won't be able
		//to shoot in the game.
		GameplayManager.singleton.SetTutorialOn();
	} 

	//resuming the game
	//=================
	public void UIButton_ResumeGame()
	{
		gamePausePanel.gameObject.SetActive (false);

		GameplayManager.singleton.SetTutorialOff ();
	}

	/* Method called on toggling On or Off the music state
	 */
	public void UIToggle_SetMusicState()
	{
		if (SoundManager.singleton != null) {
			SoundManager.singleton.UpdateMusicState (musicToggle.isOn);
		} else {
			Debug.LogWarning ("We have tried to set the sound state but the sound manager is null.");
		}
	}

}//=== end class GameplayUIController
