using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// A level, from the player's input to the result, played with the start's commands.
public class GameplayTests
{
	/// <summary>
	/// Hit is a screen point that knocks the target down on levels one and two. Miss, lower left,
	/// never wins.
	/// </summary>
	const string Hit = "tap 400 400", Miss = "tap 100 550";

	// Starts the game and plays up to that level, winning each one before it.
	static void PlayTo(int level)
	{
		Host.Start();
		// The tutorial has to be closed first, because a tap while it is open launches nothing and
		// leaves the shots at 3.
		Host.Run("click LevelSelectButton", "click LevelButton 1", "click CloseTutorialButton");
		for (int i = 1; i < level; i++)
		{
			// The wait lets the target fall and the result panel appear, so NextLevelButton is
			// there to click.
			Host.Run(Hit, "wait 2", "click NextLevelButton");
		}
	}

	static string Text(string name) => Host.Find<Text>(name).text;

	/// <summary>
	/// activeInHierarchy is false when the object or any parent is inactive, so an object under a
	/// hidden panel counts as hidden.
	/// </summary>
	static bool Active(string name) => Host.Find<Transform>(name).gameObject.activeInHierarchy;

	[Fact]
	public void ATapLaunchesAProjectileTowardsItUnlessTheUIIsInTheWay()
	{
		PlayTo(1);
		// This point lies on a UI image, which blocks the tap.
		Host.Run("tap 760 580");
		Assert.Null(Object.FindObjectOfType<Projectile>());

		Host.Run(Hit);
		Projectile projectile = Object.FindObjectOfType<Projectile>();
		Vector3 start = GameplayManager.singleton.projectileStartPoint.position;
		// The expected direction runs from the start point to the tap's world point at depth 10.
		// Comparing ToString output means only the printed digits have to match.
		Vector3 towards = (GameplayManager.singleton.mainCamera.ScreenToWorldPoint(new Vector3(400, 400, 10)) - start).normalized;
		Assert.Equal(start.ToString(), projectile.transform.position.ToString());
		Assert.Equal(towards.ToString(), projectile.GetComponent<Rigidbody>().velocity.normalized.ToString());
		// A level starts with 3 shots, so one launch leaves 2.
		Assert.Equal("2", Text("ShotsLeftText"));

		// A tap while paused costs no shot. After resuming, the next tap takes the count from 2 to
		// 1.
		Host.Run("click PauseButton", Hit);
		Assert.Equal("2", Text("ShotsLeftText"));
		Host.Run("click ResumeButton", Hit);
		Assert.Equal("1", Text("ShotsLeftText"));
	}

	[Fact]
	public void TheLauncherTurnsTowardsTheTapBeforeTheProjectileLeaves()
	{
		PlayTo(2);
		Transform launcher = GameplayManager.singleton.objectToRotate;
		Vector3 tapped = GameplayManager.singleton.mainCamera.ScreenToWorldPoint(new Vector3(300, 450, 10));
		Host.Run("tap 300 450");
		// On level two the shot is counted at once, but the projectile appears only after the
		// launcher turns, within 0.6 seconds.
		Assert.Null(Object.FindObjectOfType<Projectile>());
		Assert.Equal("2", Text("ShotsLeftText"));

		Host.Run("wait 0.6");
		Assert.NotNull(Object.FindObjectOfType<Projectile>());
		// The launcher's forward axis must point from the launcher at the tapped world point.
		Assert.Equal((tapped - launcher.position).normalized.ToString(), (launcher.rotation * Vector3.forward).ToString());
	}

