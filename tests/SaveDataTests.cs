/*
 * Calls the game's save code directly and reads PlayerPrefs and the LevelManager and
 * SaveSystemManager results, starting each test with Host.Start. Parallel test runs are turned off
 * for the whole assembly, because the tests share static state such as PlayerPrefs and the
 * singletons.
 */
using SimpleJSON;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Level progress, player stats and the music state, kept in PlayerPrefs by the game's own classes.
public class SaveDataTests
{
	static LevelManager StartMenuWithThreeLevels()
	{
		Host.Start();
		return LevelManager.singleton;
	}

	/// <summary>
	/// The index is set directly, so no level has to be played. Each finish scores 10 points. The
	/// menu is reloaded before the results are read.
	/// </summary>
	static void Finish(LevelManager levels, int index, int stars)
	{
		levels.currentLevelIndex = index;
		levels.FinishNewLevel(stars, 10);
		Engine.LoadScene(GameSettings.MENU_SCENE);
	}

	[Fact]
	public void LevelProgressIsSavedAndUnlocksTheNextLevel()
	{
		LevelManager levels = StartMenuWithThreeLevels();
		// A fresh start unlocks only the first of the three levels.
		Assert.Equal(1, JSON.Parse(PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP))["LevelsData"]["LevelsUnlockedCounter"].AsInt);
		Assert.Equal(new[] { true, false, false }, levels.levels.ConvertAll(l => l.unlocked));

		Finish(levels, 0, 2);
		Assert.True(levels.levels[0].finished);
		Assert.Equal(2, levels.levels[0].starsObtained);
		Assert.True(levels.levels[1].unlocked);
		Assert.False(levels.levels[2].unlocked);

		// A replay keeps the better stars only.
		Finish(levels, 0, 1);
		Assert.Equal(2, levels.levels[0].starsObtained);
		Finish(levels, 0, 3);
		Assert.Equal(3, levels.levels[0].starsObtained);
		Assert.False(levels.levels[2].unlocked);

		Finish(levels, 1, 1);
		Finish(levels, 2, 2);
		Assert.Equal(3, JSON.Parse(PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP))["LevelsData"]["LevelsUnlockedCounter"].AsInt);
		Assert.True(levels.levels[2].finished);
		// Best stars are 3, 1 and 2, for 6.
		Assert.Equal(6, levels.GetNumberOfStarsForAllLevels());
	}

	[Fact]
	public void PlayerStatsAddUpAndTheCloudStringRestoresThem()
	{
		LevelManager levels = StartMenuWithThreeLevels();
		SaveSystemManager.AddGamesPlayedPlayerData(1);
		SaveSystemManager.AddGamesPlayedPlayerData(2);
		Finish(levels, 0, 3);
		Finish(levels, 1, 2);
		Assert.Equal(3, SaveSystemManager.GetNumberOfGamesPlayed());
		// The games are 1 plus 2, and the score is 10 from each of the two finishes.
		Assert.Equal(20, SaveSystemManager.GetTotalScore());
		Assert.False(SaveSystemManager.GetPaidForRemoveAds());
		string save = SaveSystemManager.GetPlayerData();

		levels = StartMenuWithThreeLevels();
		Assert.Equal(0, SaveSystemManager.GetNumberOfGamesPlayed());
		// The string saved earlier restores games, score, stars and unlocks after the restart has
		// cleared them.
		SaveSystemManager.LoadDataFromCloud(save);
		Engine.LoadScene(GameSettings.MENU_SCENE);
		Assert.Equal(3, SaveSystemManager.GetNumberOfGamesPlayed());
		Assert.Equal(20, SaveSystemManager.GetTotalScore());
		// Level stars from the save are 3 plus 2.
		Assert.Equal(5, levels.GetNumberOfStarsForAllLevels());
		Assert.True(levels.levels[2].unlocked);
		Assert.Equal(0, PlayerPrefs.GetInt("IsFirstTime", 1));
	}

	[Fact]
	public void MusicStateSurvivesARestartOfTheSoundManager()
	{
		Host.Start();
		SoundManager sound = SoundManager.singleton;
		Assert.True(sound.musicState);
		Assert.True(sound.musicSource.isPlaying);
		sound.UpdateMusicState(false);
		Assert.False(sound.musicSource.isPlaying);

		// The splash scene makes a new SoundManager once the old one is gone.
		Object.DestroyImmediate(sound.gameObject);
		Engine.LoadScene(Scenes.SPLASH_SCENE);
		Engine.LoadScene(GameSettings.MENU_SCENE);
		Engine.Frame();
		Assert.NotSame(sound, SoundManager.singleton);
		Assert.False(SoundManager.singleton.musicState);
		Assert.False(SoundManager.singleton.musicSource.isPlaying);
	}
}
