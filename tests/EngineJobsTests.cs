/*
 * Checks the game's smaller engine parts, each in a world cleared by Player.Reset: the sound
 * manager's source pool, fades and stream; the retrigger, server-credit and fade effects; the
 * generic state machine; LastQ; screenshots; the camera window gizmo; and the material dump and
 * the reveal lookup. Most results are read from the text lines in Player.Records, from component
 * state, or from Gizmos.drawn. Objects are built inside Player.LoadScene, so fields set there are
 * in place before Awake and OnEnable run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineJobsTests
{
	/// <summary>
	/// The clips are set inside build, so they are already there when the manager's Awake runs
	/// after build returns.
	/// </summary>
	static SoundMgr MakeSoundMgr(params AudioClip[] clips)
	{
		SoundMgr mgr = null;
		Player.LoadScene(() =>
		{
			mgr = new GameObject("Sound").AddComponent<SoundMgr>();
			mgr.sounds = clips;
		});
		return mgr;
	}

	[Fact]
	public void SoundPlaysByNameOnceAndRecyclesItsPool()
	{
		Player.Reset();
		SoundMgr mgr = MakeSoundMgr(ExampleScene.Clip("bling", 0.5f), ExampleScene.Clip("loop", 0.5f));
		// Between them the two calls must record the clip once, and it must still be playing
		// afterwards.
		mgr.PlaySound("BLING");
		mgr.PlaySoundOnce("bling");
		Assert.Single(Player.Records.FindAll(r => r == "sound: bling"));
		Assert.True(mgr.SoundPlaying("bling"));
		// One second outlasts the half-second clip.
		Player.Run(1f);
		Assert.False(mgr.SoundPlaying("bling"));

		// eight sources: the ninth finds none until one is done and back in the pool
		for (int i = 0; i < 9; i++)
			mgr.PlaySound("loop", true);
		Assert.Contains("warning: Ran out of audio sources!", Player.Records);
		// a fading spin sound finds no source either, and nothing fails
		mgr.PlayOrResetClipWaitAndFadeDown(ExampleScene.Clip("spin", 1f), 1f, 1f, 0.5f, 0.1f);
		Player.Step();
		Assert.DoesNotContain(Player.Records, r => r.StartsWith("error"));
		// Stopping the loops frees their sources; the next frame lets them return to the pool
		// before bling asks for one.
		mgr.StopSound("loop");
		Player.Step();
		mgr.PlaySound("bling");
		Assert.True(mgr.SoundPlaying("bling"));
	}

	[Fact]
	public void SoundFadeStopsAndUnmanagedClipsReturnToThePool()
	{
		Player.Reset();
		AudioClip loop = ExampleScene.Clip("loop", 1f);
		SoundMgr mgr = MakeSoundMgr(loop);
		mgr.PlayClip(loop, true);
		mgr.FadeStopAll(0.5f);
		// 0.2 seconds into a 0.5-second fade the loop still plays; by 0.7 seconds it has stopped.
		Player.Run(0.2f);
		Assert.True(mgr.SoundPlaying("loop"));
		Player.Run(0.5f);
		Assert.False(mgr.SoundPlaying("loop"));

		mgr.PlayClipUnmanaged(loop, true);
		Assert.True(mgr.GetSourceFromClip(loop).isPlaying);
		// Released, the unmanaged source rejoins the pool, so eight looping sounds then find
		// sources without the warning.
		mgr.ReleaseUnmanaged(loop);
		for (int i = 0; i < 8; i++)
			mgr.PlaySound("loop", true);
		Assert.DoesNotContain("warning: Ran out of audio sources!", Player.Records);
	}

	[Fact]
	public void StreamPausesAndResumesWithTheApplication()
	{
		Player.Reset();
		SoundMgr mgr = MakeSoundMgr();
		mgr.PlayStream("music.ogg");
		Assert.True(mgr.StreamPlaying());
		// Pausing and resuming the application must leave the stream reported as playing.
		Player.ApplicationPause(true);
		Assert.True(mgr.StreamPlaying());
		Player.ApplicationPause(false);
		Assert.True(mgr.StreamPlaying());
		mgr.StopStream();
		Assert.False(mgr.StreamPlaying());
	}

	[Fact]
	public void RetriggerShowsItsSpinsThenHidesAndReturnsToThePool()
	{
		Player.Reset();
		RetriggerController controller = null;
		RetriggerSpins spins = null;
		Player.LoadScene(() =>
		{
			GameObject go = new GameObject("Retrigger");
			spins = go.AddComponent<RetriggerSpins>();
			spins.soundEffect = ExampleScene.Clip("retrigger", 0.5f);
			AnimationClip clip = ExampleScene.Anim("show", 1f);
			Animation anim = go.AddComponent<Animation>();
			anim.AddClip(clip, "show");
			anim.clip = clip;
			// One hidden child per name; ShowRetrigger(8) must show child 1 and ShowRetrigger(20)
			// child 3.
			foreach (string n in new string[] { "05_MFSA", "08_MFSA", "15_MFSA", "20_MFSA" })
			{
				GameObject child = new GameObject(n);
				child.AddComponent<MeshRenderer>().enabled = false;
				child.transform.parent = go.transform;
			}
			controller = new GameObject("Controller").AddComponent<RetriggerController>();
			controller.retriggerObjects = new RetriggerSpins[] { spins };
		});

		controller.ShowRetrigger(8);
		Player.Step();
		Assert.True(spins.transform.GetChild(1).GetComponent<Renderer>().enabled);
		Assert.False(spins.transform.GetChild(0).GetComponent<Renderer>().enabled);
		Assert.Contains("sound: retrigger", Player.Records);
		Assert.True(spins.GetComponent<Animation>().isPlaying);

		// The shown clip lasts 1 second; within 4 seconds the effect must end and hide its child
		// again.
		Assert.True(Player.RunUntil(() => !spins.playing, 4f));
		Assert.False(spins.transform.GetChild(1).GetComponent<Renderer>().enabled);
		// One frame lets the effect return to the pool before it is asked for again.
		Player.Step();
		controller.ShowRetrigger(20);
		Player.Step();
		Assert.True(spins.transform.GetChild(3).GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void ServerCreditAwardShowsTextCameraAndParticlesThenClears()
	{
		Player.Reset();
		ServerCredits award = null;
		Player.LoadScene(() =>
		{
			award = new GameObject("Award").AddComponent<ServerCredits>();
			award.tm = new GameObject("AwardText").AddComponent<TextMesh>();
			award.tmShadow = new GameObject("AwardShadow").AddComponent<TextMesh>();
			award.serverCamera = new GameObject("AwardCam").AddComponent<Camera>();
			award.particles = new GameObject("AwardFx").AddComponent<ParticleSystem>();
		});
		Player.Step();
		Assert.False(award.serverCamera.enabled);

		// A 4-second award: the particles stop by 1.5 seconds, and the camera stays on until 1.5 +
		// 3 = 4.5 seconds have passed.
		award.DoServerCreditAward("Free credits!", 4f, true);
		Assert.Equal("Free credits!", award.tm.text);
		Assert.True(award.serverCamera.enabled);
		Assert.True(award.particles.isPlaying);
		Player.Run(1.5f);
		Assert.False(award.particles.isPlaying);
		Assert.True(award.serverCamera.enabled);
		Player.Run(3f);
		Assert.False(award.serverCamera.enabled);
		Assert.Equal("", award.tm.text);
	}

	[Fact]
	public void FadeBlendsTheColourThenHides()
	{
		Player.Reset();
		Fade fade = null;
		Player.LoadScene(() =>
		{
			GameObject go = new GameObject("Fade");
			go.AddComponent<MeshRenderer>();
			fade = go.AddComponent<Fade>();
			fade.fadeTime = 1f;
		});
		// Fade has set red during the scene load, before any frame has run.
		Material mat = fade.GetComponent<Renderer>().material;
		Assert.Equal(new Color(1, 0, 0, 1), mat.GetColor("_Color"));
		// Halfway through a 1-second fade, red is about half.
		Player.Run(0.5f);
		Color mid = mat.GetColor("_Color");
		Assert.InRange(mid.r, 0.4f, 0.6f);
		Assert.Equal(1f, mid.a);
		// At 0.5 + 0.6 = 1.1 seconds the fade is done, the colour is white, and the object is
		// inactive.
		Player.Run(0.6f);
		Assert.Equal(Color.white, mat.GetColor("_Color"));
		Assert.False(fade.gameObject.activeSelf);
	}

	/// <summary>
	/// The context every state receives, and its log of entries and exits.
	/// </summary>
	class Machine
	{
		public bool go;
		public List<string> log = new List<string>();
	}

	class LoggingState : FSMState<Machine>
	{
		string name;
		public LoggingState(string name) { this.name = name; }
		public override void DoBeforeEntering(Machine m) { m.log.Add("enter " + name); }
		public override void DoBeforeLeaving(Machine m) { m.log.Add("leave " + name); }
	}

	[Fact]
	public void FsmEntersTheFirstStateAndFollowsTheFirstTrueTransition()
	{
		Player.Reset();
		Machine m = new Machine();
		FSMSystem<Machine> fsm = new FSMSystem<Machine>();
		LoggingState a = new LoggingState("a"), b = new LoggingState("b"), c = new LoggingState("c");
		fsm.AddState(a);
		fsm.AddState(b);
		fsm.AddState(c);
		fsm.AddState(b);
		a.AddTransition(() => m.go, b);
		a.AddTransition(() => true, c);
		// A null condition must be rejected with an error record, not added.
		a.AddTransition(null, c);

		// The first update enters a, the first state added. Its first condition is false because
		// go is false, so it follows the second and leaves a for c.
		fsm.Update(m);
		Assert.Same(c, fsm.CurrentState);
		Assert.Equal(new[] { "enter a", "leave a", "enter c" }, m.log);
		Assert.Contains("error: FSMState ERROR: NullTransition is not allowed for a real transition", Player.Records);

		m.go = true;
		// Going back to a with go now true, the first true transition wins and leads to b.
		fsm.SetCurrentState(a);
		fsm.Update(m);
		Assert.Same(b, fsm.CurrentState);

		// A transition b has no entry for leaves the machine in b and records an error.
		fsm.PerformTransition(() => true, m);
		Assert.Same(b, fsm.CurrentState);
		Assert.Contains(Player.Records, r => r.StartsWith("error: FSM ERROR: State"));
	}

	[Fact]
	public void LastQRemembersTheLastItemEnqueued()
	{
		LastQ<int> q = new LastQ<int>();
		q.Enqueue(1);
		q.Enqueue(2);
		// Dequeue is first in, first out, while Last keeps the latest item enqueued.
		Assert.Equal(1, q.Dequeue());
		Assert.Equal(2, q.Last);
	}

	[Fact]
	public void ScreenShotInTheEditorWritesAShotPerPressAndIsOffInThePlayer()
	{
		Player.Reset();
		Application.isEditor = true;
		ScreenShot shot = null;
		Player.LoadScene(() => shot = new GameObject("Shot").AddComponent<ScreenShot>());
		// S is held for two frames but gives one shot, then is released and pressed again for the
		// second, so a shot comes per press, not per held frame.
		Input.SetKey(KeyCode.S, true);
		Player.Step();
		Player.Step();
		Input.SetKey(KeyCode.S, false);
		Player.Step();
		Input.SetKey(KeyCode.S, true);
		Player.Step();
		Assert.Equal(new[] { "screenshot: ScreenShot0.png", "screenshot: ScreenShot1.png" }, Player.Records.FindAll(r => r.StartsWith("screenshot")));
		// The shot is written to the working directory under its recorded name.
		Assert.True(System.IO.File.Exists("ScreenShot1.png"));

		// Reset turns isEditor off again, so this time the object must deactivate itself and take
		// no shot.
		Player.Reset();
		Player.LoadScene(() => shot = new GameObject("Shot").AddComponent<ScreenShot>());
		Input.SetKey(KeyCode.S, true);
		Player.Step();
		Assert.False(shot.gameObject.activeSelf);
		Assert.DoesNotContain(Player.Records, r => r.StartsWith("screenshot"));
	}

	[Fact]
	public void CameraWindowGizmoDrawsTheDesiredResolution()
	{
		Player.Reset();
		Player.LoadScene(() =>
		{
			Camera2DWindow window = new GameObject("Window").AddComponent<Camera2DWindow>();
			// The gizmo is centred on this position and sized by the desired resolution.
			window.transform.position = new Vector3(10, 20, 0);
			window.desiredResolution = new Vector2(960, 640);
		});
		Player.DrawGizmos();
		Assert.Single(Gizmos.drawn);
		Assert.Equal(new Vector3(10, 20, 0), Gizmos.drawn[0].center);
		Assert.Equal(new Vector3(960, 640, 0), Gizmos.drawn[0].size);
		Assert.Equal(Color.yellow, Gizmos.drawn[0].color);
	}
	[Fact]
	public void TestCodeDumpsTheMaterialsOnceAndRevealObjectFindsItsChildRenderer()
	{
		Player.Reset();
		testCode dump = null;
		RevealObject reveal = null;
		Player.LoadScene(() =>
		{
			dump = new GameObject("TestCode").AddComponent<testCode>();
			GameObject shown = new GameObject("Shown");
			reveal = shown.AddComponent<RevealObject>();
			GameObject child = new GameObject("Art");
			child.transform.parent = shown.transform;
			// Reading material creates the renderer's instance, and the dump must list it under
			// this name.
			child.AddComponent<MeshRenderer>().material.name = "witch";
		});
		// The renderer is found during the scene load, before any frame.
		Assert.Same(reveal.transform.GetChild(0).GetComponent<Renderer>(), reveal.rend);
		dump.doit = true;
		Player.Step();
		// Two frames with doit set give one dump, and doit is cleared after it.
		Player.Step();
		Assert.Single(Player.Records.FindAll(r => r.StartsWith("error: DUMP: material witch")));
		Assert.False(dump.doit);
	}
}
