using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Builds the game's objects as a scene does: components on objects, public fields set as the inspector would.
static class Scene
{
	// a game on five reels with its camera and texts; strips null: ConfigMath hands them
	public static T Game<T>(string name, ConfigMath.SSymbolNameWeights[][] strips) where T : ReelControlFSM
	{
		GameObject go = new GameObject(name);
		T game = go.AddComponent<T>();
		// The game's camera sits on the game's own object; tests switch cameras to check which
		// game or menu is showing.
		game.baseCam = go.AddComponent<Camera>();
		game.lineBetText = new GameObject(name + "Text").AddComponent<TextMesh>();
		game.freeSpinText = new GameObject(name + "Spins").AddComponent<TextMesh>();
		game.symbolAnimation = ExampleScene.Anim("", 0.5f);
		game.rgoList = new List<ReelGameObject>();
		for (int i = 0; i < 5; i++)
			game.rgoList.Add(new GameObject(name + "Reel" + i).AddComponent<ReelGameObject>());
		game.reelDefsArr = strips;
		return game;
	}

	// the base game with RandomMgr, SoundMgr, its spin button and its menu (DoMenu only: its buttons are not here)
	public static ReelControlFSM Base(ConfigMath.SSymbolNameWeights[][] strips = null)
	{
		// Clearing saved prefs makes each game start from its fresh-player credits rather than
		// from a value an earlier test saved.
		PlayerPrefs.DeleteAll();
		new GameObject("Rng").AddComponent<RandomMgr>();
		new GameObject("Sound").AddComponent<SoundMgr>().sounds = new AudioClip[0];
		ReelControlFSM game = Game<ReelControlFSM>("Base", strips);
		game.spinButton = new GameObject("Spin").AddComponent<ButtonScript>();
		game.creditMeter = new GameObject("Meter").AddComponent<Bangup>();
		game.creditMeter.meterText = new GameObject("MeterText").AddComponent<TextMesh>();
		game.menuScreen = new GameObject("Menu").AddComponent<MenuScreen>();
		// The menu's camera starts off, so only the base camera shows; opening the IAP list must
		// turn it on.
		game.menuScreen.gameObject.AddComponent<Camera>().enabled = false;
		game.menuScreen.baseGameControlFSM = game;
		// The menu stays disabled until something in the game opens it.
		game.menuScreen.enabled = false;
		return game;
	}

	// the free-spin game, a disabled component until the base game hands it its spins, with its wheel
	public static WitchFreeSpinFSM Witch(ReelControlFSM baseGame, ConfigMath.SSymbolNameWeights[][] strips = null)
	{
		WitchFreeSpinFSM witch = Game<WitchFreeSpinFSM>("Witch", strips);
		// The free-spin game starts disabled with its camera off; it being enabled is the sign
		// that the base game has handed it spins.
		witch.enabled = false;
		witch.baseCam.enabled = false;
		witch.bucketControllers = Enumerable.Range(0, 5).Select(i => new GameObject("Bucket" + i).AddComponent<BucketController>()).ToArray();
		witch.steamPrefab = new GameObject("Steam").AddComponent<ParticleSystem>();
		witch.bucketMagic = new GameObject("Magic").AddComponent<ParticleSystem>();
		witch.freeSpinGameObject = new GameObject("FreeSpins");
		witch.freeSpinGameObject.AddComponent<Animation>();
		witch.wheel = Wheel();
		baseGame.freeSpinGame = witch;
		return witch;
	}

	public static WheelSimpleFSM Wheel()
	{
		WheelSimpleFSM wheel = new GameObject("Wheel").AddComponent<WheelSimpleFSM>();
		wheel.wheelSyms = new[] { ESymbols.eSymH1, ESymbols.eSymH2, ESymbols.eSymH3, ESymbols.eSymH4, ESymbols.eSymWild, ESymbols.eSymProgressive };
		wheel.wheelSpinSigns = new Renderer[0];
		wheel.wheelAwardCenter = new GameObject("WheelCenter").transform;
		wheel.wheelTopObject = new GameObject("WheelTop");
		wheel.wheelTopObject.AddComponent<Animation>();
		wheel.wheelIntroAnim = new AnimationClip { name = "intro" };
		wheel.wheelOutroAnim = new AnimationClip { name = "outro" };
		wheel.startSpinButton = new GameObject("WheelSpin").AddComponent<ButtonScript>();
		// a quick wheel: up to speed at once, one turn, no tease
		wheel.acc = 1e6f;
		wheel.maxVel = 3600;
		wheel.teaseVel = 1e6f;
		wheel.timesAround = 1;
		return wheel;
	}

