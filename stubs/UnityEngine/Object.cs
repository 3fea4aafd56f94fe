// Stand-in for Unity's Object (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!(obj is null))
				EngineHost.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!(go is null))
				go.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>Active objects only; the array's element type is the asked type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}

		/// <summary>A fresh tree named "NAME(Clone)"; Awake runs on its active components.</summary>
		public static Object Instantiate(Object original)
		{
			// Unity clones any Object, such as a component or an object already in the scene; this
			// stub casts to GameObject, so anything else throws, and it rebuilds the clone from
			// the stored layout, so only a prefab from Resources.Load has a layout to copy.
			GameObject source = (GameObject)original;
			GameObject clone = Resources.Build(source.layout);
			clone.name = source.name + "(Clone)";
			EngineHost.Birth(clone);
			return clone;
		}

		/// <summary>False for null and for a destroyed object.</summary>
		public static implicit operator bool(Object exists)
		{
			return !(exists is null) && !exists.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || x.destroyed;
			bool yNull = y is null || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			// In Unity, Equals follows the same rule as ==, where a destroyed object counts as
			// null; this stub compares references only, so a destroyed object never equals null
			// here.
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}
}
