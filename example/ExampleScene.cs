/*
 * Builds the game's scenes in code, as a Unity scene file would: small helpers create objects at
 * world positions, add components and fill their public fields, and BuildPrototype or BuildMain
 * wires them together. Each build starts with Clear, because the two static fields outlive a load
 * and are read by the host in Example every frame: baseGame for credits and achievements, reelSets
 * for printing the reel window once a set lands. Screens sit at separate x positions (0, 2000,
 * 4000, 6000, 8000, 10000), each with its own camera, and only enabled cameras count as the screen
 * the host prints.
 */
using System.Collections.Generic;
using UnityEngine;

// The scenes as Unity would load them: objects, components and the fields the inspector sets.
// Art and sound are blank placeholders. Each screen has its own area (x) and its own camera.
public static class ExampleScene
{
	/// <summary>
	/// Set only by BuildMain and left null by BuildPrototype, so the host checks it before reading
	/// credits or achievements.
	/// </summary>
	public static ReelControlFSM baseGame;
	/// <summary>
	/// One entry per Watch call, in call order; the host keeps a spinning flag per index and prints
	/// a set's window only while its camera is enabled.
	/// </summary>
	public static List<KeyValuePair<Camera, ReelGameObject[]>> reelSets = new List<KeyValuePair<Camera, ReelGameObject[]>>();

	/// <summary>
	/// Every prototype reel gets its own sprite for each of these twelve names, in this order.
	/// </summary>
	static readonly string[] prototypeStrip = { "9", "10", "j", "q", "k", "g", "d", "c", "w", "o", "m", "b" };

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates whatever the
	/// parent's place; this is why children pass absolute x values such as 2000 rather than
	/// offsets.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static SpriteGameObject Sprite(string name, GameObject parent, float x, float y, float w, float h)
	{
		SpriteGameObject sgo = Obj(name, parent, x, y).AddComponent<SpriteGameObject>();
		sgo.width = w;
		sgo.height = h;
		// Centre-origin sprites, so the given x,y is the middle of the width by height quad.
		sgo.Flags = SpriteGameObject.ESpriteImageOriginFlags.ESIOF_Center;
		return sgo;
	}

	// A button: a sprite with normal/pushed/disabled frames and a collider of its quad.
	static ButtonScript Button(string name, GameObject parent, float x, float y)
	{
		SpriteGameObject sgo = Sprite(name, parent, x, y, 160, 80);
		sgo.animDesc[0].FrameIndexes = new int[] { 0, 1, 2 };
		ButtonScript bs = sgo.gameObject.AddComponent<ButtonScript>();
		// A blank 0.2 second clip (8820 samples at 44100 Hz) stands as the press sound.
		bs.pressAudioClip = Clip("button_press", 0.2f);
		return bs;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<TextMesh>();
	}

	static Bangup Meter(string name, GameObject parent, float x, float y)
	{
		TextMesh text = Text(name, parent, x, y);
		Bangup meter = text.gameObject.AddComponent<Bangup>();
		// Bangup writes its count into the TextMesh on its own object.
		meter.meterText = text;
		return meter;
	}

	// A camera on the object, in front of the screen it shows.
	static Camera Cam(GameObject go, bool on)
	{
		// Objects stand at z 0, so -100 puts the camera in front of them. This moves the whole
		// object, so any children already under it move too; Menu and the help pages call Cam
		// before adding children, which therefore stay at z 0.
		go.transform.position += new Vector3(0, 0, -100);
		Camera cam = go.AddComponent<Camera>();
		cam.enabled = on;
		return cam;
	}

	static ParticleSystem Particles(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<ParticleSystem>();
	}

	public static AudioClip Clip(string name, float seconds)
	{
		// Mono, 44100 Hz, not streamed; the sample count sets the length, e.g. 1.5 seconds gives
		// 66150 samples.
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	public static AnimationClip Anim(string name, float seconds)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		// as long as its curve: one key at its end
		clip.SetCurve("", typeof(Transform), "localScale.z", new AnimationCurve(new Keyframe(seconds, 1)));
		// Once lets the animation stop at its end, so loops such as BucketController's wait on
		// isPlaying finish after the clip's length.
		clip.wrapMode = WrapMode.Once;
		return clip;
	}