	public static void Math(ReelControlFSM baseGame, ReelControlFSM bonusGame)
	{
		// ConfigMath fills the strips of both games when they are null; bonusGame may be null for
		// a base game alone.
		ConfigMath math = new GameObject("Math").AddComponent<ConfigMath>();
		math.baseGame = baseGame;
		math.bonusGame = bonusGame;
	}

	// one strip a reel: its symbol names, each stop weighted 1
	public static ConfigMath.SSymbolNameWeights[][] Strips(params string[] reels)
	{
		// Each reel's string is split on spaces into one stop per name. For example, Strips("g",
		// "g", "9", "g", "g") gives five one-stop reels with L1 alone on the middle reel.
		return reels.Select(r => r.Split(' ').Select(n => new ConfigMath.SSymbolNameWeights(n, 1, 1, 1, 1, 1)).ToArray()).ToArray();
	}

	// the stops that show sym on the middle row of every reel
	public static int[] Stops(ReelControlFSM game, string sym)
	{
		// This reads spriteArray, which the reels fill at start-up, so it must run after the first
		// Step. A reel without sym gives -1.
		return game.rgoList.Select(r => System.Array.FindIndex(r.spriteArray, s => s.name == sym)).ToArray();
	}

	public static void Tap(ButtonScript button)
	{
		// A press, then a release, sent as messages to the button's object, as a click on its
		// collider would do.
		button.gameObject.SendMessage("OnMouseDown");
		button.gameObject.SendMessage("OnMouseUp");
	}
}

public class BaseGameTests
{
	[Fact]
	public void SpinTakesTheBetLandsOnTheStopsPaysSavesAndCyclesTheWin()
	{
		Player.Reset();
		ReelControlFSM game = null;
		// The base game alone, with no bonus game to hand free spins to.
		Player.LoadScene(() => { game = Scene.Base(); Scene.Math(game, null); });
		Player.Step();
		long start = game.credits;
		int[] stops = Scene.Stops(game, "g");
		// These forced stops decide where the reels land on the next spin.
		game.cheatStops = stops;

		Scene.Tap(game.spinButton);
		Assert.True(Player.RunUntil(() => game.coinOut > 0, 5));

		// One spin takes one bet: 25 lines at 5 each, which is 125.
		Assert.Equal(125, game.coinIn);
		Assert.Equal(stops, game.rgoList.Select(r => r.GetStopAtIndex(0)).ToArray());
		Assert.True(game.coinOut >= 250 * 5);	// five H1 on the middle line at 5 a line
		// The credits balance: the start value, minus the bet, plus the win.
		Assert.Equal(start - 125 + game.coinOut, game.credits);
		// The credits are saved at once under the CREDITS key.
		Assert.Equal(game.credits, CALRERAGameCenter.GetInt64("CREDITS"));
		Assert.True(Player.RunUntil(() => Player.Records.Any(r => r.StartsWith("text: BaseText: \n5 H1 pays")), 10));
		Assert.True(game.rgoList[4].GetGameObjectAtIndex(0, string.Empty).GetComponent<Animation>().isPlaying);	// the winning symbols' clip
		Assert.True(Player.RunUntil(() => game.creditMeter.meterText.text == game.credits.ToString(), 2));

		// a press during the cycle ends it and spins again
		Scene.Tap(game.spinButton);
		// coinIn adds up bets, so reaching 250 means a second spin of 125 was taken.
		Assert.True(Player.RunUntil(() => game.coinIn == 250, 1));
	}

	[Fact]
	public void SpinWithoutTheBetInCreditsOpensTheMenuOnItsIAPList()
	{
		Player.Reset();
		ReelControlFSM game = null;
		Player.LoadScene(() => { game = Scene.Base(); Scene.Math(game, null); });
		Player.Step();
		// One credit short of the 125 bet.
		game.credits = 124;

		Scene.Tap(game.spinButton);
		Player.Run(0.5f);

		Assert.True(game.showIAP);
		Assert.True(game.menuScreen.GetComponent<Camera>().enabled);
		Assert.False(game.baseCam.enabled);
		// No bet was taken, and the reels never left their ready state.
		Assert.Equal(0, game.coinIn);
		Assert.True(game.rgoList.All(r => r.ReadyToSpin()));
	}

