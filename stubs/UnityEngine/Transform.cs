// Stand-in for Unity's Transform (engine stand-in): a tree of objects; world position = parent's + local.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Here the world position is the parent's world position plus localPosition, and the parents'
	/// rotation and scale are ignored, unlike Unity, which applies both.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 localEulerAngles { get; set; }

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		/// <summary>Keeps the world position; activation follows the new parent.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (ReferenceEquals(value, parentTransform))
					return;
				Vector3 world = position;
				bool was = gameObject.activeInHierarchy;
				Attach(value);
				position = world;
				if (gameObject.isLive && was != gameObject.activeInHierarchy)
					gameObject.Propagate(!was);
			}
		}

		internal void Attach(Transform newParent)
		{
			if (!(parentTransform is null))
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (!(newParent is null))
				newParent.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A direct child by name, or a path "a/b" of direct children.</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next is null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