	static void Watch(Camera cam, ReelGameObject[] reels)
	{
		reelSets.Add(new KeyValuePair<Camera, ReelGameObject[]>(cam, reels));
	}

	// An object whose Animation plays the given clip by default.
	static Animation Animated(GameObject go, AnimationClip clip)
	{
		// An existing Animation is reused, so a second call only replaces the default clip;
		// callers that read .clip right after each call, as the wheel does three times on
		// WheelTop, get each clip even though the last one stays the default.
		Animation anim = go.GetComponent<Animation>() ? go.GetComponent<Animation>() : go.AddComponent<Animation>();
		anim.clip = clip;
		return anim;
	}

	// A reel; given a strip it holds its sprites already (the prototype), else the game hands it one.
	static ReelGameObject Reel(string name, GameObject parent, float x, float y, string[] strip)
	{
		ReelGameObject rgo = Obj(name, parent, x, y).AddComponent<ReelGameObject>();
		// Symbol sprites are 120 high, so with a height of 130 there are 10 units between symbols.
		rgo.symbolHeight = 130;
		if (strip != null)
		{
			rgo.spriteArray = new SpriteGameObject[strip.Length];
			for (int i = 0; i < strip.Length; i++)
			{
				// Each symbol starts at its reel's position, and each gets its own symbol_win clip
				// rather than a shared one.
				rgo.spriteArray[i] = Sprite(strip[i], rgo.gameObject, x, y, 120, 120);
				Animated(rgo.spriteArray[i].gameObject, Anim("symbol_win", 1));
			}
		}
		return rgo;
	}

