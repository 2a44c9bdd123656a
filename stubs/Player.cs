// The host's side of the stand-in (not Unity's API): builds a scene, steps the player loop and records what the player would see or hear.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public static class Player
	{
		public static float frameTime = 1f / 30;
		public static readonly List<string> Records = new List<string>();
		public static event Action<string> Recorded;

		internal static double timeD;
		internal static int frame;
		internal static bool loading;
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> doomed = new List<Object>();

		internal static void Record(string what)
		{
			Records.Add(what);
			Recorded?.Invoke(what);
		}

		public static void Reset()
		{
			foreach (Object o in Object.all) o.destroyed = true;
			Object.all.Clear();
			behaviours.Clear();
			routines.Clear();
			doomed.Clear();
			loading = false;
			timeD = 0;
			frame = 0;
			frameTime = 1f / 30;
			Screen.width = 1024;
			Screen.height = 768;
			Input.Clear();
			GUI.Clear();
			Gizmos.Clear();
			Records.Clear();
			PlayerPrefs.Load();
			Application.isEditor = false;
			Prime31.GoogleIAB.Reset();
			AGSClient.Reset();
		}

		// build() makes the scene with Awake held back; then Awake and OnEnable run in creation order, as a scene load does.
		public static void LoadScene(Action build)
		{
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			foreach (Object o in Object.all.ToArray())
			{
				if (!(o is GameObject g) || g.destroyed) continue;
				if (g.activeCache && !g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) c.Deactivate();
				g.activeCache = g.activeInHierarchy;
			}
			foreach (Object o in Object.all.ToArray())
				if (o is Component c && !c.destroyed && c.go.activeCache) c.Activate();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.go.activeInHierarchy;
		}

		/// <summary>
		/// Each frame sends only Start, Update and OnGUI, with OnGUI once. Unity's player loop also
		/// calls FixedUpdate and LateUpdate and may call OnGUI several times a frame, so those
		/// methods in game code never run here.
		/// </summary>
		public static void Step()
		{
			frame++;
			timeD += frameTime;
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					mb.Message("Start");
				}
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Runs(mb)) mb.Message("Update");
			bool progressed = true;
			while (progressed)
			{
				progressed = false;
				foreach (Coroutine c in routines.ToArray())
				{
					if (c.done || c.stopped) continue;
					if (!c.owner || !c.owner.go.activeInHierarchy) c.stopped = true;
					else if (c.Ready())
					{
						c.Advance();
						progressed = true;
					}
				}
				routines.RemoveAll(c => c.done || c.stopped);
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Runs(mb)) mb.Message("OnGUI");
			while (doomed.Count > 0)
			{
				Object[] now = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in now) Object.DestroyImmediate(o);
			}
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int steps = (int)Math.Ceiling(seconds / frameTime - 1e-4);
			for (int i = 0; i < steps; i++) Step();
		}

		// While a WWW request is unanswered, each frame also waits up to frameTime of real time for it.
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			double end = timeD + maxSeconds - 1e-6;
			while (!done() && timeD < end)
			{
				SpinWait.SpinUntil(() => WWW.inFlight == 0, (int)(frameTime * 1000));
				Step();
			}
			return done();
		}

		static void Send(string message, object arg = null)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && mb.go.activeInHierarchy) mb.Message(message, arg);
		}

		public static void ApplicationPause(bool pause) { Send("OnApplicationPause", pause); }

		public static void ApplicationQuit()
		{
			Send("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void DrawGizmos() { Send("OnDrawGizmos"); }
	}
}
