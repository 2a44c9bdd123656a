using System.Collections.Generic;

// The slot evaluator: a window of three rows (-1, 0, 1; 1 is the top) per reel, filled from the stops,
// paid on the paylines (int[] of rows per reel) and for scatters anywhere in the window.
public class Evaluator
{
	private const int cNumRows = 3;

	private ESymbols[][] reelStrips;
	private int[][] paylines;
	private List<LinePay> linePays;
	private List<ScatterPay> scatterPays;

	private ESymbols[][] window;	// [reel][row + 1]
	private int numLinesPlayed;
	private int betPerLine;

	private LinePayWin[] linePayWins = new LinePayWin[0];
	private ScatterPayWin[] scatterPayWins = new ScatterPayWin[0];
	private List<GroupPayWin> groupedPayWins = new List<GroupPayWin>();

	public Evaluator(ESymbols[][] reelStrips, int[][] paylines, List<LinePay> linePays, List<ScatterPay> scatterPays)
	{
		this.reelStrips = reelStrips;
		this.paylines = paylines;
		this.linePays = linePays;
		this.scatterPays = scatterPays;

		window = new ESymbols[reelStrips.Length][];
		for (int reel = 0; reel < window.Length; reel++)
			window[reel] = new ESymbols[cNumRows];
	}

	public void SetStopsAndBet(List<int> stops, int numLinesPlayed, int lineBetIndex, int betPerLine)
	{
		for (int reel = 0; reel < window.Length; reel++)
		{
			int len = reelStrips[reel].Length;
			for (int row = -1; row <= 1; row++)
				window[reel][row + 1] = reelStrips[reel][((stops[reel] - row) % len + len) % len];
		}
		this.numLinesPlayed = numLinesPlayed;
		this.betPerLine = betPerLine;
		Evaluate();
	}

	public void SetSymbol(int reel, int row, ESymbols sym)
	{
		window[reel][row + 1] = sym;
	}

	public ESymbols GetSymbol(int reel, int row)
	{
		return window[reel][row + 1];
	}

	public void Evaluate()
	{
		List<LinePayWin> lineWins = new List<LinePayWin>();
		groupedPayWins = new List<GroupPayWin>();
		Dictionary<LinePay, GroupPayWin> groupOfPay = new Dictionary<LinePay, GroupPayWin>();

		for (int line = 0; line < numLinesPlayed && line < paylines.Length; line++)
		{
			LinePay pay = BestLinePay(paylines[line]);
			if (pay == null)
				continue;

			LinePayWin win = new LinePayWin(pay, line, betPerLine);
			lineWins.Add(win);

			GroupPayWin group;
			if (!groupOfPay.TryGetValue(pay, out group))
			{
				group = new GroupPayWin(1);
				groupOfPay[pay] = group;
				groupedPayWins.Add(group);
			}
			group.LinePayWinList.Add(win);
		}
		linePayWins = lineWins.ToArray();

		List<ScatterPayWin> scatterWins = new List<ScatterPayWin>();
		List<ESymbols> done = new List<ESymbols>();
		foreach (ScatterPay sp in scatterPays)
		{
			if (done.Contains(sp.Symbol))
				continue;
			done.Add(sp.Symbol);

			int count = GetSymbols(sp.Symbol).Count;
			ScatterPay best = null;
			foreach (ScatterPay other in scatterPays)
			{
				if (other.Symbol == sp.Symbol && other.MinMatchLen <= count && (best == null || other.MinMatchLen > best.MinMatchLen))
					best = other;
			}
			if (best == null)
				continue;

			KeyValuePair<int, int> pos;
			bool lastMatched = !best.LastSymbolRequired || HasSymbol(window.Length - 1, best.Symbol, out pos);
			scatterWins.Add(new ScatterPayWin(best, count, lastMatched, betPerLine));
		}
		scatterPayWins = scatterWins.ToArray();
	}

	public LinePayWin[] GetLinePayWins()
	{
		return linePayWins;
	}

	public ScatterPayWin[] GetScatterPayWins()
	{
		return scatterPayWins;
	}

	public List<GroupPayWin> GetGroupedPayWins()
	{
		return groupedPayWins;
	}

	// the first (top-most) position of sym on the reel
	public bool HasSymbol(int reel, ESymbols sym, out KeyValuePair<int, int> reelAndRow)
	{
		for (int row = 1; row >= -1; row--)
		{
			if (window[reel][row + 1] == sym)
			{
				reelAndRow = new KeyValuePair<int, int>(reel, row);
				return true;
			}
		}
		reelAndRow = new KeyValuePair<int, int>();
		return false;
	}

	// every (reel, row) holding sym, reel by reel, top row first
	public List<KeyValuePair<int, int>> GetSymbols(ESymbols sym)
	{
		List<KeyValuePair<int, int>> found = new List<KeyValuePair<int, int>>();
		for (int reel = 0; reel < window.Length; reel++)
		{
			for (int row = 1; row >= -1; row--)
			{
				if (window[reel][row + 1] == sym)
					found.Add(new KeyValuePair<int, int>(reel, row));
			}
		}
		return found;
	}

	// an expanding symbol fills the reel it stands on: it would expand if it is anywhere in the window
	public bool WouldExpandOnAnyReel(ESymbols sym)
	{
		return GetSymbols(sym).Count > 0;
	}

	// The line's symbol is its first non-wild one (the wild itself on a line of wilds); the wild substitutes for it.
	// The best pay of that symbol or of the wild whose Match fits the line's first symbols wins.
	private LinePay BestLinePay(int[] payline)
	{
		ESymbols lineSym = ESymbols.eSymWild;
		for (int reel = 0; reel < payline.Length; reel++)
		{
			ESymbols sym = window[reel][payline[reel] + 1];
			if (sym != ESymbols.eSymWild)
			{
				lineSym = sym;
				break;
			}
		}

		LinePay best = null;
		foreach (LinePay pay in linePays)
		{
			ESymbols paySym = pay.Match[0];
			if (paySym != lineSym && paySym != ESymbols.eSymWild)
				continue;

			bool fits = true;
			for (int reel = 0; reel < pay.Match.Length && fits; reel++)
			{
				ESymbols sym = window[reel][payline[reel] + 1];
				fits = sym == pay.Match[reel] || sym == ESymbols.eSymWild;
			}
			if (fits && (best == null || pay.Pay > best.Pay))
				best = pay;
		}
		return best;
	}
}
