// Stand-in for Unity's GameObject (engine stand-in).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isLive;	// in the scene; a loaded prefab is not, and has no life cycle
		internal bool keep;		// DontDestroyOnLoad
		internal Resources.LayoutNode layout;	// a loaded prefab remembers its layout
		readonly Transform transformComponent;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool live)
		{
			this.name = name;
			transformComponent = (Transform)AddRaw(typeof(Transform));
			if (live)
				EngineHost.Birth(this);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return transformComponent; } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (isLive && was != activeInHierarchy)
				Propagate(!was);
		}

		/// <summary>This object's activeInHierarchy just became 'on': Awake/OnEnable or OnDisable down the tree.</summary>
		internal void Propagate(bool on)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && on)
					mb.Activate();
				else if (mb != null)
					mb.Deactivate();
			}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelfField)
					child.gameObject.Propagate(on);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			// Unity refuses to add a second Transform to an object; this stub adds whatever
			// component type it is given, without that check.
			Component c = AddRaw(componentType);
			MonoBehaviour mb = c as MonoBehaviour;
			if (isLive && mb != null)
			{
				EngineHost.behaviours.Add(mb);
				if (activeInHierarchy)
					mb.Activate();
			}
			return c;
		}

		internal Component AddRaw(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type)
					return c;
			return null;
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Send(methodName, value, true, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, null, false, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			Broadcast(methodName, parameter, true, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Broadcast(methodName, null, false, options);
		}

		void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (!Deliver(methodName, value, hasValue) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		void Broadcast(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (!DeliverDown(this, methodName, value, hasValue) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool DeliverDown(GameObject go, string methodName, object value, bool hasValue)
		{
			bool received = go.Deliver(methodName, value, hasValue);
			foreach (Transform child in go.transform.children.ToArray())
				received |= DeliverDown(child.gameObject, methodName, value, hasValue);
			return received;
		}

		/// <summary>Calls the method on every script of this active object that has it (a disabled script too).</summary>
		bool Deliver(string methodName, object value, bool hasValue)
		{
			if (!activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed)
					continue;
				MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName, hasValue ? 1 : 0, false);
				if (m == null)
					continue;
				received = true;
				EngineHost.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : new object[0]);
			}
			return received;
		}
	}
}
