/*
 * Builds, in code, every scene the play example can load. Register maps each scene name to a
 * builder, and Game.Start calls it before it loads any scene by name. The splash builder creates
 * the managers meant to outlive scene loads. The menu and level builders create cameras, physics
 * bodies and UI objects, store each one in the inspector field of the controller that reads it,
 * and join each button or toggle to a handler. Every UI object starts from Panel, and Label,
 * Button and Toggle add one component on top of it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code the way the Unity project's scene files would hold them: each object
/// with the inspector references its scripts read, and each button joined to the method the scene
/// would join it to. The art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
	public const string SPLASH_SCENE = "SplashScene";
	/// <summary>
	/// The order here is the play order: BuildSplash copies this array into the level settings, so
	/// Level1 is level index 0.
	/// </summary>
	public static readonly string[] LEVEL_SCENES = { "Level1", "Level2", "Level3" };

	public static void Register()
	{
		Engine.RegisterScene(SPLASH_SCENE, BuildSplash);
		Engine.RegisterScene(GameSettings.MENU_SCENE, BuildMenu);
		// The two flags select the variant: Level1 has neither, Level2 has the rotating launcher,
		// and Level3 has the explosive barrel.
		Engine.RegisterScene(LEVEL_SCENES[0], () => BuildLevel(false, false));
		Engine.RegisterScene(LEVEL_SCENES[1], () => BuildLevel(true, false));
		Engine.RegisterScene(LEVEL_SCENES[2], () => BuildLevel(false, true));
	}

	// The objects that live across scenes.
	static void BuildSplash()
	{
		// The sign out / sign in button shows only with the leaderboard enabled.
		new GameObject("GamePreferences").AddComponent<GamePreferences>().ENABLE_LEADERBOARD = true;

		// The list field starts empty, so AddRange leaves exactly the three level names, in array
		// order.
		var levelSettings = ScriptableObject.CreateInstance<LevelSettingsScriptableObject>();
		levelSettings.splashSceneString = SPLASH_SCENE;
		levelSettings.menuSceneString = GameSettings.MENU_SCENE;
		levelSettings.levelsScenesStringList.AddRange(LEVEL_SCENES);
		new GameObject("LevelManager").AddComponent<LevelManager>().levelSettings = levelSettings;

		var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		// Two sources on one object keep them apart: musicSource loops the music, and
		// soundFXSource plays one-shot effects without replacing the music clip.
		sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
		sound.soundFXSource = sound.gameObject.AddComponent<AudioSource>();
		// GetFields with no flags returns the public fields. Every AudioClip field (two music
		// clips and five effects) gets a clip named after the field, so none of them is left null.
		foreach (var field in typeof(SoundManager).GetFields())
		{
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(sound, new AudioClip(field.Name));
			}
		}

		// Needs no references: its placement ids keep their field defaults.
		new GameObject("AdsManager").AddComponent<AdsManager>();

		var fade = new GameObject("FadeScreenManager").AddComponent<FadeScreenManager>();
		fade.enableFade = true;
		// The fade image is handed to Engine.Prefab, and fadeImage holds the FadeImageUI of the
		// object it returns.
		fade.fadeImage = Engine.Prefab(new GameObject("FadeImage", typeof(RectTransform), typeof(FadeImageUI))).GetComponent<FadeImageUI>();
	}

	static void BuildMenu()
	{
		// Scenery: the camera pans towards the origin, the planet turns, the spider walks along x.
		Camera("Main Camera", new Vector3(0f, 1f, -10f)).gameObject.AddComponent<LorvoNia.ELMEVEX_CameraMovement>();
		new GameObject("Planet").AddComponent<SimpleRotateableObject>();
		// Euler (0, 90, 0) turns forward (0, 0, 1) into (1, 0, 0), so the spider faces along x.
		new GameObject("Spider").AddComponent<SpiderController>().transform.rotation = Quaternion.Euler(0f, 90f, 0f);

		new GameObject("EventSystem", typeof(EventSystem));
		Transform canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform;
		var menu = new GameObject("MenuSceneController").AddComponent<MenuSceneController>();
		var play = new GameObject("GooglePlayServices").AddComponent<GooglePlayServices>();

		RectTransform main = Panel(canvas, "MainMenuPanel", false);
		menu.mainMenuPanel = new CustomUIPanel { panelContainer = main };
		// Buttons whose result is not stored are reached only through their handlers, for example
		// by name from Game.Click.
		Button(main, "LevelSelectButton", menu.UIButton_LevelSelect);
		Button(main, "SettingsButton", menu.UIButton_GoToSettings);
		Button(main, "ProfileButton", menu.UIButton_GoToProfile);
		Button(main, "LeaderboardButton", menu.UIButton_Leaderboard);
		menu.rateButton = Button(main, "RateButton", menu.UIButton_Rate);
		menu.moreGamesButton = Button(main, "MoreGamesButton", menu.UIButton_MoreGames);
		menu.allStarsText = Label(main, "AllStarsText", "");
		menu.totalScoreText = Label(main, "TotalScoreText", "");

		RectTransform levelSelect = Panel(canvas, "LevelSelectPanel", true);
		menu.levelSelectPanel = new CustomUIPanel { panelContainer = levelSelect };
		menu.imageBackground = Panel(levelSelect, "PageBackground", true);
		// One background sprite per page; it matches the two page parents built below.
		menu.levelListImageBackground = new[] { new Sprite("Page1Background"), new Sprite("Page2Background") };
		menu.levelUIElementParent = new LayoutGroup[2];
		for (int i = 0; i < menu.levelUIElementParent.Length; i++)
		{
			menu.levelUIElementParent[i] = Panel(levelSelect, "Page" + (i + 1), false).gameObject.AddComponent<LayoutGroup>();
			// Only Page1 starts active, and the left arrow starts hidden because no page comes
			// before the first.
			menu.levelUIElementParent[i].gameObject.SetActive(i == 0);
		}
		// The lambdas pass the direction that NavigateList takes, since a UnityAction takes no
		// argument.
		menu.leftArrow = Button(levelSelect, "LeftArrow", () => menu.NavigateList("left")).transform;
		menu.leftArrow.gameObject.SetActive(false);
		menu.rightArrow = Button(levelSelect, "RightArrow", () => menu.NavigateList("right")).transform;
		Button(levelSelect, "BackButton", menu.UIButton_BackToMainMenu);
		menu.levelUIElementPrefab = LevelButtonPrefab();

		RectTransform settings = Panel(canvas, "SettingsPanel", true);
		menu.settingPanel = new CustomUIPanel { panelContainer = settings };
		// The Toggle helper starts on, which matches the music state SoundManager reads when
		// nothing is saved.
		menu.musicToggle = Toggle(settings, "MusicToggle", menu.UIToggle_SetMusicState);
		menu.contactEmailRectHolder = Panel(settings, "ContactSection", false);
		menu.contactEmailText = Label(menu.contactEmailRectHolder, "ContactEmailText", "");
		menu.numberOfGamesPlayedRectHolder = Panel(settings, "GamesPlayedSection", false);
		menu.numberOfGamesPlayed = Label(menu.numberOfGamesPlayedRectHolder, "GamesPlayedText", "");
		menu.removeAdsButton = Button(settings, "RemoveAdsButton", menu.UIButton_RemoveAds);
		menu.restorePurchasesButton = Button(settings, "RestorePurchasesButton", menu.UIButton_RestorePurchases);
		menu.logoutButton = Button(settings, "LogoutButton", menu.UIButton_Logout);
		Button(settings, "FacebookButton", menu.OpenFacebookPage);
		Button(settings, "WebsiteButton", menu.OpenZalteTroWebsite);
		Button(settings, "QuitButton", menu.UIButton_Quit);
		Button(settings, "BackButton", menu.UIButton_BackToMainMenu);

		// MenuSceneController.Start leaves the profile panel as the scene saved it: hidden.
		RectTransform profile = Panel(canvas, "ProfilePanel", true);
		// Deactivated after its children are added, so it is already hidden when the scene starts.
		profile.gameObject.SetActive(false);
		menu.GooglePlayProfilePanel = new CustomUIPanel { panelContainer = profile };
		play.SignInButton = Button(profile, "SignInButton", play.SignIn).transform;
		play.LeaderboardButton = Button(profile, "ShowLeaderboardsButton", play.ShowLeaderboardUI).transform;
		play.AchievementsButton = Button(profile, "ShowAchievementsButton", play.ShowAchievementsUI).transform;
		Button(profile, "SavedGamesButton", play.ShowSelectUI);
		Button(profile, "BackButton", menu.UIButton_BackToMainMenu);
		play.LoginText = Label(profile, "LoginText", "Not logged in");
		play.GooglePlayText = Label(profile, "GooglePlayText", "Sign in to Play Games");
		play.SyncText = Label(profile, "SyncText", "");
		play.SignInEnabled = new Sprite("SignInEnabled");
		play.LeaderboardEnabled = new Sprite("LeaderboardEnabled");
		play.AchievementsEnabled = new Sprite("AchievementsEnabled");

		// Hidden until SaveSystemManager.LoadDataFromCloud activates it after a cloud save is
		// restored.
		RectTransform sync = Panel(canvas, "CloudSyncPanel", true);
		sync.gameObject.SetActive(false);
		play.CloudSyncPanel = sync;
		Label(sync, "CloudSyncText", "Your progress was loaded from the cloud.");
		Button(sync, "CloseSyncButton", menu.CloseSyncDialog);
	}

	// The prefab that MenuSceneController instantiates once per level on a page.
	static LevelUIElement LevelButtonPrefab()
	{
		// Built with no parent and no listener, because SetUpLevelUIElement reparents each copy
		// and adds its own click handler.
		Button button = Button(null, "LevelButton", null);
		LevelUIElement element = button.gameObject.AddComponent<LevelUIElement>();
		element.levelButton = button;
		element.levelNumberText = Label(button.transform, "LevelNumberText", "");
		// Three stars, one per star a level can hold: with starsObtained = 2, SetUpLevelUIElement
		// shows Star1 and Star2 and hides Star3.
		element.starsImages = new Image[3];
		for (int i = 0; i < element.starsImages.Length; i++)
		{
			// Panel with image true adds the Image that GetComponent finds here.
			element.starsImages[i] = Panel(button.transform, "Star" + (i + 1), true).GetComponent<Image>();
		}
		element.lockedImage = Panel(button.transform, "Lock", true);
		Engine.Prefab(button.gameObject);
		return element;
	}

	/// <summary>
	/// A level: the camera at (0, 2, 0) looks along z at a target resting on a platform 12 units
	/// away, 2 units above the ground. The rotating level turns a launcher towards each tap; the
	/// explosive level has a barrel beside the target.
	/// </summary>
	static void BuildLevel(bool hasObjectToRotate, bool hasExplosive)
	{
		// Worked layout: the ground's top is at y = 0 (centre -0.5, height 1), and the platform
		// spans y = 1 to 2. The unit target, centred at 2.5, therefore rests on the platform. The
		// platform's x range -2..2 holds both the target at x = -1 and the barrel at x = 1.
		Camera camera = Camera("Main Camera", new Vector3(0f, 2f, 0f));
		var manager = new GameObject("GameplayManager").AddComponent<GameplayManager>();
		manager.mainCamera = camera;

		Transform start = new GameObject("ProjectileStartPoint").transform;
		// SetParent with false keeps local values, so localPosition is set after each reparenting.
		// Here the start point sits half a unit below and ahead of the camera, at (0, 1.5, 0.5) in
		// world space.
		start.SetParent(camera.transform, false);
		start.localPosition = new Vector3(0f, -0.5f, 0.5f);
		if (hasObjectToRotate)
		{
			manager.hasObjectToRotate = true;
			manager.objectToRotate = new GameObject("Launcher").transform;
			manager.objectToRotate.position = new Vector3(0f, 1.5f, 0.5f);
			// The launcher stands where the camera-held start point stood. Reparented with local
			// (0, 0, 0.5), the start point sits half a unit ahead of the launcher and turns with
			// it.
			start.SetParent(manager.objectToRotate, false);
			start.localPosition = new Vector3(0f, 0f, 0.5f);
		}
		// Assigned after the branch, so the field holds whichever parent the start point ended up
		// with.
		manager.projectileStartPoint = start;

		Projectile projectile = Body<Projectile>("Projectile", GameSettings.PROJECTILE_TAG, Vector3.zero, Vector3.one * 0.3f);
		// The manager keeps the Projectile of the object that Engine.Prefab returns, not the one
		// built just above.
		manager.projectile = Engine.Prefab(projectile.gameObject).GetComponent<Projectile>();

		Body<Collider>("Ground", GameSettings.GROUND_TAG, new Vector3(0f, -0.5f, 12f), new Vector3(200f, 1f, 200f));
		Body<Obstacle>("Platform", GameSettings.OBSTACLE_TAG, new Vector3(0f, 1.5f, 12f), new Vector3(4f, 1f, 2f));
		// The target moves to x = -1 in the explosive level to leave room for the barrel.
		manager.target = Body<Target>("Target", "Untagged", new Vector3(hasExplosive ? -1f : 0f, 2.5f, 12f), Vector3.one);
		if (hasExplosive)
		{
			Obstacle barrel = Body<Obstacle>("ExplosiveBarrel", GameSettings.OBSTACLE_TAG, new Vector3(1f, 2.5f, 12f), Vector3.one);
			barrel.obstacleType = ObstacleType.EXPLOSIVE;
			barrel.explosionParticlePrefab = Engine.Prefab(new GameObject("Explosion")).transform;
		}

		new GameObject("EventSystem", typeof(EventSystem));
		Transform canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform;
		// The controller sits on the canvas itself rather than on an object of its own.
		var ui = canvas.gameObject.AddComponent<GameplayUIController>();

		ui.tutorialPanel = Panel(canvas, "TutorialPanel", true);
		Label(ui.tutorialPanel, "TutorialText", "Tap to shoot. Knock the target off its platform onto the ground.");
		Button(ui.tutorialPanel, "CloseTutorialButton", ui.UIButton_CloseTutorial);

		ui.gameHudPanel = Panel(canvas, "HudPanel", false);
		ui.numberOfCurrentLevel = Label(ui.gameHudPanel, "LevelText", "");
		ui.numberOfProjectileLeftText = Label(ui.gameHudPanel, "ShotsLeftText", "");
		// Widening anchorMin from the corner (1, 1) to (0.9, 0.9) gives the pause button the
		// top-right tenth of the canvas on each axis. It is the only button in this file that is
		// widened.
		Button(ui.gameHudPanel, "PauseButton", ui.UIButton_PauseGame).GetComponent<RectTransform>().anchorMin = new Vector2(0.9f, 0.9f);

		ui.gamePausePanel = Panel(canvas, "PausePanel", true);
		ui.gamePausePanel.gameObject.SetActive(false);
		ui.musicToggle = Toggle(ui.gamePausePanel, "MusicToggle", ui.UIToggle_SetMusicState);
		Button(ui.gamePausePanel, "ResumeButton", ui.UIButton_ResumeGame);

		ui.gameOverPanel = Panel(canvas, "GameOverPanel", false);
		ui.gameOverPanel.gameObject.SetActive(false);
		// The only child of this panel that has an Image, so it is the part of the panel that
		// catches taps.
		Panel(ui.gameOverPanel, "GameOverPanelHolder", true);
		ui.gameOverText = Label(ui.gameOverPanel, "GameOverText", "");
		ui.scoreText = Label(ui.gameOverPanel, "ScoreText", "");
		ui.starsHolder = Panel(ui.gameOverPanel, "StarsHolder", false);
		ui.firstStarImage = Panel(ui.starsHolder, "Star1", true).GetComponent<Image>();
		ui.secondStarImage = Panel(ui.starsHolder, "Star2", true).GetComponent<Image>();
		ui.thirdStarImage = Panel(ui.starsHolder, "Star3", true).GetComponent<Image>();
		ui.comingSoon = Label(ui.gameOverPanel, "ComingSoonText", "More levels coming soon").transform;
		ui.continueButton = Button(ui.gameOverPanel, "ContinueButton", ui.UIButton_ContinueGame);
		ui.nextLevelButton = Button(ui.gameOverPanel, "NextLevelButton", ui.UIButton_NextLevel);
		Button(ui.gameOverPanel, "RetryButton", ui.UIButton_RetryGame);
		Button(ui.gameOverPanel, "MenuButton", ui.UIButton_GoToMenu);
		ui.rateButton = Button(ui.gameOverPanel, "RateButton", ui.UIButton_RateGame);
		ui.gameWinSprite = new Sprite("GameWon");
		ui.gameLoseSprite = new Sprite("GameLost");
	}

	static Camera Camera(string name, Vector3 position)
	{
		// The MainCamera tag is the one Unity's Camera.main looks up.
		var camera = new GameObject(name, typeof(Camera)) { tag = "MainCamera" };
		camera.transform.position = position;
		return camera.GetComponent<Camera>();
	}

	// A physics object: the component's required Collider is a box of that size.
	static T Body<T>(string name, string tag, Vector3 position, Vector3 size) where T : Component
	{
		// The tag is set before the component is added. For T = Collider the added component is
		// itself the box that gets the size.
		var body = new GameObject(name) { tag = tag };
		body.transform.position = position;
		T component = body.AddComponent<T>();
		body.GetComponent<Collider>().size = size;
		return component;
	}

	// A UI rectangle over the whole parent; one with an Image catches the taps that fall on it.
	static RectTransform Panel(Transform parent, string name, bool image)
	{
		var panel = new GameObject(name, typeof(RectTransform));
		// A null parent leaves the object at the scene root, as with the level button prefab.
		panel.transform.SetParent(parent, false);
		if (image)
		{
			// Each image gets a placeholder sprite named after its panel.
			panel.AddComponent<Image>().sprite = new Sprite(name);
		}
		return (RectTransform)panel.transform;
	}

	static Text Label(Transform parent, string name, string text)
	{
		Text label = Panel(parent, name, false).gameObject.AddComponent<Text>();
		label.text = text;
		return label;
	}

	// A button whose rectangle is a point at the top right corner until the scene widens it, so it
	// catches only the taps that the scene places on it.
	static Button Button(Transform parent, string name, UnityAction onClick)
	{
		RectTransform rect = Panel(parent, name, true);
		rect.anchorMin = Vector2.one;
		Button button = rect.gameObject.AddComponent<Button>();
		// A null handler is allowed, for the prefab button whose listener is added per copy.
		if (onClick != null)
		{
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	static Toggle Toggle(Transform parent, string name, UnityAction onValueChanged)
	{
		Toggle toggle = Panel(parent, name, true).gameObject.AddComponent<Toggle>();
		// Set before the listener is added, so turning the toggle on here never calls the handler.
		// The listener ignores the new value and calls the parameterless handler.
		toggle.isOn = true;
		toggle.onValueChanged.AddListener(on => onValueChanged());
		return toggle;
	}
}
