// Stand-in for the rest of the Unity engine that the scripts call: Time, Debug, PlayerPrefs,
// Application, Screen, Input, Camera, the inspector attributes, Canvas, Sprite, audio,
// ScriptableObject, Gizmos and AndroidJavaClass (the device).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>Writes to standard error, so the host's own output stays apart.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	/// <summary>Kept in memory: each run of the game is a fresh install.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static string GetString(string key) => GetString(key, string.Empty);
		public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();

		public static void Save()
		{
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>Raised by Quit; the host ends on it.</summary>
		public static event Action quitting;

		/// <summary>This machine counts as connected.</summary>
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Prints the address instead of opening it.</summary>
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

		public static void Quit() => quitting?.Invoke();
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 600;
	}

	/// <summary>Set by the host: the mouse position in screen pixels and a press in this frame.</summary>
	public static class Input
	{
		internal static bool pressed;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
	}

	/// <summary>A perspective camera looking along its forward axis over the whole screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => GameObject.all.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>The point at that pixel, z world units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * MathF.Tan(fieldOfView * MathF.PI / 360f);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	/// <summary>AddComponent adds the required component first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type requiredType;

		public RequireComponent(Type requiredComponent)
		{
			requiredType = requiredComponent;
		}
	}

	public class Canvas : Behaviour
	{
	}

	/// <summary>A blank placeholder: the game's art is not in this repository.</summary>
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	/// <summary>A blank placeholder: the game's sounds are not in this repository.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>Plays nothing aloud; it keeps what it would be playing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip != null;

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	/// <summary>Editor drawing; nothing is drawn here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	/// <summary>
	/// The device: only android.os.Build$VERSION's SDK_INT, read from the ANDROID_SDK_INT setting
	/// (25 when it is not set).
	/// </summary>
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className != "android.os.Build$VERSION" || fieldName != "SDK_INT")
			{
				throw new NotSupportedException(className + "." + fieldName + " is not on this device stand-in.");
			}
			string setting = Environment.GetEnvironmentVariable("ANDROID_SDK_INT");
			return (T)(object)(string.IsNullOrEmpty(setting) ? 25 : int.Parse(setting));
		}

		public void Dispose()
		{
		}
	}
}
