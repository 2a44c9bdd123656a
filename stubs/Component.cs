// Stand-in for Unity's Component and Behaviour (UnityEngine): the object a component sits on, and enabled.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public override string name
		{
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		internal void Attach(GameObject g)
		{
			go = g;
			g.components.Add(this);
		}

		internal virtual void Activate()
		{
			if (awoken) return;
			awoken = true;
			OnAwake();
		}

		internal virtual void OnAwake() { }
		internal virtual void Deactivate() { }
		internal virtual void OnDestroyed() { }
		// After an engine component was copied by Instantiate: stop sharing what the copy owns.
		internal virtual void Copied() { }

		internal void Kill()
		{
			if (destroyed) return;
			if (awoken && go.activeCache) Deactivate();
			if (awoken) OnDestroyed();
			Forget();
			go.components.Remove(this);
			if (this is MonoBehaviour mb) Player.behaviours.Remove(mb);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		// OnEnable was sent and OnDisable not yet.
		internal bool live;

		public bool enabled
		{
			get { return on; }
			set
			{
				on = value;
				if (awoken && !destroyed) Announce(on && go.activeCache);
			}
		}

		void Announce(bool now)
		{
			if (now == live) return;
			live = now;
			if (now) Enable();
			else Disable();
		}

		internal override void Activate()
		{
			base.Activate();
			if (!destroyed) Announce(on && go.activeCache);
		}

		internal override void Deactivate() { Announce(false); }
		internal virtual void Enable() { }
		internal virtual void Disable() { }
	}
}