	[Fact]
	public void SecondPressWhileSpinningStopsTheReelsAtOnce()
	{
		Player.Reset();
		ReelControlFSM game = null;
		Player.LoadScene(() => { game = Scene.Base(); Scene.Math(game, null); });
		Player.Step();
		int[] stops = Scene.Stops(game, "g");
		game.cheatStops = stops;

		Scene.Tap(game.spinButton);
		// After one frame every reel is moving, so the next press lands during the spin.
		Player.Step();
		Assert.DoesNotContain(game.rgoList, r => r.ReadyToSpin());
		Scene.Tap(game.spinButton);
		// 0.1 seconds is 3 frames at the default 1/30, enough for the stopped reels to pay.
		Player.Run(0.1f);

		Assert.True(game.coinOut > 0);
		Assert.Equal(stops, game.rgoList.Select(r => r.GetStopAtIndex(0)).ToArray());
	}

	[Fact]
	public void FreeSpinScattersHandTheSpinsToTheFreeSpinGameAndTakeItsWinningsBack()
	{
		Player.Reset();
		ReelControlFSM game = null;
		WitchFreeSpinFSM witch = null;
		Player.LoadScene(() => { game = Scene.Base(); witch = Scene.Witch(game); Scene.Math(game, witch); new GameObject("GameCenter").AddComponent<CALRERAGameCenter>(); });
		witch.automaticPlay = true;	// no wheel or bucket show
		Player.Step();
		// Every reel shows the free-spin symbol o on its middle row.
		game.cheatStops = Scene.Stops(game, "o");

		Scene.Tap(game.spinButton);
		Assert.True(Player.RunUntil(() => witch.enabled, 5));

		// The base game's spin text showed the award of 20; the spins then belong to the free-spin
		// game, and the base game's count is zeroed.
		Assert.Contains("text: BaseSpins: Free spins 20", Player.Records);
		Assert.Equal(20, witch.numFreeSpins);
		Assert.Equal(0, game.numFreeSpins);
		Assert.True(witch.baseCam.enabled);
		Assert.False(game.baseCam.enabled);
		long credits = game.credits;
		// Cutting the award to two spins keeps the run short; 120 seconds is only an upper bound.
		witch.numFreeSpins = 2;

		Assert.True(Player.RunUntil(() => !witch.enabled, 120));
		Assert.Equal(125, game.coinIn);	// the free spins cost nothing
		// Whatever the free-spin game won is added back into the base game's credits.
		Assert.Equal(credits + witch.credits, game.credits);
		Assert.Equal(game.coinOut, CALRERAGameCenter.GetInt64("classic_free_credits_won"));
		Assert.True(game.baseCam.enabled);
		Assert.False(witch.baseCam.enabled);
	}

	[Theory]
	[InlineData(false, 100, 150)]	// a win on half the draws: EV 250 x 1/2
	[InlineData(true, 200, 240)]	// up to three draws for a win: 250 x 7/8
	public void RunSimLogsGamesWinsAndEvPerBetFantasyModeDrawsAgainForAWin(bool fantasy, float evLow, float evHigh)
	{
		Player.Reset();
		ReelControlFSM game = null;
		// H1 on every row of the reels but the middle one, which shows all H1 or all L1
		ConfigMath.SSymbolNameWeights[][] strips = Scene.Strips("g", "g", "g", "g", "g");
		// The middle reel has six stops, and only the last weight is set, to 1 where i % 3 == 1,
		// which is at i = 1 and i = 4. Stop 1 sits among g g g and stop 4 among 9 9 9, so the
		// middle row is all H1 or all L1.
		strips[2] = "g g g 9 9 9".Split(' ').Select((n, i) => new ConfigMath.SSymbolNameWeights(n, 0, 0, 0, 0, i % 3 == 1 ? 1 : 0)).ToArray();
		Player.LoadScene(() => game = Scene.Base(strips));
		// The mode is set before the first Step, so Start already sees it.
		game.FantasyMode = fantasy;
		Player.Step();

		// set at run time, as the inspector does; the simulated games leave the player's credits and stats
		game.runSim = true;
		Player.Step();

		// Single requires exactly one summary line, so the simulation runs once.
		string log = Player.Records.Single(r => r.StartsWith("log: Games played"));
		Assert.StartsWith("log: Games played 1000, won ", log);
		// The EV per bet is the last word of the summary line.
		float ev = float.Parse(log.Substring(log.LastIndexOf(' ') + 1));
		Assert.InRange(ev, evLow, evHigh);
		// 5000 is what a fresh player holds here, since Base cleared PlayerPrefs.
		Assert.Equal(5000, game.credits);
		Assert.Equal(0, game.coinOut);
	}

