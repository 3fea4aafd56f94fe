// Stand-in for Unity's Object (engine stand-in).
using System;
using System.Collections.Generic;
using System.Reflection;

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

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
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
			GameObject source = (GameObject)original;
			GameObject clone = source.layout != null ? Resources.Build(source.layout) : Clone(source);
			clone.name = source.name + "(Clone)";
			EngineHost.Birth(clone);
			return clone;
		}

		static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> originals = new List<Component>();
			GameObject clone = CloneTree(source, map, originals);
			foreach (Component c in originals)
				CopyFields(c, (Component)map[c], map);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> originals)
		{
			GameObject go = new GameObject(source.name, false);
			go.activeSelfField = source.activeSelf;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component copy = go.AddRaw(c.GetType());
				if (c is Behaviour)
					((Behaviour)copy).enabledField = ((Behaviour)c).enabled;
				map[c] = copy;
				originals.Add(c);
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map, originals).transform.Attach(go.transform);
			return go;
		}

		/// <summary>Copies the script's own fields; references into the copied tree point at the copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object value = f.GetValue(from);
					if (value is Delegate)
						continue;
					if (value is Object && map.ContainsKey((Object)value))
						value = map[(Object)value];
					else if (value is Array)
					{
						Array copy = (Array)((Array)value).Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object && map.ContainsKey((Object)copy.GetValue(i)))
								copy.SetValue(map[(Object)copy.GetValue(i)], i);
						value = copy;
					}
					else if (value != null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						value = Activator.CreateInstance(f.FieldType, value);
					f.SetValue(to, value);
				}
			}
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
