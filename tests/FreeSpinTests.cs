using System.Linq;
using UnityEngine;
using Xunit;

public class FreeSpinTests
{
	// three free-spin scatters in the base game: 8 free spins for the witch game on the strips given
	static WitchFreeSpinFSM Handed(ConfigMath.SSymbolNameWeights[][] witchStrips, out ReelControlFSM game, System.Action<WitchFreeSpinFSM> build = null)
	{
		ReelControlFSM baseGame = null;
		WitchFreeSpinFSM witch = null;
		// The build callback runs while the scene is built, after the witch game exists, so its
		// changes are in place before the first step.
		Player.LoadScene(() =>
		{
			baseGame = Scene.Base(Scene.Strips("9 o 9", "9 o 9", "9 o 9", "9", "9"));
			witch = Scene.Witch(baseGame, witchStrips);
			build?.Invoke(witch);
		});
		game = baseGame;
		Player.Step();
		Scene.Tap(game.spinButton);
		Assert.True(Player.RunUntil(() => witch.enabled, 5));
		return witch;
	}

	// a reel that shows the column of its stop 1 (strip[2], [1], [0] from the top), later, when set, that of its stop 4
	static ConfigMath.SSymbolNameWeights[] Column(string strip)
	{
		// Only the second name has weight in the last weight column, so every draw from that
		// column picks stop 1.
		return strip.Split(' ').Select((n, i) => new ConfigMath.SSymbolNameWeights(n, 0, 0, 0, 0, i == 1 ? 1 : 0)).ToArray();
	}

	[Fact]
	public void FreeSpinsCountLockWildReelsDumpBucketsAsWildsRetriggerAndTallyUp()
	{
		Player.Reset();
		RetriggerSpins shown = null;
		ConfigMath.SSymbolNameWeights[][] strips = Scene.Strips("9", "w", "9", "9", "9");
		strips[0] = strips[2] = Column("9 o 9 b b b");
		strips[4] = Column("9 o 9 9 9 9");
		Player.LoadScene(() =>
		{
			shown = new GameObject("Retrigger").AddComponent<RetriggerSpins>();
			shown.gameObject.AddComponent<Animation>();
			GameObject eight = new GameObject("08_MFSA");
			eight.AddComponent<MeshRenderer>().enabled = false;
			eight.transform.parent = shown.transform;
			new GameObject("Retriggers").AddComponent<RetriggerController>().retriggerObjects = new[] { shown };
		});
		ReelControlFSM game;
		WitchFreeSpinFSM witch = Handed(strips, out game);
		Assert.Equal(8, witch.numFreeSpins);
		long handedCredits = game.credits;

		// the first spin: three scatters add 8 spins, shown on the retrigger display
		Assert.True(Player.RunUntil(() => witch.numFreeSpins == 15, 10));
		Assert.Contains("text: WitchSpins: Free spins 7", Player.Records);
		Assert.True(shown.transform.GetChild(0).GetComponent<Renderer>().enabled);
		long credits = witch.credits;
		// Pointing the first entry of weight column 4 at stop 4 makes reels 0 and 2 show "b b b"
		// and reel 4 show "9 9 9" on the next spin.
		foreach (int reel in new[] { 0, 2, 4 })
			witch.rgoList[reel].SpriteWeightArray[4][0] = 4;

		// the wild on reel 1 holds it; the others spin again for free and land buckets, which dump and pay as wilds
		Assert.True(Player.RunUntil(() => witch.rgoList[0].GetGameObjectAtIndex(0, string.Empty).name == "w", 20));
		Assert.Equal(15, witch.numFreeSpins);
		Assert.True(Player.RunUntil(() => witch.credits > credits, 1));
		Assert.Equal(25 * 50 * 5, witch.credits - credits);	// w w w L1 L1 on every line

		// A count of zero ends the free spins after the current one. The credits check below then
		// needs the base game to have gained exactly what the witch game won.
		witch.numFreeSpins = 0;
		Assert.True(Player.RunUntil(() => !witch.enabled, 20));
		Assert.Contains("text: WitchText: \nFree spins won " + witch.credits + " credits", Player.Records);
		Assert.Equal(handedCredits + witch.credits, game.credits);
	}

	// burns draws of the scene's RandomMgr so that the draw after the next spin's five stops falls in [low, high)
	static void SteerWheelPick(int low, int high)
	{
		RandomMgr mgr = RandomMgr.FindMgr();
		CALRERARandom twin = new CALRERARandom();
		int mark = mgr.GetRange(0, int.MaxValue);
		while (twin.Range(0, int.MaxValue) != mark) { }
		while (true)
		{
			uint[] saved = (uint[])twin.Seeds.Clone();
			for (int i = 0; i < 5; i++)
				twin.GetRand();
			int pick = twin.Range(0, 1000);
			// Rewinds the copy to before the five stops, so a miss is tried again one draw further
			// on.
			System.Array.Copy(saved, twin.Seeds, 3);
			if (pick >= low && pick < high)
				return;
			// Each miss advances the copy and the manager by one draw together; this keeps them in
			// step only while one GetRange call uses the same draw as one GetRand.
			twin.GetRand();
			mgr.GetRange(0, 2);
		}
	}

