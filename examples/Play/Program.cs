using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: the engine's part of the game. It creates the objects that live across scenes as the
/// splash scene would, loads the menu, then reads one command a line from standard input until its
/// end (see README.md).
/// </summary>
public static class Game
{
	public static bool Quit { get; private set; }

	static Game()
	{
		Application.quitting += () => Quit = true;
	}

	public static void Main()
	{
		Start();
		string line;
		while (!Quit && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	/// <summary>A fresh install: the splash scene's objects, then the menu and its first frame.</summary>
	public static void Start()
	{
		Engine.Reset();
		Quit = false;
		Scenes.Register();
		Engine.LoadScene(Scenes.SPLASH_SCENE);
		SceneManager.LoadScene(GameSettings.MENU_SCENE);
		Engine.Frame();
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		switch (words[0])
		{
			case "click" when words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out _):
				Click(words[1], words.Length == 3 ? int.Parse(words[2]) : 1);
				break;
			case "toggle" when words.Length == 2:
				Toggle toggle = Active<Toggle>().FirstOrDefault(t => t.name == words[1]);
				if (toggle == null)
				{
					Console.WriteLine("No active toggle named " + words[1]);
					return;
				}
				toggle.isOn = !toggle.isOn;
				Engine.Frame();
				break;
			case "tap" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
				&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
				Engine.Tap(x, y);
				break;
			case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				Engine.Wait(seconds);
				break;
			case "show" when words.Length == 1:
				Show();
				break;
			default:
				Console.WriteLine("Unknown command: " + line.Trim());
				break;
		}
	}

	// The Nth active button of that name in hierarchy order; a click on one that is not
	// interactable does nothing, as on a device.
	static void Click(string name, int n)
	{
		List<Button> buttons = Active<Button>().Where(b => b.name == name).ToList();
		if (n < 1 || n > buttons.Count)
		{
			Console.WriteLine("No active button named " + name + (n > 1 ? " " + n : ""));
			return;
		}
		if (buttons[n - 1].interactable)
		{
			buttons[n - 1].onClick.Invoke();
		}
		Engine.Frame();
	}

	static void Show()
	{
		Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
		foreach (Behaviour ui in Active<Behaviour>())
		{
			if (ui is Text text)
			{
				Console.WriteLine("  Text " + text.name + ": " + text.text.Replace("\n", " "));
			}
			else if (ui is Button button)
			{
				Console.WriteLine("  Button " + button.name + (button.interactable ? "" : " (not interactable)"));
			}
			else if (ui is Toggle toggle)
			{
				Console.WriteLine("  Toggle " + toggle.name + ": " + (toggle.isOn ? "on" : "off"));
			}
		}
	}

	// The enabled components of the active objects of the scene, in hierarchy order.
	static IEnumerable<T> Active<T>() where T : Behaviour
	{
		var stack = new Stack<Transform>(SceneManager.GetActiveScene().GetRootGameObjects().Select(g => g.transform).Reverse());
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			if (!t.gameObject.activeSelf)
			{
				continue;
			}
			foreach (T component in t.GetComponents<T>().Where(c => c.enabled))
			{
				yield return component;
			}
			for (int i = t.childCount - 1; i >= 0; i--)
			{
				stack.Push(t.GetChild(i));
			}
		}
	}
}
