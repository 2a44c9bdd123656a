/*
 * Drives Evaluator directly with four fixed paylines, six line pays and three scatter pays, and
 * checks its line, scatter and grouped wins for hand-built windows. Spun and Window each build one
 * through Make and call SetStopsAndBet, which yields the window whose wins the tests read. Wins
 * and Scatters flatten those wins into short strings, so one assertion compares a whole result.
 * ChangedWindowEvaluatesAgain edits symbols after the spin and calls Evaluate before it reads
 * anything.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static ESymbols;

public class EvaluatorTests
{
	/// <summary>
	/// Each payline gives one row per reel: 0 is the middle, 1 the top and -1 the bottom. The last
	/// line runs along the middle except on reel 1, where it dips to the bottom row.
	/// </summary>
	static readonly int[][] Lines =
	{
		new[] { 0, 0, 0, 0, 0 },
		new[] { 1, 1, 1, 1, 1 },
		new[] { -1, -1, -1, -1, -1 },
		new[] { 0, -1, 0, 0, 0 },
	};

	static readonly LinePay L1x3 = new LinePay(5, new[] { eSymL1, eSymL1, eSymL1 });
	static readonly LinePay L1x4 = new LinePay(10, new[] { eSymL1, eSymL1, eSymL1, eSymL1 });
	static readonly LinePay L1x5 = new LinePay(50, new[] { eSymL1, eSymL1, eSymL1, eSymL1, eSymL1 });
	static readonly LinePay H1x3 = new LinePay(20, new[] { eSymH1, eSymH1, eSymH1 });
	static readonly LinePay Wx3 = new LinePay(100, new[] { eSymWild, eSymWild, eSymWild });
	static readonly LinePay Wx5 = new LinePay(1000, new[] { eSymWild, eSymWild, eSymWild, eSymWild, eSymWild });
	/// <summary>
	/// Sc4 is listed before Sc3 in Make, yet three scatters pay through Sc3 and four through Sc4,
	/// so the count picks the pay, not the list position.
	/// </summary>
	static readonly ScatterPay Sc3 = new ScatterPay(eSymScatter, 3, 2, "FreeSpins", false);
	static readonly ScatterPay Sc4 = new ScatterPay(eSymScatter, 4, 10, "FreeSpins", false);
	/// <summary>
	/// Bucket's last argument is true, unlike the scatters'. In ScattersCountAnywhere its
	/// RequiredLastSymbolMatched is True only when a special wild sits on reel 4, and its pay of 0
	/// still shows as a win.
	/// </summary>
	static readonly ScatterPay Bucket = new ScatterPay(eSymWildSpecial, 2, 0, "BucketBonus", true);

	static Evaluator Make(ESymbols[][] strips)
	{
		return new Evaluator(strips, Lines, new List<LinePay> { L1x3, L1x4, L1x5, H1x3, Wx3, Wx5 }, new List<ScatterPay> { Sc4, Bucket, Sc3 });
	}

	// window (top / middle / bottom) at stops 0, 1, 2, 3, 1:
	//   Sc M1 Sc M2 Sc
	//   L1 L1 L1 L2 M1
	//   L1 L1 L1 M2 M2
	static Evaluator Spun(int numLines = 3)
	{
		Evaluator ev = Make(new[]
		{
			new[] { eSymL1, eSymL1, eSymH5, eSymScatter },
			new[] { eSymM1, eSymL1, eSymL1, eSymH5 },
			new[] { eSymH5, eSymScatter, eSymL1, eSymL1 },
			new[] { eSymM2, eSymH5, eSymM2, eSymL2 },
			new[] { eSymScatter, eSymM1, eSymM2, eSymH5 },
		});
		// numLines 3 leaves out the fourth line, and the last argument comes back as each win's
		// LineBet, 2 here.
		ev.SetStopsAndBet(new List<int> { 0, 1, 2, 3, 1 }, numLines, 1, 2);
		return ev;
	}

	// strips of three (top, middle, bottom) stopped at 1 show the rows as given
	static Evaluator Window(ESymbols[] top, ESymbols[] mid, ESymbols[] bot)
	{
		// Each reel gets a three-symbol strip; at stop 1 its middle shows strip[1], its top
		// strip[0] and its bottom strip[2], so the rows appear as passed.
		Evaluator ev = Make(Enumerable.Range(0, 5).Select(r => new[] { top[r], mid[r], bot[r] }).ToArray());
		ev.SetStopsAndBet(new List<int> { 1, 1, 1, 1, 1 }, 4, 0, 1);
		return ev;
	}

	/// <summary>
	/// H5 has no line pay in Make, so Blank rows neither start nor extend a line win.
	/// </summary>
	static readonly ESymbols[] Blank = { eSymH5, eSymH5, eSymH5, eSymH5, eSymH5 };

	static string Wins(Evaluator ev)
	{
		return string.Join(" ", ev.GetLinePayWins().Select(w => w.LineIndex + ":" + w.Pay.Pay + "x" + w.LineBet));
	}

	static string Scatters(Evaluator ev)
	{
		// Writes symbol:threshold:count:flag x lineBet; the count may exceed the threshold, as in
		// "eSymScatter:4:6:True".
		return string.Join(" ", ev.GetScatterPayWins().Select(w => w.ScatterPay.Symbol + ":" + w.ScatterPay.MinMatchLen + ":" + w.NumSymbolsMatched + ":" + w.RequiredLastSymbolMatched + "x" + w.LineBet));
	}

	[Fact]
	public void StopsGiveLineScatterAndGroupedWins()
	{
		Player.Reset();
		Evaluator ev = Spun();

		// line 3 would pay too, but only three lines are played
		Assert.Equal("0:5x2 2:5x2", Wins(ev));
		// Assert.Same checks identity: the win holds the very LinePay object from Make's list.
		Assert.Same(L1x3, ev.GetLinePayWins()[0].Pay);
		Assert.Equal("eSymScatter:3:3:Truex2", Scatters(ev));
		Assert.Same(Sc3, ev.GetScatterPayWins()[0].ScatterPay);
		List<GroupPayWin> groups = ev.GetGroupedPayWins();
		// Both wins share the pay L1x3, so they form one group that holds them in line order.
		Assert.Single(groups);
		Assert.Equal(1, groups[0].Multiplier);
		Assert.Equal(ev.GetLinePayWins(), groups[0].LinePayWinList.ToArray());

		Assert.Equal("0:5x2 2:5x2 3:5x2", Wins(Spun(4)));
	}

	[Theory]
	[InlineData(new[] { eSymWild, eSymL1, eSymL1, eSymM1, eSymM2 }, 5)]
	[InlineData(new[] { eSymL1, eSymWild, eSymWild, eSymWild, eSymM1 }, 10)]
	[InlineData(new[] { eSymWild, eSymWild, eSymL1, eSymWild, eSymL1 }, 50)]
	[InlineData(new[] { eSymWild, eSymWild, eSymWild, eSymWild, eSymWild }, 1000)]
	[InlineData(new[] { eSymWild, eSymWild, eSymWild, eSymL1, eSymM1 }, 100)]	// wild x3 beats L1 x4
	[InlineData(new[] { eSymWild, eSymWild, eSymWild, eSymM1, eSymM1 }, 100)]	// no M1 pay: the wilds pay
	[InlineData(new[] { eSymL1, eSymWild, eSymM1, eSymL1, eSymL1 }, 0)]
	[InlineData(new[] { eSymM1, eSymL1, eSymL1, eSymL1, eSymL1 }, 0)]	// from reel 0 only
	public void WildSubstitutesOnLines(ESymbols[] middle, int pay)
	{
		Player.Reset();
		LinePayWin[] wins = Window(Blank, middle, Blank).GetLinePayWins();

		// For W W W L1 M1, the run could pay L1x4 (10) or Wx3 (100), and the higher 100 is taken.
		// L1 W M1 stops after two and pays 0.
		Assert.Equal(pay, wins.Length == 0 ? 0 : wins.Single().Pay.Pay);
	}

	[Theory]
	[InlineData(new[] { eSymScatter, eSymH5, eSymH5, eSymH5, eSymH5 }, "")]
	[InlineData(new[] { eSymScatter, eSymScatter, eSymH5, eSymH5, eSymH5 }, "eSymScatter:3:3:True")]
	[InlineData(new[] { eSymScatter, eSymScatter, eSymScatter, eSymH5, eSymH5 }, "eSymScatter:4:4:True")]
	[InlineData(new[] { eSymScatter, eSymScatter, eSymScatter, eSymScatter, eSymScatter }, "eSymScatter:4:6:True")]
	[InlineData(new[] { eSymWildSpecial, eSymH5, eSymH5, eSymH5, eSymH5 }, "")]
	[InlineData(new[] { eSymWildSpecial, eSymWildSpecial, eSymH5, eSymH5, eSymH5 }, "eSymWildSpecial:2:2:False")]
	[InlineData(new[] { eSymWildSpecial, eSymScatter, eSymScatter, eSymH5, eSymWildSpecial }, "eSymScatter:3:3:True eSymWildSpecial:2:2:True")]
	public void ScattersCountAnywhere(ESymbols[] top, string expected)
	{
		Player.Reset();
		// one more scatter in the bottom row of reel 3
		Evaluator ev = Window(top, Blank, new[] { eSymH5, eSymH5, eSymH5, eSymScatter, eSymH5 });

		// Reel 3's bottom scatter adds one to the top row's count. One top scatter makes two,
		// below Sc3's three, so nothing pays; five make six, still paid by Sc4. The Replace drops
		// the x1 bet suffix.
		Assert.Equal(expected, Scatters(ev).Replace("x1", ""));
	}

	[Fact]
	public void GroupsByPayInFirstWinOrder()
	{
		Player.Reset();
		Evaluator ev = Window(
			new[] { eSymH1, eSymH1, eSymH1, eSymM1, eSymM1 },
			new[] { eSymL1, eSymL1, eSymL1, eSymM1, eSymM1 },
			new[] { eSymWild, eSymL1, eSymL1, eSymM2, eSymM2 });

		Assert.Equal("0:5x1 1:20x1 2:5x1 3:5x1", Wins(ev));
		List<GroupPayWin> groups = ev.GetGroupedPayWins();
		Assert.Equal(new[] { "0 2 3", "1" }, groups.Select(g => string.Join(" ", g.LinePayWinList.Select(w => w.LineIndex))));
		Assert.All(groups, g => Assert.Equal(1, g.Multiplier));
	}

	[Fact]
	public void ChangedWindowEvaluatesAgain()
	{
		Player.Reset();
		Evaluator ev = Spun();
		// as the free spins turn bucket wilds into wilds: the window changes, the stops stay
		ev.SetSymbol(3, 0, eSymWildSpecial);
		// Reel 4's top scatter becomes H5, which leaves two scatters; reel 3's middle L2 has just
		// become a special wild.
		ev.SetSymbol(4, 1, eSymH5);
		// GetSymbols yields (reel, row) pairs, so each special wild found is replaced in place;
		// here the only one is at (3, 0).
		foreach (KeyValuePair<int, int> pos in ev.GetSymbols(eSymWildSpecial))
			ev.SetSymbol(pos.Key, pos.Value, eSymWild);
		ev.Evaluate();

		Assert.Equal(eSymWild, ev.GetSymbol(3, 0));
		Assert.Equal("0:10x2 2:5x2", Wins(ev));
		Assert.Equal(2, ev.GetGroupedPayWins().Count);
		Assert.Empty(ev.GetScatterPayWins());
	}

	[Fact]
	public void PositionsAreReelAndRowTopFirst()
	{
		Player.Reset();
		Evaluator ev = Spun();

		// row r shows strip[(stop - r) mod len]: reel 0 at stop 0 has strip[3] on top, reel 3 at stop 3 has strip[0] at the bottom
		Assert.Equal(eSymScatter, ev.GetSymbol(0, 1));
		Assert.Equal(eSymM2, ev.GetSymbol(3, -1));
		// Positions come reel by reel, and within a reel the top row comes before the bottom.
		Assert.Equal(new[] { P(0, 1), P(2, 1), P(4, 1) }, ev.GetSymbols(eSymScatter));
		Assert.Equal(new[] { P(3, 1), P(3, -1), P(4, -1) }, ev.GetSymbols(eSymM2));

		KeyValuePair<int, int> pos;
		// Reel 1 shows L1 in both its middle and bottom rows; HasSymbol returns the first of them,
		// the middle, in pos.
		Assert.True(ev.HasSymbol(1, eSymL1, out pos));
		Assert.Equal(P(1, 0), pos);
		Assert.False(ev.HasSymbol(3, eSymL1, out pos));
		// L2 appears only on reel 3's middle row, and H5 appears nowhere in this window.
		Assert.True(ev.WouldExpandOnAnyReel(eSymL2));
		Assert.False(ev.WouldExpandOnAnyReel(eSymH5));
	}

	static KeyValuePair<int, int> P(int reel, int row)
	{
		return new KeyValuePair<int, int>(reel, row);
	}
}