	static void SpinTheWheel(WheelSimpleFSM wheel)
	{
		Animation top = wheel.wheelTopObject.GetComponent<Animation>();
		// The start button is tapped only once the intro clip plays; the outro clip marks the
		// wheel as finished.
		Assert.True(Player.RunUntil(() => top.clip == wheel.wheelIntroAnim, 10));
		Scene.Tap(wheel.startSpinButton);
		Assert.True(Player.RunUntil(() => top.clip == wheel.wheelOutroAnim, 10));
	}

	[Fact]
	public void MoonSpinsTheWheelWhoseCharacterReplacesItOrWhoseSlotAddsFiveSpins()
	{
		Player.Reset();
		ReelControlFSM game;
		ConfigMath.SSymbolNameWeights[][] strips = Scene.Strips("b", "m", "b", "9", "9");
		strips[1] = Column("m m m b b b");
		ExpandController expand = null;
		WitchFreeSpinFSM witch = Handed(strips, out game, w =>
		{
			expand = new GameObject("Expand").AddComponent<ExpandController>();
			expand.expandSGO = SpriteGameObject.CreateSpriteGameObject("Expanded", Vector3.zero, false);
			w.expandingSymbolsH1 = w.expandingSymbolsH2 = w.expandingSymbolsH3 = w.expandingSymbolsH4 = new[] { null, expand, null, null, null };
		});
		SteerWheelPick(0, 801);	// a character

		SpinTheWheel(witch.wheel);
		Assert.True(Player.RunUntil(() => witch.ev.GetSymbol(1, 0) != ESymbols.eSymWild2, 1));
		ESymbols character = witch.ev.GetSymbol(1, 0);
		Assert.InRange(character, ESymbols.eSymH1, ESymbols.eSymH4);
		// The character fills all three cells of its reel.
		Assert.Equal(3, witch.ev.GetSymbols(character).Count);
		// b H b pays nothing; its buckets dump and pay as wilds: w H w on every line
		Assert.True(Player.RunUntil(() => witch.credits > 0, 5));
		Assert.Equal(25, witch.ev.GetLinePayWins().Length);
		Assert.True(expand.expandSGO.GetComponent<Renderer>().enabled);	// the character expands on its reel
		int spins = witch.numFreeSpins;
		SteerWheelPick(801, 951);	// the five-free-spins slot

		SpinTheWheel(witch.wheel);
		Assert.True(Player.RunUntil(() => witch.numFreeSpins == spins - 1 + 5, 1));
		Assert.Equal(ESymbols.eSymWild2, witch.ev.GetSymbol(1, 0));
		Assert.False(expand.expandSGO.GetComponent<Renderer>().enabled);	// closed at the spin

		// the next spin's buckets reach the wheel's eval state again: no five more spins there
		witch.rgoList[1].SpriteWeightArray[4][0] = 4;
		Assert.True(Player.RunUntil(() => witch.rgoList[1].GetGameObjectAtIndex(0, string.Empty).name == "w", 10));
		Player.Run(1);
		// Worked number: spins − 1 + 5 for the wheel spin, then − 1 for this spin with no five
		// added, gives spins + 3.
		Assert.Equal(spins + 3, witch.numFreeSpins);
	}

	[Theory]
	[InlineData(3, 150)]
	[InlineData(4, 2600)]
	public void WheelSimGameAwardsTheCreditsDrawnForTheScatters(int scatters, int total)
	{
		Player.Reset();
		WheelSimpleFSM wheel = null;
		Player.LoadScene(() => { new GameObject("Rng").AddComponent<RandomMgr>(); wheel = Scene.Wheel(); });
		Player.Step();
		RandomMgr.SWeightedList three = new RandomMgr.SWeightedList(new[] { new RandomMgr.SWeightValue(10, 1) });
		RandomMgr.SWeightedList four = new RandomMgr.SWeightedList(new[] { new RandomMgr.SWeightValue(500, 1) });
		// Each weighted list has one entry, so the draw is fixed: 10 for three scatters and 500
		// for four.
		wheel.SetMath(new[] { new[] { 10, 25, 10, 500 }, new[] { 2, 5 } }, new[] { three, four }, null);

		Assert.Equal(total, wheel.SimGame(100, 4, 5, scatters));
	}
}
