using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level settings asset that LevelManager reads: the splash and menu scene names and one scene
/// name per level, in play order.
/// </summary>
public class LevelSettingsScriptableObject : ScriptableObject {

	public string splashSceneString;
	public string menuSceneString;

	public List<string> levelsScenesStringList = new List<string> ();
}
