/*
 * Tests a set of small game components one at a time. Each test starts with Player.Reset, builds
 * its objects inside Player.LoadScene, then moves time forward with Player.Step, Run or RunUntil.
 * Shared helpers put components on fresh GameObjects, build a RandomMgr inside a scene load, parse
 * cards from two-letter strings and assemble length-prefixed chunks for the stream reader. Results
 * are read back from component fields, transform positions, material floats and the string log in
 * Player.Records. A test that touches process-wide state, such as an environment variable or
 * PlayerPrefs, sets or clears that state itself first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SmallClassesTests
{
	/// <summary>
	/// Counts two kinds of delivery separately: ButtonPressed messages, and OnMouseDown calls that
	/// come through the large BoxCollider the touch test gives this object.
	/// </summary>
	class Listener : MonoBehaviour
	{
		public int presses, downs;
		void ButtonPressed(ButtonScript bs) { presses++; }
		void OnMouseDown() { downs++; }
	}

	/// <summary>
	/// Keeps every mover passed to MoveStarted, in order, so a test can check how many times the
	/// callback fired and with which mover.
	/// </summary>
	class MoveCallBack : IMoveStartedCallBack
	{
		public List<SgoMove> started = new List<SgoMove>();
		public void MoveStarted(SgoMove mover) { started.Add(mover); }
	}

	/// <summary>
	/// Builds the RandomMgr inside a scene load and returns it through the captured local. The
	/// seeding test shows the draws depend on the environment at the moment of this call, so each
	/// call starts its own sequence.
	/// </summary>
	static RandomMgr MakeRng()
	{
		RandomMgr rng = null;
		Player.LoadScene(() => rng = new GameObject("rng").AddComponent<RandomMgr>());
		return rng;
	}

	static T Make<T>(string name, Vector3 position) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	// "9H" = nine of hearts, "TS" = ten of spades, "XX" = joker
	static SCard Card(string s)
	{
		// The joker is handled first because 'X' is not in the rank string, and IndexOf would
		// return -1 for it.
		if (s == "XX")
		{
			return new SCard(ECardRank.eCard_Joker, ECardSuit.eSuit_Joker);
		}
		// A rank is its index in the string, and a suit is its index in "CDHS". For example, "TS"
		// gives rank 8 and suit 3. This only works if the enums count from 0 in the same order.
		ECardRank rank = (ECardRank)"23456789TJQKA".IndexOf(s[0]);
		ECardSuit suit = (ECardSuit)"CDHS".IndexOf(s[1]);
		return new SCard(rank, suit);
	}

	/// <summary>
	/// The cases cover each hand with and without jokers. For example, "KH KD XX XX 2C" is a pair
	/// of kings plus two jokers and must score as four of a kind, and "AH 2D 3S 4C 5D" is an
	/// ace-low straight.
	/// </summary>
	[Theory]
	[InlineData("TS JS QS KS AS", ECardHand.eHand_RoyalFlush)]
	[InlineData("9H 9D 9S 9C XX", ECardHand.eHand_FiveOfKind)]
	[InlineData("2H 3H 4H 5H XX", ECardHand.eHand_StraightFlush)]
	[InlineData("KH KD XX XX 2C", ECardHand.eHand_FourOfKind)]
	[InlineData("8H 8D 8S 3C 3D", ECardHand.eHand_FullHouse)]
	[InlineData("8H 8D 3S 3C XX", ECardHand.eHand_FullHouse)]
	[InlineData("2H 7H 9H JH XX", ECardHand.eHand_Flush)]
	[InlineData("2H 3D 4S 5C XX", ECardHand.eHand_Straight)]
	[InlineData("AH 2D 3S 4C 5D", ECardHand.eHand_Straight)]
	[InlineData("2H 2D 5S 9C KD", ECardHand.eHand_Pair)]
	[InlineData("2H 4D 6S 8C KD", ECardHand.eHand_NoMatch)]
	public void CardHandsWithJokersRankAndPayWithWeightedMultipliers(string hand, ECardHand expected)
	{
		Player.Reset();
		Dictionary<ECardHand, int> payTable = new Dictionary<ECardHand, int>();
		foreach (ECardHand h in Enum.GetValues(typeof(ECardHand)))
		{
			// Each hand pays ten times its enum value, so the expected pay follows from the enum
			// alone.
			payTable[h] = 10 * (int)h;
		}
		// only the 7 can be drawn: a joker multiplies the pay by 7
		RandomMgr.SWeightedList multipliers = new RandomMgr.SWeightedList(new[]
		{
			new RandomMgr.SWeightValue(2, 0), new RandomMgr.SWeightValue(7, 5), new RandomMgr.SWeightValue(3, 0),
		});
		EvaluatorCard ev = new EvaluatorCard(MakeRng(), payTable, multipliers, null);
		List<SCard> cards = hand.Split(' ').Select(Card).ToList();
		int jokers = cards.Count(c => c.rank == ECardRank.eCard_Joker);

		Assert.Equal(expected, ev.Evaluate(cards, out int[] mults, out int pay));
		// Worked example: "9H 9D 9S 9C XX" has one joker, so the expected pay is 10 *
		// (int)eHand_FiveOfKind * 7.
		Assert.Equal(10 * (int)expected * (int)Math.Pow(7, jokers), pay);
		// The mults array holds one value per card, in card order: 1 for an ordinary card and 7
		// for each joker.
		Assert.Equal(cards.Select(c => c.rank == ECardRank.eCard_Joker ? 7 : 1), mults);
	}

	[Fact]
	public void RandomMgrSeedsFromTheDeviceIdExceptInTheEditor()
	{
		Player.Reset();
		// The value is saved so the finally block can put it back for later tests in the same
		// process.
		string savedId = Environment.GetEnvironmentVariable("DEVICE_UNIQUE_ID");
		// Each call builds a new RandomMgr under the given id and editor flag and returns its
		// first ten draws from GetRange(0, 1000).
		int[] Draws(string id, bool editor)
		{
			Environment.SetEnvironmentVariable("DEVICE_UNIQUE_ID", id);
			Application.isEditor = editor;
			RandomMgr rng = MakeRng();
			return Enumerable.Range(0, 10).Select(i => rng.GetRange(0, 1000)).ToArray();
		}
		try
		{
			// Same id gives the same draws; a different id gives different draws; in the editor
			// the id stops mattering, and the editor draws differ from the id-seeded ones.
			Assert.Equal(Draws("A1B2C3", false), Draws("A1B2C3", false));
			Assert.NotEqual(Draws("A1B2C3", false), Draws("99887766", false));
			Assert.NotEqual(Draws("A1B2C3", false), Draws("A1B2C3", true));
			Assert.Equal(Draws("A1B2C3", true), Draws("99887766", true));
		}
		finally
		{
			Environment.SetEnvironmentVariable("DEVICE_UNIQUE_ID", savedId);
		}
	}

	[Fact]
	public void RandomMgrDrawsRangesAndValuesByWeight()
	{
		Player.Reset();
		RandomMgr rng = MakeRng();
		Assert.Same(rng, RandomMgr.FindMgr());
		RandomMgr.SWeightedList list = new RandomMgr.SWeightedList(new[]
		{
			new RandomMgr.SWeightValue(10, 1), new RandomMgr.SWeightValue(20, 0), new RandomMgr.SWeightValue(30, 3),
		});
		// With weights 1:0:3, value 10 should come up about a quarter of 4000 times, roughly 1000,
		// which is why the band is 850 to 1150. Value 20 has weight 0, so only 10 and 30 may
		// appear.
		int[] values = Enumerable.Range(0, 4000).Select(i => rng.ValueFromWeighted(list)).ToArray();
		int[] range = Enumerable.Range(0, 400).Select(i => rng.GetRange(3, 7)).ToArray();

		Assert.InRange(values.Count(v => v == 10), 850, 1150);
		Assert.Equal(4000, values.Count(v => v == 10 || v == 30));
		// Over 400 draws, GetRange(3, 7) must yield exactly 3 through 6: the upper bound is
		// excluded and every lower value appears.
		Assert.Equal(new[] { 3, 4, 5, 6 }, range.Distinct().OrderBy(v => v));
	}

	static byte[] Chunk(string name, params byte[] data)
	{
		// BitConverter gives little-endian bytes on the usual hosts, and Reverse turns them into a
		// big-endian length field. For example, two data bytes give 00 00 00 02.
		byte[] length = BitConverter.GetBytes((uint)data.Length).Reverse().ToArray();
		// The chunk layout is a four-byte length, the ASCII name, the data, then four fixed bytes
		// in the CRC position that the test later reads back as Crc.
		return length.Concat(System.Text.Encoding.ASCII.GetBytes(name)).Concat(data).Concat(new byte[] { 0xCA, 0xFE, 0xBA, 0xBE }).ToArray();
	}

	/// <summary>
	/// These are the eight bytes that CMngHeader.Read accepts; the refusal test swaps in a
	/// different eight.
	/// </summary>
	static readonly byte[] signature = { 0x8A, 0x4D, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

	// hands over at most three bytes a read, as a network stream may
	class TrickleStream : MemoryStream
	{
		public TrickleStream(byte[] data) : base(data) { }
		/// <summary>
		/// Each read is capped at three bytes, so the reader must keep reading until a field is
		/// full rather than rely on a single Read call.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, Math.Min(count, 3)); }
	}

	[Fact]
	public void MngStreamReadsItsSignatureAndChunksTypedByName()
	{
		Player.Reset();
		MemoryStream stream = new TrickleStream(signature.Concat(Chunk("bKGD", 0, 7)).Concat(Chunk("TERM", 3, 0, 0, 1)).Concat(Chunk("MEND")).ToArray());

		// The header must be read first so the stream sits at the first chunk. After that, each
		// CMNGChunk takes exactly one chunk, in order.
		new CMngHeader().Read(stream);
		CBKGDChunk background = new CBKGDChunk(new CMNGChunk(stream));
		CTERMChunk term = new CTERMChunk(new CMNGChunk(stream));
		CMENDChunk end = new CMENDChunk(new CMNGChunk(stream));

		Assert.Equal(new byte[] { 0, 7 }, background.Data);
		Assert.Equal(0xCAFEBABE, background.Crc);
		Assert.Equal(new byte[] { 3, 0, 0, 1 }, term.Data);
		Assert.Equal(CMENDChunk.NAME, end.Name);
		Assert.Equal(0u, end.Length);
		// Ending exactly at the stream length shows that nothing was left unread and nothing was
		// over-read, including the CRC of the empty MEND chunk.
		Assert.Equal(stream.Length, stream.Position);
	}

	[Fact]
	public void MngRefusesAWrongSignatureAndAChunkOfAnotherName()
	{
		Player.Reset();
		byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
		// A well-formed chunk named MEND. The typed wrappers below must reject it because its name
		// is not theirs.
		CMNGChunk mend = new CMNGChunk(new MemoryStream(Chunk("MEND")));

		Assert.Throws<ApplicationException>(() => new CMngHeader().Read(new MemoryStream(png)));
		Assert.Throws<ApplicationException>(() => new CTERMChunk(mend));
		Assert.Throws<ApplicationException>(() => new CBKGDChunk(mend));
		// a file cut short in a chunk's data
		Assert.Throws<EndOfStreamException>(() => new CMNGChunk(new MemoryStream(Chunk("bKGD", 0, 7).Take(9).ToArray())));
	}

	/// <summary>
	/// The cases are: a plain button presses once and stays off; a toggle button presses once and
	/// flips its state to true; a disabled button sends no press. In every case OnMouseDown reaches
	/// the listener once through its collider.
	/// </summary>
	[Theory]
	[InlineData(false, true, 1, false)]
	[InlineData(true, true, 1, true)]
	[InlineData(false, false, 0, false)]
	public void TouchOnAButtonReachesItsListener(bool toggle, bool enabled, int presses, bool state)
	{
		Player.Reset();
		Camera cam = null;
		ButtonScript button = null;
		Listener listener = null;
		Player.LoadScene(() =>
		{
			cam = Make<Camera>("camera", new Vector3(0, 0, -100));
			// a second camera that sees the button too: a touch still presses it once
			Make<Camera>("camera2", new Vector3(0, 0, -100));
			Make<IosTouches>("touches", Vector3.zero);
			SpriteGameObject sgo = Make<SpriteGameObject>("button", new Vector3(200, 100, 0));
			button = sgo.gameObject.AddComponent<ButtonScript>();
			button.toggleButtonType = toggle;
			listener = Make<Listener>("listener", Vector3.zero);
			listener.gameObject.AddComponent<BoxCollider>().size = new Vector3(2000, 2000, 1);
		});
		// The listener and the enabled flag are set after the scene loads, and one Step lets the
		// components update before the touch arrives.
		button.AddListener(listener.gameObject);
		button.Enable(enabled);
		Player.Step();

		// The touch lands at the screen point of the button's centre as seen by the first camera.
		Input.AddTouch(cam.WorldToScreenPoint(button.CenterPos), TouchPhase.Began);
		Player.Step();
		Player.Step();

		Assert.Equal(presses, listener.presses);
		Assert.Equal(state, button.ButtonState);
		Assert.Equal(1, listener.downs);

		// Pressing Escape must leave a "quit" entry in the records.
		Input.SetKey(KeyCode.Escape, true);
		Player.Step();
		Assert.Contains("quit", Player.Records);
	}

	[Fact]
	public void SpriteMoveWaitsTellsItsCallBackAndLands()
	{
		Player.Reset();
		SgoMove mover = null;
		Player.LoadScene(() => mover = Make<SpriteGameObject>("card", Vector3.zero).gameObject.AddComponent<SgoMove>());
		MoveCallBack cb = new MoveCallBack();
		mover.RegisterMoveStarted(cb);

		// The checks below expect no movement and no callback before 0.5 s, then a landing at the
		// target between 1.0 and 1.3 s.
		mover.MoveCard(new Vector3(10, 0, 0), new Vector3(10, 300, 0), 500, 0.5f);
		Player.Run(0.4f);
		Assert.Empty(cb.started);
		Assert.Equal(new Vector3(10, 0, 0), mover.transform.position);

		// RunUntil reports whether the condition came true within the 2 seconds it is given.
		Assert.True(Player.RunUntil(() => mover.DoneMoving, 2));
		Assert.Same(mover, Assert.Single(cb.started));
		Assert.Equal(new Vector3(10, 300, 0), mover.transform.position);
		Assert.InRange(Time.time, 1.0f, 1.3f);
	}

	[Fact]
	public void ExpandingSymbolShowsRevealsLoopsAndCloses()
	{
		Player.Reset();
		ExpandController expand = null;
		Player.LoadScene(() =>
		{
			// The SoundMgr is created so that playing the loop shows up in the records as "sound:
			// expandLoop".
			Make<SoundMgr>("sound", Vector3.zero);
			expand = Make<ExpandController>("expand", Vector3.zero);
			expand.expandSGO = Make<SpriteGameObject>("overlay", Vector3.zero);
			expand.expandLoop = ExampleScene.Clip("expandLoop", 1f);
		});
		Renderer overlay = expand.expandSGO.GetComponent<Renderer>();
		Player.Step();
		Assert.False(overlay.enabled);

		expand.ExpandIt(true);
		Player.Run(0.25f);
		Assert.True(overlay.enabled);
		// At 0.25 s the reveal is only partway; by 0.75 s it is complete and the white factor is
		// back to zero.
		Assert.InRange(overlay.material.GetFloat("_RevealAmt"), 0.05f, 0.5f);
		Player.Run(0.5f);
		Assert.Equal(1, overlay.material.GetFloat("_RevealAmt"));
		Assert.Equal(0, overlay.material.GetFloat("_WhiteFactor"));
		Assert.Contains("sound: expandLoop", Player.Records);

		expand.ExpandIt(false);
		// Closing hides the overlay at once, without any frame passing.
		Assert.False(overlay.enabled);
	}

	static CALRERAGameCenter MakeGameCenter(out TextMesh bigWinText, out SpriteGameObject[] achievements)
	{
		CALRERAGameCenter gc = Make<CALRERAGameCenter>("gameCenter", Vector3.zero);
		gc.bigWinText = bigWinText = Make<TextMesh>("bigWin", Vector3.zero);
		// Fourteen achievement sprites are made; the restart test shows that eSymH1 lights the one
		// at index 6.
		gc.achievementArr = achievements = Enumerable.Range(0, 14).Select(i => Make<SpriteGameObject>("ach" + i, Vector3.zero)).ToArray();
		return gc;
	}

	[Fact]
	public void RateMeShowsPerTheGameCenterYesOpensTheStoreNoThanksNagsAgain()
	{
		Player.Reset();
		// Preferences are cleared so rate-me and game-center state from earlier tests cannot carry
		// over.
		PlayerPrefs.DeleteAll();
		CALRERARateMe rateMe = null;
		Player.LoadScene(() =>
		{
			rateMe = Make<SpriteGameObject>("rateMe", Vector3.zero).gameObject.AddComponent<CALRERARateMe>();
			rateMe.gameCenter = Make<CALRERAGameCenter>("gameCenter", Vector3.zero);
			rateMe.yesButton = Make<SpriteGameObject>("yes", Vector3.zero).gameObject.AddComponent<ButtonScript>();
			rateMe.noThanksButton = Make<SpriteGameObject>("no", Vector3.zero).gameObject.AddComponent<ButtonScript>();
			rateMe.yesButton.transform.parent = rateMe.transform;
			rateMe.noThanksButton.transform.parent = rateMe.transform;
		});
		rateMe.Show();
		Assert.True(rateMe.yesButton.ButtonEnabled);

		// SendMessage calls the rate-me's own ButtonPressed directly with the yes button as its
		// argument.
		rateMe.gameObject.SendMessage("ButtonPressed", rateMe.yesButton);
		Assert.Contains(Player.Records, r => r.StartsWith("url: http://itunes.apple.com/"));
		// After a yes, Show no longer enables the buttons or renders the prompt.
		rateMe.Show();
		Assert.False(rateMe.yesButton.ButtonEnabled);
		Assert.False(rateMe.GetComponent<Renderer>().enabled);

		// Choosing no thanks leaves the prompt available, so its buttons are enabled and rendered
		// again.
		rateMe.gameObject.SendMessage("ButtonPressed", rateMe.noThanksButton);
		Assert.True(rateMe.noThanksButton.ButtonEnabled);
		Assert.True(rateMe.yesButton.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void AchievementsAndBiggestWinSurviveARestart()
	{
		Player.Reset();
		PlayerPrefs.DeleteAll();
		CALRERAGameCenter gc = null;
		TextMesh bigWin = null;
		SpriteGameObject[] achievements = null;
		Player.LoadScene(() => gc = MakeGameCenter(out bigWin, out achievements));
		Assert.True(gc.PostAchievement(ESymbols.eSymH1));
		Assert.True(gc.PostBigWin(5000));
		// A smaller win than the stored 5000 is not posted.
		Assert.False(gc.PostBigWin(100));
		// Quitting, resetting and loading again act as a restart, so the values can only come back
		// through state that survives Reset.
		Player.ApplicationQuit();

		Player.Reset();
		Player.LoadScene(() => gc = MakeGameCenter(out bigWin, out achievements));

		Assert.Contains("text: bigWin: \nBiggest Win 5000 credits.", Player.Records);
		Assert.True(achievements[6].gameObject.activeSelf);
		Assert.False(achievements[0].gameObject.activeSelf);
		// The achievement was restored as already posted, so posting it again returns false.
		Assert.False(gc.PostAchievement(ESymbols.eSymH1));
	}

	[Fact]
	public void BucketDumpsThenCallsBack()
	{
		Player.Reset();
		BucketController bucket = null;
		Player.LoadScene(() => bucket = Make<BucketController>("bucket", Vector3.zero));
		// The 0.5 s clip is set after the scene loads, so the callback should arrive between 0.4
		// and 0.6 s.
		bucket.GetComponent<Animation>().clip = ExampleScene.Anim("dump", 0.5f);
		int done = 0;
		bucket.bucketDoneCB += () => done++;

		bucket.DoBucket();
		Player.Run(0.4f);
		Assert.Equal(0, done);
		Player.Run(0.2f);
		Assert.Equal(1, done);
	}

	[Fact]
	public void CreditMeterCountsUpAndDropsAtOnce()
	{
		Player.Reset();
		Bangup meter = null;
		Player.LoadScene(() =>
		{
			meter = Make<Bangup>("meter", Vector3.zero);
			meter.meterText = Make<TextMesh>("meterText", Vector3.zero);
		});

		meter.SetCurrentCredits(1000);
		Player.Run(0.5f);
		// Credits count up over time: at 0.5 s the meter shows a middle value, and by 1.5 s it
		// shows the full amount.
		Assert.InRange(long.Parse(meter.meterText.text), 100, 900);
		Player.Run(1);
		Assert.Equal("1000", meter.meterText.text);
		meter.SetCurrentCredits(0);
		// A drop in credits shows after a single frame, with no counting.
		Player.Step();
		Assert.Equal("0", meter.meterText.text);
	}

	[Fact]
	public void DialogShowsItsTextAtThePlaceForItsTime()
	{
		Player.Reset();
		DialogPopupMgr dialog = null;
		Player.LoadScene(() =>
		{
			dialog = Make<DialogPopupMgr>("menu", Vector3.zero);
			dialog.dialogText = Make<TextMesh>("dialogText", Vector3.zero);
		});

		// The text, its position and a four-second lifetime; by 4.1 s the text has been cleared.
		dialog.DoDialog("Try later.", new Vector3(5, 6, -20), 4);
		Player.Run(3.9f);
		Assert.Equal("Try later.", dialog.dialogText.text);
		Assert.Equal(new Vector3(5, 6, -20), dialog.dialogText.transform.position);
		Player.Run(0.2f);
		Assert.Equal("", dialog.dialogText.text);
	}
}
