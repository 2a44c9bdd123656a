// Stand-in for Unity's MonoBehaviour (UnityEngine): messages by reflection and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public MonoBehaviour()
		{
			Player.behaviours.Add(this);
		}

		// The methods of that name taking at most one argument, most-derived declaration first, public or private.
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}

		static bool Fits(MethodInfo m, object arg)
		{
			ParameterInfo[] p = m.GetParameters();
			if (p.Length == 0) return true;
			return arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg);
		}

		// Calls the named method if this class has one; a returned enumerator runs as a coroutine.
		// What the method throws is logged as an error, and the caller goes on, as Unity's player does.
		internal bool Message(string name, object arg = null)
		{
			foreach (MethodInfo m in Methods(GetType(), name))
			{
				if (!Fits(m, arg)) continue;
				object result;
				try
				{
					result = Call(m, arg);
				}
				catch (Exception ex)
				{
					LogException(ex);
					return true;
				}
				if (result is IEnumerator e) StartCoroutine(e);
				return true;
			}
			return false;
		}

		internal static void LogException(Exception e)
		{
			// Only the exception's type and message are logged here, as one error line; Unity logs
			// the exception itself, with its stack trace.
			Debug.LogError(e.GetType().Name + ": " + e.Message);
		}

		object Call(MethodInfo m, object arg)
		{
			object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
			return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal override void OnAwake() { Message("Awake"); }
		internal override void Enable() { Message("OnEnable"); }
		internal override void Disable() { Message("OnDisable"); }

		internal override void Deactivate()
		{
			base.Deactivate();
			StopAllCoroutines();
		}

		internal override void OnDestroyed()
		{
			StopAllCoroutines();
			Message("OnDestroy");
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutine.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			foreach (MethodInfo m in Methods(GetType(), methodName))
				if (Fits(m, value)) return Coroutine.Start(this, (IEnumerator)Call(m, value), methodName);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		/// <summary>
		/// Only this by-name form exists here, and it stops only coroutines started by name. Unity
		/// also has StopCoroutine overloads taking the IEnumerator or the returned Coroutine, so a
		/// coroutine started from an enumerator here can be ended only by StopAllCoroutines or by
		/// its object going inactive.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Player.routines)
				if (c.owner == this && c.method == methodName) c.stopped = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Player.routines)
				if (c.owner == this) c.stopped = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done, stopped;
		object wait;
		int waitFrame;
		double until;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			Player.routines.Add(c);
			c.Advance();
			return c;
		}

		// Runs to the next yield and notes what it waits for; a throw is logged and ends the coroutine.
		internal void Advance()
		{
			while (true)
			{
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception ex)
				{
					done = true;
					MonoBehaviour.LogException(ex);
					return;
				}
				if (!more)
				{
					done = true;
					return;
				}
				wait = routine.Current;
				waitFrame = Player.frame;
				if (wait is IEnumerator e && !(wait is CustomYieldInstruction)) wait = Start(owner, e, null);
				if (wait is WaitForSeconds w) until = Player.timeD + w.seconds;
				if (!(wait is Coroutine k && k.done)) return;
			}
		}

		internal bool Ready()
		{
			if (wait is Coroutine k) return k.done;
			if (Player.frame <= waitFrame) return false;
			if (wait is CustomYieldInstruction y) return !y.keepWaiting;
			return !(wait is WaitForSeconds) || Player.timeD >= until - 1e-6;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Waits while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
