// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and coroutines. Plain C# objects that Engine runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public override bool Equals(object other) => other is Object o && this == o;

		public override int GetHashCode() => base.GetHashCode();

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>
		/// Clones the GameObject tree of the original with its components' fields; references into
		/// the tree point to the copies. The clone wakes at once.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject or a Component can be cloned here; any other Object, such as a
			// Sprite, fails this cast, whereas Unity's Instantiate copies any Object.
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = source.Clone(null, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Object copy in map.Values)
			{
				if (copy is Component c && !(c is Transform))
				{
					c.Remap(map);
				}
			}
			Engine.Wake(clone);
			return (T)map[original];
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object o) => Engine.toDestroy.Add(o);

		/// <summary>
		/// A Transform matches neither branch, so nothing happens and nothing is logged, whereas
		/// Unity refuses to destroy a Transform and logs an error.
		/// </summary>
		public static void DestroyImmediate(Object o)
		{
			if (o is GameObject go)
			{
				go.transform.SetParent(null, false);
				go.DestroyTree();
			}
			else if (o is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Keeps the object's root across scene loads.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			Transform t = o is GameObject go ? go.transform : ((Component)o).transform;
			while (t.parent != null)
			{
				t = t.parent;
			}
			t.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		/// <summary>Every live object of the scenes, in creation order; prefabs are not in it.</summary>
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		/// <summary>
		/// A plain field in this stub, so any string is accepted, whereas Unity raises an error
		/// when a tag is set that is not defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public Transform transform { get; private set; }

		/// <summary>A GameObject with a Transform, or a RectTransform when that is among the types.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			all.Add(this);
			foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
			{
				AddComponent(type);
			}
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			Engine.Wake(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
			{
				if (!components.Any(c => required.requiredType.IsInstanceOfType(c)))
				{
					AddComponent(required.requiredType);
				}
			}
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			Engine.Wake(this);
			return component;
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name, transform.GetType()) { tag = tag, active = active };
			map[this] = copy;
			copy.components.Clear();
			foreach (Component c in components)
			{
				var cc = (Component)c.Copy();
				cc.gameObject = copy;
				if (cc is MonoBehaviour b)
				{
					b.awoken = b.started = false;
				}
				copy.components.Add(cc);
				map[c] = cc;
			}
			copy.transform = (Transform)copy.components[0];
			copy.transform.parentTransform = null;
			copy.transform.children = new List<Transform>();
			copy.transform.SetParent(parent, false);
			foreach (Transform child in transform.children)
			{
				child.gameObject.Clone(copy.transform, map);
			}
			return copy;
		}

		internal void DestroyTree()
		{
			destroyed = true;
			all.Remove(this);
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyTree();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

		/// <summary>After a clone: references into the cloned tree move to the copies.</summary>
		internal void Remap(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(this);
					if (value is Object o && map.TryGetValue(o, out Object copy))
					{
						f.SetValue(this, copy);
					}
					else if (value is Object[] array)
					{
						var copies = (Object[])array.Clone();
						for (int i = 0; i < copies.Length; i++)
						{
							if (copies[i] != null && map.TryGetValue(copies[i], out Object c))
							{
								copies[i] = c;
							}
						}
						f.SetValue(this, copies);
					}
					else if (value is Events.UnityEvent e)
					{
						f.SetValue(this, e.Copy());
					}
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		/// <summary>
		/// Stops only the coroutines that were started by name; nothing here starts one by name,
		/// so this stops none.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A running coroutine: it resumes each frame after Update, once what it waits for is over.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		float resumeAt;
		int steppedFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready => steppedFrame != Engine.frameCount && Time.time + 1e-4f >= resumeAt
			&& !(routine.Current is Coroutine inner && !inner.done);

		internal void Step()
		{
			steppedFrame = Engine.frameCount;
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				done = true;
			}
			if (!done && routine.Current is WaitForSeconds wait)
			{
				resumeAt = Time.time + wait.seconds;
			}
		}
	}
}