	[Fact]
	public void KnockingTheTargetDownWinsStarsScoreAndTheNextLevel()
	{
		PlayTo(1);
		Host.Run(Miss, Hit, "wait 2");
		Assert.Equal("G O O D  J O B", Text("GameOverText"));
		// ScoreText holds the level's own score. A win after one miss gives 10 points and one
		// star.
		Assert.Equal("Score: 10", Text("ScoreText"));
		Assert.True(Active("Star1"));
		Assert.False(Active("Star2"));
		Assert.Equal(1, LevelManager.singleton.GetNumberOfStarsForAllLevels());
		Assert.Equal(10, SaveSystemManager.GetTotalScore());

		Host.Run("click NextLevelButton", Hit, "wait 2");
		// This is level two's score alone, 40 for a first-shot win, and not a running total.
		Assert.Equal("Score: 40", Text("ScoreText"));
		Assert.True(Active("Star3"));
		Host.Run("click NextLevelButton", "tap 357 400", "wait 2");
		Assert.Equal("G A M E  C O M P L E T E", Text("GameOverText"));
		Assert.Equal("Score: 60", Text("ScoreText"));
		Assert.True(Active("ComingSoonText"));
		Assert.False(Active("NextLevelButton"));
		// Seven stars is 1 from level one plus 3 from each of the next two levels.
		Assert.Equal(7, LevelManager.singleton.GetNumberOfStarsForAllLevels());

		// Once all levels are won, no level button on the select page is locked.
		Assert.DoesNotContain("not interactable", Host.Run("click MenuButton", "click LevelSelectButton", "show"));

		// A win with the last shot still earns a star.
		PlayTo(1);
		Host.Run(Miss, Miss, Hit, "wait 2");
		Assert.Equal("G O O D  J O B", Text("GameOverText"));
		Assert.True(Active("Star1"));
		// A win with the third and last shot scores the same as a win after one miss.
		Assert.Equal("Score: 10", Text("ScoreText"));
	}

	[Fact]
	public void ThreeMissesLoseOnceTheTargetHasStoppedAndALateLandingDoesNotWin()
	{
		PlayTo(1);
		// A loss waits until the target has stood still for about four seconds, so 3.9 seconds is
		// not yet enough.
		Host.Run(Miss, Miss, Miss, "wait 3.9");
		Assert.False(Active("GameOverPanel"));
		// Still moving after the wait: the wait starts again.
		GameplayManager.singleton.target.myRigidbody.velocity = new Vector3(0f, 5f, 0f);
		Host.Run("wait 0.2");
		Assert.False(Active("GameOverPanel"));
		Host.Run("wait 4");
		Assert.Equal("Y O U  L O S T", Text("GameOverText"));
		Assert.False(Active("StarsHolder"));
		Assert.Equal("Score: 0", Text("ScoreText"));

		// The push comes after the loss, and knocking the target down late leaves the result lost.
		GameplayManager.singleton.target.myRigidbody.velocity = new Vector3(0f, 0f, 10f);
		Host.Run("wait 2");
		Assert.True(GameplayManager.singleton.target.transform.position.y < 1f);
		Assert.Equal("Y O U  L O S T", Text("GameOverText"));
		Assert.False(GameplayManager.singleton.gameWon);
	}

	[Fact]
	public void ARewardedAdWatchedToTheEndGivesOneMoreShotOnce()
	{
		PlayTo(1);
		// A skipped video gives no reward: the panel stays and the shot count stays 0.
		Advertisement.result = ShowResult.Skipped;
		Host.Run(Miss, Miss, Miss, "wait 4.1", "click ContinueButton");
		Assert.True(Active("GameOverPanel"));
		Assert.Equal("0", Text("ShotsLeftText"));

		Advertisement.result = ShowResult.Finished;
		Assert.Contains("Ad shown: rewardedVideo (Finished)", Host.Run("click ContinueButton"));
		Assert.False(Active("GameOverPanel"));
		Assert.Equal("1", Text("ShotsLeftText"));
		Host.Run(Miss, "wait 4.1");
		Assert.Equal("Y O U  L O S T", Text("GameOverText"));
		// The rewarded continue works once. After the second loss its button is disabled.
		Assert.False(Host.Find<Button>("ContinueButton").interactable);
	}

	[Fact]
	public void AnInterstitialShowsEveryFewGamesUnlessPaidForOrContinued()
	{
		Host.Start();
		SaveSystemManager.AddGamesPlayedPlayerData(3);
		// Three stored games plus this selection make 4, and no interstitial shows. The retry
		// makes the count 5, and one does.
		Assert.DoesNotContain("Ad shown", Host.Run("click LevelSelectButton", "click LevelButton 1", Hit, "wait 2"));
		Assert.Contains("Ad shown: video", Host.Run("click RetryButton", Hit, "wait 2"));

		Host.Start();
		// Stored stats of 4 games with ads paid for: the fifth game shows no interstitial.
		PlayerPrefs.SetString(GameSettings.PLAYER_STATS_PP, "{\"PlayerStats\": {\"GamesPlayed\": 4, \"PaidForRemoveAds\": true}}");
		Assert.DoesNotContain("Ad shown", Host.Run("click LevelSelectButton", "click LevelButton 1", Hit, "wait 2"));

		Host.Start();
		SaveSystemManager.AddGamesPlayedPlayerData(4);
		Assert.Contains("Ad shown: video", Host.Run("click LevelSelectButton", "click LevelButton 1", Miss, Miss, Miss, "wait 4.1"));
		// After a continue, the win that follows shows no second interstitial.
		Assert.DoesNotContain("Ad shown: video", Host.Run("click ContinueButton", Hit, "wait 2"));
		Assert.Equal("G O O D  J O B", Text("GameOverText"));
	}

