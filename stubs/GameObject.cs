// Stand-in for Unity's GameObject (UnityEngine): only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true;
		// activeInHierarchy as last announced to the components (Awake/OnEnable/OnDisable).
		internal bool activeCache;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool hold)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			transform.awoken = true;
			if (!hold) Refresh();
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parentT == null || transform.parentT.go.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Refresh();
		}

		// Sends Awake/OnEnable/OnDisable to the subtree whose active state changed.
		internal void Refresh()
		{
			if (Player.loading || destroyed) return;
			bool now = activeInHierarchy;
			if (now != activeCache)
			{
				activeCache = now;
				foreach (Component c in components.ToArray())
				{
					if (c.destroyed || activeCache != now) continue;
					if (now) c.Activate();
					else c.Deactivate();
				}
			}
			foreach (Transform child in transform.children.ToArray()) child.go.Refresh();
		}

		internal void Kill()
		{
			foreach (Transform child in transform.children.ToArray()) child.go.Kill();
			foreach (Component c in components.ToArray()) c.Kill();
			Forget();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) FillDefaults(c, typeof(MonoBehaviour));
			c.Attach(this);
			if (activeCache && !Player.loading) c.Activate();
			return c;
		}

		Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>
		/// A T that is neither a component type nor an interface just gives its default here; Unity
		/// throws an ArgumentException for such a type instead.
		/// </summary>
		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			foreach (Component c in components) if (c is T t) return t;
			foreach (Transform child in transform.children)
			{
				T found = child.go.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) list.Add(t);
			foreach (Transform child in transform.children) child.go.Collect(list);
		}

		// Calls the method on every MonoBehaviour of an active object, with the argument if the receiver takes one.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) received |= mb.Message(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}
	}
}
