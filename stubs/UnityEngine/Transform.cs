// Stand-in for Unity's Transform and RectTransform: position and rotation relative to the parent,
// the children in sibling order, and the rectangle anchors of the UI.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent) => SetParent(newParent, true);

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void SetAsLastSibling()
		{
			if (parent != null)
			{
				parent.children.Remove(this);
				parent.children.Add(this);
			}
		}

		public bool IsChildOf(Transform other) => this == other || (parent != null && parent.IsChildOf(other));

		/// <summary>Rotates by Euler angles in degrees, around the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		/// <summary>The children as they are when the loop starts, so a loop may destroy them.</summary>
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	/// <summary>
	/// A UI rectangle: its corners sit at anchorMin and anchorMax of the parent's rectangle (0 to 1),
	/// moved by offsetMin and offsetMax in pixels. A rectangle with no UI parent fills the screen.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D;
		public Vector2 anchorMin = Vector2.zero;
		public Vector2 anchorMax = Vector2.one;
		public Vector2 offsetMin;
		public Vector2 offsetMax;

		internal bool ScreenContains(Vector2 point)
		{
			(Vector2 min, Vector2 max) = ScreenRect();
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
		}

		(Vector2, Vector2) ScreenRect()
		{
			if (!(parent is RectTransform p) || GetComponent<Canvas>() != null)
			{
				return (Vector2.zero, new Vector2(Screen.width, Screen.height));
			}
			(Vector2 min, Vector2 max) = p.ScreenRect();
			Vector2 size = max - min;
			return (new Vector2(min.x + anchorMin.x * size.x + offsetMin.x, min.y + anchorMin.y * size.y + offsetMin.y),
				new Vector2(min.x + anchorMax.x * size.x + offsetMax.x, min.y + anchorMax.y * size.y + offsetMax.y));
		}
	}
}
