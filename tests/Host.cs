/*
 * Prepares and drives the game for tests. Start sets three environment variables before
 * Game.Start, and a null argument removes that variable. Run feeds commands to Game.Command and
 * returns what they printed. Find searches the active scene depth-first for an object by name and
 * component type, and ClickThroughTheFade uses it to check the fade image between a click and the
 * next frame.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Runs the game the way the README starts it, with the stand-ins' settings.
static class Host
{
	public static void Start(string user = null, string sdk = null, string saves = null)
	{
		Environment.SetEnvironmentVariable("PLAY_GAMES_USER", user);
		Environment.SetEnvironmentVariable("ANDROID_SDK_INT", sdk);
		Environment.SetEnvironmentVariable("PLAY_GAMES_SAVE_DIR", saves);
		Game.Start();
	}

	// The commands as typed into the start; returns what it printed.
	public static string Run(params string[] commands)
	{
		// Standard output is swapped and then restored in the finally block, so a command that
		// throws cannot leave the console redirected. Debug writes to standard error, so log lines
		// never appear in the returned text.
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string command in commands)
			{
				Game.Command(command);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// Clicks the button and checks the fade image covers the screen until the scene loads.
	public static void ClickThroughTheFade(string button, string scene)
	{
		string before = Scene;
		Find<Button>(button).onClick.Invoke();
		FadeImageUI fade = Find<FadeImageUI>("FadeImage");
		Assert.True(fade.gameObject.activeInHierarchy);
		Assert.Equal(Vector2.one.ToString(), fade.rectransfromReference.anchorMax.ToString());
		// The fade object must be the last child of its parent.
		Assert.Same(fade.transform, fade.transform.parent.GetChild(fade.transform.parent.childCount - 1));
		// LoadScene only records the pending scene, so the scene name stays the same until
		// Engine.Frame loads it.
		Assert.Equal(before, Scene);
		Engine.Frame();
		Assert.Equal(scene, Scene);
		Assert.False(Find<FadeImageUI>("FadeImage").gameObject.activeSelf);
	}

	public static string Scene => SceneManager.GetActiveScene().name;

	public static T Find<T>(string name) where T : Component
	{
		// Objects kept across loads are left out of GetRootGameObjects, so Find never reaches
		// them.
		foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
		{
			T found = Find<T>(root.transform, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	static T Find<T>(Transform t, string name) where T : Component
	{
		if (t.name == name && t.GetComponent<T>() != null)
		{
			return t.GetComponent<T>();
		}
		// Enumerating a Transform walks a snapshot of its children in sibling order, so the first
		// match in that order wins.
		foreach (Transform child in t)
		{
			T found = Find<T>(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