	static ReelGameObject[] Reels(string prefix, GameObject parent, float x0, string[] strip)
	{
		ReelGameObject[] reels = new ReelGameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Five reels 200 apart centred on x0 at y 60: x0 0 gives -400, -200, 0, 200, 400, and
			// x0 2000 gives 1600 to 2400.
			reels[i] = Reel(prefix + i, parent, x0 - 400 + 200 * i, 60, strip);
		}
		return reels;
	}

	static void Clear()
	{
		// Without this a second load would add its reel sets after those of the first and keep a
		// stale baseGame.
		baseGame = null;
		reelSets.Clear();
	}

	// The prototype: ReelControl beside its reels Reel0..Reel4 under one parent, a camera above them,
	// the editor tools and a fade.
	public static void BuildPrototype()
	{
		Clear();
		GameObject root = Obj("Prototype", null, 0, 0);
		Camera cam = Cam(Obj("Camera", root, 0, 0), true);
		// The prototype's camera window and its Fade sprite are both 1024 by 768.
		cam.gameObject.AddComponent<Camera2DWindow>().desiredResolution = new Vector2(1024, 768);
		GameObject reels = Obj("Reels", root, 0, 0);
		Watch(cam, Reels("Reel", reels, 0, prototypeStrip));
		GameObject rcObject = Obj("ReelControl", reels, 0, 0);
		for (int i = 0; i < 5; i++)
		{
			rcObject.AddComponent<AudioSource>(); // ambient, spin, win, bonus, bonus track
		}
		ReelControl rc = rcObject.AddComponent<ReelControl>();
		rc.ambientSound = Clip("ambient", 30);
		rc.winSound = Clip("win", 1);
		rc.spinSounds = new AudioClip[] { Clip("reel_spin", 1.5f) };
		rc.bonusSound = Clip("bonus", 2);
		rc.bonusTrackSound = Clip("bonus_track", 30);

		Obj("ScreenShot", null, 0, 0).AddComponent<ScreenShot>();
		GameObject test = Obj("testCode", null, 0, 0);
		// The test code gets a RandomMgr on a separate object of its own.
		test.AddComponent<testCode>().rng = Obj("RandomMgr", null, 0, 0).AddComponent<RandomMgr>();
		GameObject reveal = Obj("RevealObject", null, 0, 300);
		Sprite("RevealSprite", reveal, 0, 300, 100, 100);
		reveal.AddComponent<RevealObject>();
		Fade fade = Sprite("Fade", root, 0, 0, 1024, 768).gameObject.AddComponent<Fade>();
		fade.fadeTime = 2;
	}

	// The game: base game, witch free spins with the wheel, menu, help pages, server credits, managers.
	public static void BuildMain()
	{
		Clear();
		RandomMgr rng = Obj("RandomMgr", null, 0, 0).AddComponent<RandomMgr>();
		SoundMgr soundMgr = Obj("SoundMgr", null, 0, 0).AddComponent<SoundMgr>();
		// the sounds the scripts play by name
		soundMgr.sounds = new AudioClip[] { Clip("steam_fx", 1), Clip("gemGlowvC", 1), Clip("lvl_up", 1), Clip("bling", 1), Clip("KT_SFX_ONESHOT", 1), Clip("wheel_sfx_beep", 0.1f) };
		CALRERAGameCenter gameCenter = Obj("GameCenter", null, 0, 0).AddComponent<CALRERAGameCenter>();

		// base game, x = 0
		GameObject baseRoot = Obj("BaseGame", null, 0, 0);
		Camera baseCam = Cam(Obj("BaseCamera", baseRoot, 0, 0), true);
		baseRoot.AddComponent<IosTouches>();
		baseGame = baseRoot.AddComponent<ReelControlFSM>();
		baseGame.baseCam = baseCam;
		// With a null strip the reels hold no sprites yet; per Reel's comment the game hands them
		// one.
		baseGame.rgoList = new List<ReelGameObject>(Reels("Reel", baseRoot, 0, null));
		baseGame.spinButton = Button("SpinButton", baseRoot, 350, -300);
		baseGame.menuButton = Button("MenuButton", baseRoot, -350, -300);
		baseGame.lineBetText = Text("WinText", baseRoot, 0, -220);
		baseGame.freeSpinText = Text("FreeSpinsText", baseRoot, 0, -260);
		baseGame.creditMeter = Meter("CreditMeter", baseRoot, 0, 330);
		baseGame.symbolAnimation = Anim("symbol_win", 1);
		baseGame.spinSounds = new AudioClip[] { Clip("reel_spin", 1.5f) };
		// ToArray copies the list, but the array holds the same reel objects, so the host watches
		// the reels the game spins.
		Watch(baseCam, baseGame.rgoList.ToArray());

		// witch free spins, x = 2000: disabled until the base game hands it spins
		GameObject fsRoot = Obj("FreeSpinGame", null, 2000, 0);
		Camera fsCam = Cam(Obj("FreeSpinCamera", fsRoot, 2000, 0), false);
		WitchFreeSpinFSM fs = fsRoot.AddComponent<WitchFreeSpinFSM>();
		// Both the free-spin script and its camera start off, so the host's first screen is
		// BaseCamera alone.
		fs.enabled = false;
		fs.baseCam = fsCam;
		fs.rgoList = new List<ReelGameObject>(Reels("FreeReel", fsRoot, 2000, null));
		fs.spinButton = Button("FreeSpinButton", fsRoot, 2350, -300);
		fs.lineBetText = Text("FreeWinText", fsRoot, 2000, -220);
		fs.freeSpinText = Text("FreeSpinsLeftText", fsRoot, 2000, -260);
		fs.creditMeter = Meter("FreeCreditMeter", fsRoot, 2000, 330);
		// The free-spin game shares the base game's AnimationClip instance.
		fs.symbolAnimation = baseGame.symbolAnimation;
		fs.spinSounds = new AudioClip[] { Clip("free_spin", 1.5f) };
		fs.freeSpinGameObject = Animated(Sprite("FreeSpinsBanner", fsRoot, 2000, 250, 400, 60).gameObject, Anim("banner", 1)).gameObject;
		// Placed at y -1000, below the screen area the free-spin camera shows.
		fs.steamPrefab = Particles("SteamPrefab", fsRoot, 2000, -1000);
		fs.bucketMagic = Particles("BucketMagic", fsRoot, 2000, 0);
		fs.bucketControllers = new BucketController[5];
		fs.activeWilds = new GameObject[4];
		// Indexed [high symbol][reel]: four rows of five, one row per ExpandH name.
		ExpandController[][] expand = new ExpandController[4][];
		for (int i = 0; i < 5; i++)
		{
			// 1600 + 200 * i matches the free-spin reels' x (2000 - 400 + 200 * i), so each bucket
			// sits above its reel.
			float x = 1600 + 200 * i;
			GameObject bucket = Sprite("Bucket" + i, fsRoot, x, 270, 100, 60).gameObject;
			Animated(bucket, Anim("dump", 1));
			fs.bucketControllers[i] = bucket.AddComponent<BucketController>();
		}
		for (int h = 0; h < 4; h++)
		{
			fs.activeWilds[h] = Obj("ActiveWildH" + (h + 1), fsRoot, 1700 + 200 * h, 200);
			// Four wild markers at x 1700 to 2300, between the reel columns, with their sprites
			// hidden.
			Sprite("ActiveWildH" + (h + 1) + "Sprite", fs.activeWilds[h], 1700 + 200 * h, 200, 80, 80).Visible = false;
			expand[h] = new ExpandController[5];
			for (int i = 0; i < 5; i++)
			{
				string name = "ExpandH" + (h + 1) + "_" + i;
				GameObject eo = Obj(name, fsRoot, 1600 + 200 * i, 60);
				SpriteGameObject sprite = Sprite(name + "Sprite", eo, 1600 + 200 * i, 60, 120, 390);
				// A fresh clip per object, switched from Anim's Once to Loop, added under its name
				// next to the intro clip, which stays the default.
				AnimationClip loop = Anim("EXPAND_LOOP", 1);
				loop.wrapMode = WrapMode.Loop;
				Animated(sprite.gameObject, Anim("EXPAND_INTRO", 1)).AddClip(loop, loop.name);
				Particles(name + "Sparks", eo, 1600 + 200 * i, 60);
				ExpandController ec = expand[h][i] = eo.AddComponent<ExpandController>();
				ec.expandSGO = sprite;
				ec.expandLoop = Clip("expand_loop", 1);
				ec.soundMgr = soundMgr;
			}
		}
		fs.expandingSymbolsH1 = expand[0];
		fs.expandingSymbolsH2 = expand[1];
		fs.expandingSymbolsH3 = expand[2];
		fs.expandingSymbolsH4 = expand[3];
		Watch(fsCam, fs.rgoList.ToArray());
		baseGame.freeSpinGame = fs;

		// the wheel, over the free-spin reels
		GameObject wheelObject = Obj("Wheel", fsRoot, 2000, 60);
		WheelSimpleFSM wheel = wheelObject.AddComponent<WheelSimpleFSM>();
		fs.wheel = wheel;
		wheel.acc = 300;
		wheel.maxVel = 600;
		wheel.teaseVel = 150;
		wheel.timesAround = 4;
		// Six wheel symbols; wheelAwardXfms below gets one transform per symbol, sized from this
		// array.
		wheel.wheelSyms = new ESymbols[] { ESymbols.eSymH1, ESymbols.eSymH2, ESymbols.eSymH3, ESymbols.eSymH4, ESymbols.eSymWild, ESymbols.eSymProgressive };
		GameObject top = Obj("WheelTop", wheelObject, 2000, 60);
		wheel.wheelTopObject = top;
		wheel.wheelStopAnim = Animated(top, Anim("wheel_stop", 0.5f)).clip;
		wheel.wheelOutroAnim = Animated(top, Anim("wheel_outro", 1)).clip;
		wheel.wheelIntroAnim = Animated(top, Anim("wheel_intro", 1)).clip;
		wheel.wheelAwardCenter = Sprite("WheelCenter", top, 2000, 60, 300, 300).transform;
		wheel.wheelAwardXfms = new Transform[wheel.wheelSyms.Length];
		for (int i = 0; i < wheel.wheelSyms.Length; i++)
		{
			// All award transforms start at the same point, 120 above the wheel's centre, as
			// children of the centre sprite.
			wheel.wheelAwardXfms[i] = Obj("WheelAward" + i, wheel.wheelAwardCenter.gameObject, 2000, 180).transform;
		}
		wheel.wheelSpinSigns = new Renderer[]
		{
			Sprite("WheelSignLeft", top, 1750, 60, 100, 60).GetComponent<Renderer>(),
			Sprite("WheelSignRight", top, 2250, 60, 100, 60).GetComponent<Renderer>(),
		};
		wheel.awardFont = Obj("AwardFont", wheelObject, 2000, 60).AddComponent<CustomFont>();
		wheel.startSpinButton = Button("WheelSpinButton", wheelObject, 2000, -300);
		wheel.wheelLoopClip = Clip("wheel_loop", 1);
		wheel.wheelStopClip = Clip("wheel_stop", 1);
		wheel.musicClip = Clip("wheel_music", 10);
		wheel.blingClip = Clip("bling", 1);
		wheel.soundMgr = soundMgr;

		// the retrigger display: one child per count of spins
		RetriggerController retrigger = Obj("Retrigger", fsRoot, 2000, 0).AddComponent<RetriggerController>();
		GameObject spins = Obj("RetriggerSpins", retrigger.gameObject, 2000, 0);
		foreach (string n in new string[] { "05_MFSA", "08_MFSA", "15_MFSA", "20_MFSA" })
		{
			Sprite(n, spins, 2000, 0, 300, 100).Visible = false;
		}
		Animated(spins, Anim("retrigger", 1.5f));
		// A single RetriggerSpins holds all four spin-count sprites and the one retrigger
		// animation.
		RetriggerSpins retriggerSpins = spins.AddComponent<RetriggerSpins>();
		retriggerSpins.soundEffect = Clip("retrigger_fx", 1);
		retrigger.retriggerObjects = new RetriggerSpins[] { retriggerSpins };

		ConfigMath math = Obj("ConfigMath", null, 0, 0).AddComponent<ConfigMath>();
		math.baseGame = baseGame;
		math.bonusGame = fs;

		// the menu, x = 4000: the camera, the popup and the menu on one object
		GameObject menuObject = Obj("Menu", null, 4000, 0);
		// The camera is on the menu object itself, so the menu moves to z -100 before any of its
		// children exist.
		Cam(menuObject, false);
		menuObject.AddComponent<DialogPopupMgr>().dialogText = Text("DialogText", menuObject, 4000, 0);
		MenuScreen menu = menuObject.AddComponent<MenuScreen>();
		baseGame.menuScreen = menu;
		menu.gameCenter = gameCenter;
		menu.baseGameControlFSM = baseGame;
		menu.bonusGameControlFSM = fs;
		menu.returnToGame = Button("ReturnButton", menuObject, 3750, 250);
		menu.helpPaysButton = Button("HelpButton", menuObject, 3950, 250);
		menu.calreraWebsiteButton = Button("WebsiteButton", menuObject, 4150, 250);
		menu.fantasyModeButton = Button("FantasyButton", menuObject, 4350, 250);
		// The fantasy button is made a toggle; every other button keeps the default type.
		menu.fantasyModeButton.toggleButtonType = true;
		menu.addCredits = Button("AddCreditsButton", menuObject, 3750, 130);
		menu.cashoutCredits = Button("CashoutButton", menuObject, 3950, 130);
		menu.leaderBoardButton = Button("LeaderBoardButton", menuObject, 4150, 130);
		menu.achievementButton = Button("AchievementButton", menuObject, 4350, 130);
		menu.autoCasinoButton = Button("AutoCasinoButton", menuObject, 3950, 10);
		menu.adButton = Button("AdButton", menuObject, 3750, 10);
		menu.adSGO = Sprite("AdSprite", menuObject, 3750, 10, 160, 80);
		menu.cashMeter = Meter("CashMeter", menuObject, 4000, 340);
		menu.statsText = Text("StatsText", menuObject, 4000, -300);
		gameCenter.bigWinText = Text("BigWinText", menuObject, 4000, -340);
		// the achievement sprites, as CALRERAGameCenter indexes them: five of a kind of L1..L3, M1..M3, H1..H5
		string[] achievements = { "five_lp1", "five_lp2", "five_lp3", "five_mp1", "five_mp2", "five_mp3", "five_hp1", "five_hp2", "five_hp3", "five_hp4", "five_hp5" };
		gameCenter.achievementArr = new SpriteGameObject[achievements.Length];
		for (int i = 0; i < achievements.Length; i++)
		{
			// Eleven 50 by 50 sprites in a row from x 3700 to 4300, 60 apart; the host prints each
			// one's name the first time its object is active.
			gameCenter.achievementArr[i] = Sprite(achievements[i], menuObject, 3700 + 60 * i, -250, 50, 50);
		}

		// rate me: its own sprite with the yes and no buttons as children
		SpriteGameObject rateMe = Sprite("RateMe", menuObject, 4250, -120, 360, 200);
		menu.rateMeDialog = rateMe.gameObject.AddComponent<CALRERARateMe>();
		menu.rateMeDialog.gameCenter = gameCenter;
		// Both answer buttons are children of the RateMe sprite, so they move and activate with
		// it.
		menu.rateMeDialog.yesButton = Button("RateYesButton", rateMe.gameObject, 4160, -170);
		menu.rateMeDialog.noThanksButton = Button("RateNoButton", rateMe.gameObject, 4340, -170);

		// the IAP menu's background, whose list of buttons starts at its left (x 3560), left of the menu's buttons;
		// the prefabs are kept inactive, out of the scene's way
		GameObject iapBG = Obj("IAPMenuBG", menuObject, 3928, 0);
		Mesh quad = new Mesh();
		// A quad of 800 by 600 centred on the object, giving it a mesh with bounds and a centre at
		// its own position.
		quad.vertices = new Vector3[] { new Vector3(-400, -300, 0), new Vector3(400, -300, 0), new Vector3(-400, 300, 0), new Vector3(400, 300, 0) };
		iapBG.AddComponent<MeshFilter>().mesh = quad;
		// The renderer is off, so the quad itself is never drawn, and the object stays inactive
		// until the menu turns it on.
		iapBG.AddComponent<MeshRenderer>().enabled = false;
		iapBG.SetActive(false);
		menu.iapMenuBG = iapBG;
		// The IAP prefabs have no parent, sit far off at x -10000 and are inactive, so they never
		// show or take touches themselves.
		menu.iapButtonPrefab = Button("IAPButton", null, -10000, 0);
		menu.iapButtonPrefab.gameObject.SetActive(false);
		menu.iapTextPrefab = Text("IAPText", null, -10000, 0);
		menu.iapTextPrefab.gameObject.SetActive(false);
		menu.iapTextShadPrefab = Text("IAPTextShadow", null, -10000, 0);
		menu.iapTextShadPrefab.gameObject.SetActive(false);

		// help pages, x = 6000 and 8000; the last has no next button
		HelpPaysMenu[] pages = new HelpPaysMenu[2];
		// Built from the last page back so that pages[1] already exists when page 1 (index 0)
		// links to it as its next page.
		for (int p = 1; p >= 0; p--)
		{
			// p 1 gives x 8000 and p 0 gives x 6000.
			float x = 6000 + 2000 * p;
			GameObject page = Obj("HelpPage" + (p + 1), null, x, 0);
			Cam(page, false);
			pages[p] = page.AddComponent<HelpPaysMenu>();
			pages[p].mainMenu = menu;
			pages[p].baseGameControlFSM = baseGame;
			pages[p].returnToMainMenu = Button("HelpReturnButton" + (p + 1), page, x - 300, -300);
			if (p == 0)
			{
				pages[p].nextHelpButton = Button("HelpNextButton1", page, x + 300, -300);
				pages[p].nextHelpMenu = pages[1];
				// Only the first help page shows the device ID text.
				pages[p].deviceID = Text("DeviceIDText", page, x, -340);
			}
		}
		menu.helpPaysMenu = pages[0];

		// the server credit award, x = 10000
		ServerCredits server = Obj("ServerCredits", null, 10000, 0).AddComponent<ServerCredits>();
		// The server screen's camera is on a child object, so the ServerCredits object itself
		// stays at z 0.
		server.serverCamera = Cam(Obj("ServerCamera", server.gameObject, 10000, 0), false);
		server.tm = Text("ServerText", server.gameObject, 10000, 0);
		// The shadow is offset 4 right and 4 down from the text it backs.
		server.tmShadow = Text("ServerTextShadow", server.gameObject, 10004, -4);
		server.particles = Particles("ServerParticles", server.gameObject, 10000, 0);
	}
}
