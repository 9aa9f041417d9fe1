/*
 * Keeps the list of level scenes and each level's saved progress, stored as one JSON string in
 * PlayerPrefs under GameSettings.LEVEL_DATA_PP. One instance survives scene loads, and each time
 * the menu scene becomes active, LevelLoaded seeds that JSON if it is missing and LoadLevels
 * rebuilds the Level list from levelSettings and copies the saved flags and stars onto it.
 * SelectLevel stores the chosen index and opens its scene, and FinishNewLevel later uses that
 * index to update stars, finished flags and the unlocked counter. Saved entries are read as
 * Level_0 up to LevelsUnlockedCounter - 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;

public class LevelManager : MonoBehaviour
{
    [Header("LEVEL SETTINGS FROM PROJECT'S FOLDER")]
    public LevelSettingsScriptableObject levelSettings;

    [Header("CURRENT LEVEL INDEX")]
    public int currentLevelIndex;

    public string MENU_SCENE_NAME = "MenuScene";
    public string SPLASH_SCENE_NAME = "SplashScene";

    [Header("LEVELS")]
    public List<Level> levels = new List<Level>();

    public static LevelManager singleton { get; private set; }

    /// <summary>
    /// The first instance subscribes to sceneLoaded and persists, while later copies are destroyed
    /// at once, so LevelLoaded is registered by only one object.
    /// </summary>
    private void Awake()
    {
        if (singleton == null)
        {
            SceneManager.sceneLoaded += LevelLoaded;

            singleton = this;

            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    private void LevelLoaded(Scene scene, LoadSceneMode mode)
    {
        // This checks the active scene's name against GameSettings.MENU_SCENE, not the scene
        // argument or the MENU_SCENE_NAME field.
        if (string.Equals(SceneManager.GetActiveScene().name, GameSettings.MENU_SCENE))
        {
            if (!PlayerPrefs.HasKey(GameSettings.LEVEL_DATA_PP))
            {
                InitializeLevelData();
            }

            LoadLevels();
        }
    }

    // aici initializam datele pentru nivele
    // cand deschidem jocul prima oara
    private void InitializeLevelData() // initial load
    {
        // Seed data has one unlocked, unfinished level with zero stars and a counter of 1.
        JSONNode data = JSON.Parse("{}");
        data["LevelsData"]["LevelsUnlockedCounter"].AsInt = 1;
        data["LevelsData"]["Level_0"]["Unlocked"].AsBool = true;
        data["LevelsData"]["Level_0"]["Finished"].AsBool = false;
        data["LevelsData"]["Level_0"]["NumberOfStarsObtained"].AsInt = 0;

        PlayerPrefs.SetString(GameSettings.LEVEL_DATA_PP, data.ToJSON(1));
        PlayerPrefs.Save();

        Debug.Log("Initialized level data: " + PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP));
    }

    private void LoadLevels()
    {
        if (!string.IsNullOrEmpty(levelSettings.splashSceneString))
        {
            SPLASH_SCENE_NAME = levelSettings.splashSceneString;
        }

        if (!string.IsNullOrEmpty(levelSettings.menuSceneString))
        {
            MENU_SCENE_NAME = levelSettings.menuSceneString;
        }

        //Clear all the current levels so we can rebuild them
        //from the level settings list
        levels.Clear();

        // Blank scene names are skipped, so a blank entry moves every later level down one index
        // in levels.
        for (int i = 0; i < levelSettings.levelsScenesStringList.Count; i++)
        {
            if (!string.IsNullOrEmpty(levelSettings.levelsScenesStringList[i]))
            {
                levels.Add(new Level(levelSettings.levelsScenesStringList[i]));
            }
            else
            {
                Debug.LogError("Level scene for level: " + i + " is null.");
            }
        }

        if (levels.Count > 0)
        {
            //We get our level data Json from the playerprefs as a string
            JSONNode levelData = JSON.Parse(PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP));

            int levelsUnlockedCounter = levelData["LevelsData"]["LevelsUnlockedCounter"].AsInt;

            // levels[i] is indexed directly, so each index below the saved counter must exist in
            // the rebuilt list.
            for (int i = 0; i < levelsUnlockedCounter; i++)
            {
                bool unlocked = levelData["LevelsData"]["Level_" + i]["Unlocked"].AsBool;
                bool finished = levelData["LevelsData"]["Level_" + i]["Finished"].AsBool;
                int numberOfStarsObtained = levelData["LevelsData"]["Level_" + i]["NumberOfStarsObtained"].AsInt;
                levels[i].SetSavedData(unlocked, finished, numberOfStarsObtained);
            }

            // This finds the highest finished index. For example, with levels 0 and 1 finished out
            // of 5, it ends at 1, so level 2 is unlocked below. If none are finished it stays -1,
            // and if the last level is finished nothing is unlocked.
            int lastFinishedLevel = -1;
            for (int i = 0; i < levels.Count; i++)
            {
                if (levels[i].finished)
                {
                    lastFinishedLevel = i;
                }
            }

            if (lastFinishedLevel >= 0 && lastFinishedLevel < (levels.Count - 1)) // daca nu am terminat ultimul nivel
            {
                lastFinishedLevel++;
                // SetNewLevelUnlocked runs before the flag is set, so its check sees the old value
                // and raises the counter only once. On later menu loads the level is already
                // unlocked and the counter stays the same.
                SetNewLevelUnlocked(lastFinishedLevel);
                levels[lastFinishedLevel].unlocked = true;
            }

            Debug.Log("Loading levels data from our save.");
        }
        else
        {
            Debug.LogError("You are trying to load data for levels but you haven't set any level in the editor.");
        }
    }

	public void SelectLevel(int index)
	{
		Debug.Log("Selecting level: " + index);
		currentLevelIndex = index;
        // The index is not range-checked, so an index outside levels throws before the sound plays
        // or the game is counted.
        string levelScene = levels[currentLevelIndex].levelSceneName;

        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }

        // Every selection counts as one game played, before the scene changes.
        SaveSystemManager.AddGamesPlayedPlayerData(1);

        // It fades in when a FadeScreenManager exists and otherwise loads the scene directly.
        if (FadeScreenManager.singleton != null)
        {
            FadeScreenManager.singleton.FadeIntoScene(levelScene);
        }
        else
        {
            SceneManager.LoadScene(levelScene);
        }
    }

    // aici se adauga un nivel nou, proaspat deblocat
    private void SetNewLevelUnlocked(int level)
    {
        JSONNode data = JSON.Parse(PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP));
        data["LevelsData"]["Level_" + level]["Unlocked"].AsBool = true;
        data["LevelsData"]["Level_" + level]["Finished"].AsBool = false;
        data["LevelsData"]["Level_" + level]["NumberOfStarsObtained"].AsInt = 0;

        if (!levels[level].unlocked) // mai adaugam un nivel
        {
            data["LevelsData"]["LevelsUnlockedCounter"].AsInt += 1;
        }

        PlayerPrefs.SetString(GameSettings.LEVEL_DATA_PP, data.ToJSON(1));
        PlayerPrefs.Save();

        Debug.Log("Unlocked a new level: " + PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP));
    }

    /// <summary>
    /// Stars are summed from the stored JSON, not the in-memory list. For example, a counter of 3
    /// with stars 3, 2 and 0 returns 5.
    /// </summary>
    public int GetNumberOfStarsForAllLevels()
    {
        JSONNode data = JSON.Parse(PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP));
        int numberOfStars = 0;
        int levelsUnlockedCounter = data["LevelsData"]["LevelsUnlockedCounter"].AsInt;

        for (int i = 0; i < levelsUnlockedCounter; i++)
        {
            numberOfStars += data["LevelsData"]["Level_" + i]["NumberOfStarsObtained"].AsInt;
        }

        return numberOfStars;
    }

    public void FinishNewLevel(int numberOfStars, int levelScore)
    {
        JSONNode data = JSON.Parse(PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP));
        if (!CheckIfCurrentLevelIsLastLevel())
        {
            // The highest unlocked index is the counter minus one. A counter of 3 gives 2.
            int lastLevel = data["LevelsData"]["LevelsUnlockedCounter"].AsInt - 1;
            // When replaying an earlier level, the stars keep the higher of the old and new
            // values.
            if (currentLevelIndex != lastLevel) // replaying another level
            {
                int oldNumberOfStars = data["LevelsData"]["Level_" + currentLevelIndex]["NumberOfStarsObtained"].AsInt;
                if (numberOfStars > oldNumberOfStars)
                {
                    data["LevelsData"]["Level_" + currentLevelIndex]["NumberOfStarsObtained"].AsInt = numberOfStars;
                }
            }
            else // playing last unlocked level
            {
                // When the newest level is finished, its stars are overwritten and the next level
                // is seeded. For example, a counter of 3 with level 2 just finished seeds Level_3
                // and makes the counter 4.
                data["LevelsData"]["Level_" + lastLevel]["NumberOfStarsObtained"].AsInt = numberOfStars;

                lastLevel++;
                data["LevelsData"]["Level_" + lastLevel]["Unlocked"].AsBool = true;
                data["LevelsData"]["Level_" + lastLevel]["Finished"].AsBool = false;
                data["LevelsData"]["Level_" + lastLevel]["NumberOfStarsObtained"].AsInt = 0;

                data["LevelsData"]["LevelsUnlockedCounter"].AsInt += 1;
            }
        }
        else
        {
            Debug.Log("We are playing the last level. So, we will only save the number of stars.");
            int oldNumberOfStars = data["LevelsData"]["Level_" + currentLevelIndex]["NumberOfStarsObtained"].AsInt;
            if (numberOfStars > oldNumberOfStars)
            {
                data["LevelsData"]["Level_" + currentLevelIndex]["NumberOfStarsObtained"].AsInt = numberOfStars;
            }
        }

        // The score is added and the level marked finished on every call, whichever branch ran.
        SaveSystemManager.AddScorePlayerData(levelScore);
        data["LevelsData"]["Level_" + currentLevelIndex]["Finished"].AsBool = true;
        PlayerPrefs.SetString(GameSettings.LEVEL_DATA_PP, data.ToJSON(1));
        PlayerPrefs.Save();

        Debug.Log("Unlocked a new level: " + PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP));
        Debug.LogError("Unlocked levels counter: " + data["LevelsData"]["LevelsUnlockedCounter"].AsInt);
    }

    public bool CheckIfCurrentLevelIsLastLevel()
    {
        // This compares against the in-memory list size, not the saved counter.
        return currentLevelIndex == (levels.Count - 1);
    }

    public bool CheckIfCurrentLevelIsFinished()
    {
        JSONNode data = JSON.Parse(PlayerPrefs.GetString(GameSettings.LEVEL_DATA_PP));
        bool finished = data["LevelsData"]["Level_" + currentLevelIndex]["Finished"].AsBool;

        Debug.Log("Current level was already finished: " + finished);

        return finished;
    }
}