	[Fact]
	public void ReplacedSymbolsPayOnlyTheDifferenceAndTheReelsShowThemUntilTheNextSpin()
	{
		Player.Reset();
		ReelControlFSM game = null;
		// L1 alone on the middle reel breaks every line, so the first spin pays nothing.
		Player.LoadScene(() => game = Scene.Base(Scene.Strips("g", "g", "9", "g", "g")));
		Player.Step();
		Scene.Tap(game.spinButton);
		Assert.True(Player.RunUntil(() => game.coinIn > 0 && game.rgoList.All(r => r.ReadyToSpin()), 5));
		// One more frame after the reels are ready, so the spin has fully ended before the symbols
		// are replaced.
		Player.Step();
		long credits = game.credits;
		Assert.Equal(0, game.coinOut);

		game.ReplaceSymbols(ESymbols.eSymL1, ESymbols.eSymWild);
		// Calling this twice checks that the second evaluation finds no new difference and pays
		// nothing more.
		game.ReEvaluate(false);
		game.ReEvaluate(false);

		// With L1 made wild, all 25 lines show five H1: 250 × 5 a line × 25 lines = 31250.
		Assert.Equal(credits + 25 * 250 * 5, game.credits);	// 25 lines of five H1
		Assert.Equal("w", game.rgoList[2].GetGameObjectAtIndex(0, string.Empty).name);
		Scene.Tap(game.spinButton);
		Assert.True(Player.RunUntil(() => game.coinIn == 250, 1));
		// The next spin restores the strip's own L1 on the middle reel.
		Assert.Equal("9", game.rgoList[2].GetGameObjectAtIndex(0, string.Empty).name);
	}

	[Fact]
	public void PaidSpinPostsCreditsBigWinAndFiveOfAKindToTheGameCenter()
	{
		Player.Reset();
		ReelControlFSM game = null;
		Player.LoadScene(() =>
		{
			game = Scene.Base(Scene.Strips("g", "g", "g", "g", "g"));
			new GameObject("GameCenter").AddComponent<CALRERAGameCenter>();
		});
		Player.Step();

		Scene.Tap(game.spinButton);
		Assert.True(Player.RunUntil(() => game.coinOut > 0, 5));

		// The same all-H1 win as above: 125 bet in, 31250 won, counted as the big win and as one
		// five of a kind of H1.
		Assert.Equal(125, CALRERAGameCenter.GetInt64("classic_free_credits_in"));
		Assert.Equal(31250, CALRERAGameCenter.GetInt64("classic_free_credits_won"));
		Assert.Equal(31250, CALRERAGameCenter.GetInt64("classic_free_big_win"));
		Assert.Equal(1, CALRERAGameCenter.GetInt64("classic_free_five_hp1"));
	}

	[Fact]
	public void ConfigMathHandsTheStripsTheWeightedListsAndTheWheelsMath()
	{
		Player.Reset();
		ReelControlFSM game = null;
		WitchFreeSpinFSM witch = null;
		Player.LoadScene(() => { game = Scene.Base(); witch = Scene.Witch(game); Scene.Math(game, witch); });

		// No Step has run yet, so ConfigMath has already filled the strips during the scene load.
		Assert.Equal(5, game.reelDefsArr.Length);
		// The two games get separate strip arrays.
		Assert.NotSame(game.reelDefsArr, witch.reelDefsArr);
		Assert.Contains("TORNADO_EVENT_1", witch.weightedListDict.Keys);
		Player.Step();
		// After Start, each reel's sprites follow the names in its strip, in order.
		Assert.Equal(game.reelDefsArr[0].Select(d => d.symName), game.rgoList[0].spriteArray.Select(s => s.name));
		Assert.Contains(witch.wheel.SimGame(0, 4, 5, 3), new[] { 25, 50, 125, 250, 500, 1250, 2500 });

		// the simulation, set at run time, plays the free spins too
		game.runSim = true;
		Player.Run(0.1f);
		// The regex captures the total won and the base game's share of it; a larger total shows
		// that the free spins paid too.
		Match sim = Regex.Match(Player.Records.Last(r => r.StartsWith("log: Games played")), @"won (\d+) \(base game (\d+)\)");
		Assert.True(long.Parse(sim.Groups[1].Value) > long.Parse(sim.Groups[2].Value));
	}
}
