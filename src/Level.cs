/*
 * Serializable record of one level: its scene name plus unlock, finish and star progress.
 */
using UnityEngine;

[System.Serializable]
public class Level {

	public string levelSceneName = string.Empty;
	public bool unlocked;
	public bool finished;
	public int starsObtained;

	public Level (string levelSceneName){
		this.levelSceneName = levelSceneName;
	}


	/// <summary>
	/// Replaces all three progress fields at once and leaves the scene name as the constructor set
	/// it.
	/// </summary>
	public void SetSavedData (bool unlocked, bool finished, int starsObtained){
		this.unlocked = unlocked;
		this.finished = finished;
		this.starsObtained = starsObtained;
	}
}
