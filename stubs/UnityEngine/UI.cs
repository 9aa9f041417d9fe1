// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events), the event system
// (UnityEngine.EventSystems) and the scene manager (UnityEngine.SceneManagement).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}

		/// <summary>An instantiated copy keeps its own listeners.</summary>
		internal UnityEvent Copy()
		{
			var copy = new UnityEvent();
			copy.listeners.AddRange(listeners);
			return copy;
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => listeners.Add(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray())
			{
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	/// <summary>An active Image is what a pointer can be over (see EventSystem).</summary>
	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Selectable
	{
		bool on;

		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		/// <summary>A change raises onValueChanged.</summary>
		public bool isOn
		{
			get => on;
			set
			{
				if (on != value)
				{
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class LayoutGroup : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current => Object.FindObjectOfType<EventSystem>();

		public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);

		/// <summary>True when the mouse is inside the screen rectangle of an active, enabled Image.</summary>
		public bool IsPointerOverGameObject(int pointerId)
		{
			return GameObject.all.Any(g => g.activeInHierarchy && g.GetComponent<UI.Image>() is UI.Image image && image.enabled
				&& g.transform is RectTransform rect && rect.ScreenContains(Input.mousePosition));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public Scene(string name)
		{
			this.name = name;
		}

		public string name { get; }

		/// <summary>The scene's top objects in creation order; those kept across loads are not in it.</summary>
		public GameObject[] GetRootGameObjects() => GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToArray();
	}

	public static class SceneManager
	{
		/// <summary>Raised after a scene's objects are built and awake, before their Start.</summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>The scene loads at the start of the next frame; what is not kept is destroyed then.</summary>
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

		public static Scene GetActiveScene() => new Scene(Engine.activeScene);

		internal static void RaiseSceneLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);

		internal static void ClearSubscribers() => sceneLoaded = null;
	}
}
