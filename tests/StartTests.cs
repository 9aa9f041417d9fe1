/*
 * Starts the game with Host.Start and checks the menu, the level select page and choosing a level,
 * reading the text printed by show and the game's singletons. Nested UI appears in show output
 * indented by two spaces.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start, level select and selecting a level, through the start's scenes and commands.
public class StartTests
{
	[Fact]
	public void MenuOpensWithEmptyStatsAndWritesTheLevelData()
	{
		Host.Start();
		string shown = Host.Run("show", "click SettingsButton", "show");
		Assert.Contains("Scene: MenuScene", shown);
		Assert.Contains("Text AllStarsText: 0", shown);
		Assert.Contains("Text TotalScoreText: 0", shown);
		Assert.Contains("Text GamesPlayedText: Games played: 0", shown);
		Assert.True(PlayerPrefs.HasKey(GameSettings.LEVEL_DATA_PP));
	}

	[Fact]
	public void LevelSelectShowsLockedLevelsAndMovesBetweenPages()
	{
		Host.Start();
		string shown = Host.Run("click LevelSelectButton", "show");
		// Only level one is open. Levels two and three are printed as not interactable.
		Assert.Contains("Button LevelButton\n  Text LevelNumberText: 1\n  Button LevelButton (not interactable)\n  Text LevelNumberText: 2\n"
			+ "  Button LevelButton (not interactable)\n  Text LevelNumberText: 3\n  Button RightArrow\n", shown.Replace("\r", ""));
		// The first level's lock image is hidden.
		Assert.False(Host.Find<LevelUIElement>("LevelButton").lockedImage.gameObject.activeSelf);

		Host.Run("click LevelButton 2", "click LevelButton 3");
		Assert.Equal("MenuScene", Host.Scene);
		// Clicking locked levels stays on the menu and counts no game.
		Assert.Equal(0, SaveSystemManager.GetNumberOfGamesPlayed());

		shown = Host.Run("click RightArrow", "show");
		// With three levels on page one, the second page holds no level buttons.
		Assert.DoesNotContain("LevelButton", shown);
		Assert.Contains("Button LeftArrow", shown);
		Assert.DoesNotContain("RightArrow", shown);
		shown = Host.Run("click LeftArrow", "show");
		Assert.Contains("Text LevelNumberText: 3", shown);
		Assert.DoesNotContain("LeftArrow", shown);
	}

	[Fact]
	public void SelectingALevelLoadsItCountsAGameAndShowsTheTutorialFirst()
	{
		Host.Start();
		string shown = Host.Run("click LevelSelectButton", "click LevelButton 1", "show");
		Assert.Equal("Level1", Host.Scene);
		Assert.Equal(1, SaveSystemManager.GetNumberOfGamesPlayed());
		Assert.Contains("Text TutorialText", shown);
		Assert.Contains("Text LevelText: Level 1", shown);

		Host.Run("tap 400 400");
		// A tap while the tutorial is open launches nothing, so 3 shots remain.
		Assert.Equal("3", Host.Find<Text>("ShotsLeftText").text);
		Host.Run("click CloseTutorialButton", "tap 400 400");
		Assert.Equal("2", Host.Find<Text>("ShotsLeftText").text);
	}
}
