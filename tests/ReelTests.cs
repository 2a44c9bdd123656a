/*
 * Checks single reels of six named symbols and the prototype scene's reels: spinning, skill stops,
 * the weight table, and the prototype's pay and bonus. MakeReel places a reel at (100,50,0) and
 * fills its strip through InitStrip. Shown and the stop and position queries then read where the
 * reel landed. Time passes only through Player.Run and Player.RunUntil, so each assertion follows
 * a known amount of play.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class ReelTests
{
	static readonly string[] names = { "a", "b", "c", "d", "e", "f" };

	static ReelGameObject MakeReel(int[][] weights)
	{
		ReelGameObject rgo = null;
		Player.LoadScene(() =>
		{
			GameObject go = new GameObject("Reel0");
			go.transform.position = new Vector3(100, 50, 0);
			rgo = go.AddComponent<ReelGameObject>();
			// InitStrip takes one row of five column weights per name; without a table, every
			// symbol weighs 1 in every column.
			rgo.InitStrip(names, weights ?? names.Select(n => new[] { 1, 1, 1, 1, 1 }).ToArray());
		});
		return rgo;
	}

	static string[] Shown(ReelGameObject rgo)
	{
		// Sprites come in spriteArray order, not row order, which is why landing on stop 5 reads
		// a, e, f.
		return rgo.spriteArray.Where(s => s.GetComponent<Renderer>().enabled).Select(s => s.name).ToArray();
	}

	[Fact]
	public void SpunReelLandsOnItsStopAfterItsTimeAndShowsThreeStops()
	{
		Player.Reset();
		ReelGameObject rgo = MakeReel(null);

		rgo.Spin(5, 0.5f, 1f, false);
		// At 0.4 s the reel has not left stop 0, yet it already accepts a skill stop and refuses a
		// new spin.
		Player.Run(0.4f);
		Assert.Equal(0, rgo.GetStopAtIndex(0));
		Assert.True(rgo.ReadyToSkillStop());
		Assert.False(rgo.ReadyToSpin());

		Player.Run(0.5f);
		int scrolling = rgo.GetStopAtIndex(0);
		// The middle stop changes between 0.9 s and 1.0 s, so the reel is scrolling with three
		// symbols shown.
		Player.Run(0.1f);
		Assert.NotEqual(scrolling, rgo.GetStopAtIndex(0));
		Assert.Equal(3, Shown(rgo).Length);
		Assert.False(rgo.ReadyToSpin());

		Player.Run(0.6f);
		Assert.True(rgo.ReadyToSpin());
		Assert.False(rgo.ReadyToSkillStop());
		// Rows -1, 0 and 1 show stops 4, 5 and 0; on a six-stop strip, the stop after 5 wraps to
		// 0.
		Assert.Equal(new[] { 4, 5, 0 }, new[] { -1, 0, 1 }.Select(rgo.GetStopAtIndex));
		Assert.Equal(new[] { "a", "e", "f" }, Shown(rgo));
		// Rows sit 128 units apart around the reel's position, with row -1 above it.
		Assert.Equal(new Vector3(100, 178, 0), rgo.GetTransformAtIndex(-1).position);
		Assert.Equal(new Vector3(100, 50, 0), rgo.GetTransformAtIndex(0).position);
		Assert.Equal(new Vector3(100, -78, 0), rgo.GetTransformAtIndex(1).position);
	}

	[Fact]
	public void SkillStopLandsAtOnce()
	{
		Player.Reset();
		ReelGameObject rgo = MakeReel(null);
		rgo.Spin(2, 0.2f, 5f, false);
		Player.Run(0.5f);
		// SkillStop lands on the target stop within the call itself, before any more time runs.
		rgo.SkillStop();
		Assert.Equal(2, rgo.GetStopAtIndex(0));
		Assert.True(rgo.ReadyToSpin());
		Assert.False(rgo.ReadyToSkillStop());
		Player.Run(1f);
		Assert.Equal(2, rgo.GetStopAtIndex(0));
		// Stop 2 shows stops 1, 2 and 3, named b, c and d.
		Assert.Equal(new[] { "b", "c", "d" }, Shown(rgo));
	}

	[Fact]
	public void WeightTableRepeatsEachStopByItsWeightPerColumn()
	{
		Player.Reset();
		ReelGameObject rgo = MakeReel(new[]
		{
			new[] { 1, 0, 2, 1, 1 },
			new[] { 2, 1, 0, 1, 1 },
			new[] { 0, 1, 1, 1, 1 },
			new[] { 1, 1, 1, 1, 0 },
			new[] { 1, 1, 1, 1, 0 },
			new[] { 1, 1, 1, 1, 0 },
		});
		// Column c lists symbol indices repeated by their weight in column c. Column 0's weights
		// 1,2,0,1,1,1 give 0,1,1,3,4,5, and a zero drops the symbol, as column 4's three zeros do.
		Assert.Equal(new[] { 0, 1, 1, 3, 4, 5 }, rgo.SpriteWeightArray[0]);
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, rgo.SpriteWeightArray[1]);
		Assert.Equal(new[] { 0, 0, 2, 3, 4, 5 }, rgo.SpriteWeightArray[2]);
		Assert.Equal(new[] { 0, 1, 2 }, rgo.SpriteWeightArray[4]);
	}

	[Fact]
	public void PrototypeSpinsFromItsGuiButtonEvaluatesItsPaysCyclesAndIsReadyAgain()
	{
		Player.Reset();
		Player.LoadScene(ExampleScene.BuildPrototype);
		ReelGameObject[] reels = ExampleScene.reelSets[0].Value;
		// Column 3 of each prototype reel holds twelve stops, one for each index from 0 to 11.
		Assert.All(reels, r => Assert.Equal(Enumerable.Range(0, 12), r.SpriteWeightArray[3]));
		Player.Step();

		GUI.Click("Spin!");
		Player.Step();
		Assert.All(reels, r => Assert.True(r.ReadyToSkillStop()));
		// the draw is random: land the reels on the paying 6, 6, 6 instead
		foreach (ReelGameObject r in reels)
		{
			// Replaces the drawn stops with stop 6 and no delay, so the landing pays the same each
			// run.
			r.Spin(6, 0f, 1.2f, false);
		}
		// The prototype reports its pay as an error record: 10 credits on payline 0 with a match
		// of three.
		Assert.True(Player.RunUntil(() => Player.Records.Contains("error: credits/payline/matchlen = 10,0,3"), 3f));
		Assert.Equal(new[] { "g", "d", "c" }, Shown(reels[0]));
		// Sprite 6 is the matched symbol on the first three reels, and its animation plays there.
		Assert.All(reels.Take(3), r => Assert.True(r.spriteArray[6].GetComponent<Animation>().isPlaying));

		// After 5.5 s more the win animations have ended, and the GUI button starts a new spin.
		Player.Run(5.5f);
		Assert.All(reels, r => Assert.False(r.spriteArray[6].GetComponent<Animation>().isPlaying));
		GUI.Click("Spin!");
		Player.Step();
		Assert.All(reels, r => Assert.True(r.ReadyToSkillStop()));
	}
	[Fact]
	public void PrototypeBonusLiftsTheSymbolsThenRestoresThem()
	{
		Player.Reset();
		Player.LoadScene(ExampleScene.BuildPrototype);
		ReelGameObject[] reels = ExampleScene.reelSets[0].Value;
		Player.Step();
		GUI.Click("Spin!");
		Player.Step();
		// the draw is random: land the reels on the bonus's 10, -, 10, -, 10 instead
		foreach (ReelGameObject r in reels)
		{
			r.Spin(10, 0f, 1.2f, false);
		}
		// On reel 2, sprite 10 lands in the middle row; its parent is kept to check its return.
		SpriteGameObject lifted = reels[2].spriteArray[10];
		Transform holder = lifted.transform.parent;
		Assert.True(Player.RunUntil(() => Player.Records.Contains("log: BONUS!"), 3f));
		Assert.Null(lifted.transform.parent);
		// A reel's own position is its middle row's, so the sprite was lifted where it stood.
		Assert.Equal(reels[2].transform.position, lifted.transform.position);	// lifted where it stood, the middle row
		Assert.True(lifted.GetComponent<BoxCollider>());
		Assert.Equal(lifted.name, lifted.transform.GetChild(0).name);
		Assert.True(lifted.transform.GetChild(0).GetComponent<Renderer>().enabled);	// its big copy shows
		Assert.Contains("sound: bonus", Player.Records);

		// Within 5 s the lifted sprite is back under its parent, without its collider, rigidbody
		// or copy.
		Assert.True(Player.RunUntil(() => lifted.transform.parent == holder, 5f));
		Assert.False(lifted.GetComponent<BoxCollider>());
		Assert.False(lifted.GetComponent<Rigidbody>());
		Assert.Equal(0, lifted.transform.GetChildCount());
		// every symbol back on its row
		foreach (ReelGameObject r in reels)
		{
			for (int row = -1; row <= 1; row++)
			{
				// Row -1 sits one symbolHeight above the reel's position and row 1 one below it.
				Assert.Equal(r.transform.position + new Vector3(0, -row * r.symbolHeight, 0), r.GetTransformAtIndex(row).position);
			}
		}
	}
}