	[Fact]
	public void RetryNextLevelAndMenuLoadTheirScenesThroughTheFade()
	{
		PlayTo(1);
		Host.Run(Hit, "wait 2");
		Host.ClickThroughTheFade("RetryButton", "Level1");
		// A retry counts as another game played.
		Assert.Equal(2, SaveSystemManager.GetNumberOfGamesPlayed());
		Host.Run(Hit, "wait 2");
		Host.ClickThroughTheFade("NextLevelButton", "Level2");
		// The level index starts at zero, so Level2 is index 1.
		Assert.Equal(1, LevelManager.singleton.currentLevelIndex);
		Host.Run(Hit, "wait 2");
		Host.ClickThroughTheFade("MenuButton", "MenuScene");
	}

	[Fact]
	public void AnExplosiveBarrelBlowsUpOnAProjectileOrOnAnObstacleWhenThatIsEnabled()
	{
		PlayTo(3);
		Obstacle barrel = Host.Find<Obstacle>("ExplosiveBarrel");
		// The barrel is lifted half a unit and falls back onto the level. With collision against
		// obstacles off, that landing does not set it off.
		barrel.transform.position += Vector3.up * 0.5f;
		Host.Run("wait 0.5");
		Assert.True(barrel.gameObject.activeSelf);

		barrel.enableCollisionWithOtherObstacles = true;
		barrel.transform.position += Vector3.up * 0.5f;
		Host.Run("wait 0.5");
		Assert.False(barrel.gameObject.activeSelf);
		Assert.NotNull(Host.Find<Transform>("Explosion"));
		// The explosion deactivates the barrel, spawns an Explosion object and pushes the target
		// towards negative x.
		Assert.True(GameplayManager.singleton.target.myRigidbody.velocity.x < 0f);

		PlayTo(3);
		Host.Run("tap 443 400", "wait 2");
		Assert.False(Host.Find<Obstacle>("ExplosiveBarrel").gameObject.activeSelf);
		Assert.Equal("G A M E  C O M P L E T E", Text("GameOverText"));

		// A target right beside the barrel, at half the distance, is pushed harder.
		float far = GameplayManager.singleton.target.myRigidbody.velocity.x;
		PlayTo(3);
		GameplayManager.singleton.target.transform.position += new Vector3(1f, 0f, 0f);
		Host.Run("tap 443 400", "wait 2");
		Assert.True(GameplayManager.singleton.target.myRigidbody.velocity.x < far * 1.5f);
	}

	[Fact]
	public void PauseStopsShootingAndTheMusicToggleIsKept()
	{
		PlayTo(1);
		Assert.Contains("Toggle MusicToggle: on", Host.Run("click PauseButton", "show"));
		// The tap while paused fires nothing. Turning music off stops the source and stores 0
		// under the sound key, where 1 is the default.
		Host.Run("toggle MusicToggle", Hit);
		Assert.Equal("3", Text("ShotsLeftText"));
		Assert.False(SoundManager.singleton.musicSource.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt(GameSettings.SOUND_STATE_PP, 1));

		Host.Run("click ResumeButton", Hit);
		Assert.False(Active("PausePanel"));
		Assert.Equal("2", Text("ShotsLeftText"));
		Host.Run("wait 2", "click MenuButton", "click SettingsButton");
		// The off state carries over into the menu's settings.
		Assert.Contains("Toggle MusicToggle: off", Host.Run("show"));
		Assert.False(SoundManager.singleton.musicSource.isPlaying);
		Host.Run("toggle MusicToggle");
		Assert.True(SoundManager.singleton.musicSource.isPlaying);
	}
}
