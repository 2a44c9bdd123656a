/*
 * Runs a five-reel slot game as a state machine that Update ticks. Its transitions poll the
 * buttons, the reels, the evaluator's results and a countdown, and its states spin, evaluate,
 * cycle wins and hand over free spins. A spin takes the bet or a free spin, draws weighted stops
 * and feeds them to the Evaluator. It then pays the difference between the new total and what the
 * spin was already paid. A free-spin scatter makes the base game enable the free-spin game with
 * itself as parentGame and swap cameras. It waits until that game clears parentGame, then adds its
 * winnings; credits and coin totals are loaded in Awake and stored through CALRERAGameCenter keys.
 */
using UnityEngine;
using System.Collections.Generic;

// The base game: five reels spun on weighted stops, evaluated, paid and cycled; the free-spin scatter
// hands the spins to the free-spin game (a subclass, a disabled component until then) and takes its winnings back.
public class ReelControlFSM : MonoBehaviour
{
	/// <summary>
	/// Bonus name that marks a scatter pay as the free-spin trigger; FreeSpinScatter matches on it.
	/// </summary>
	protected const string cFreeSpinBonusName = "FreeSpins";
	/// <summary>
	/// Storage keys for CALRERAGameCenter; renaming one leaves the values saved under the old key
	/// unread.
	/// </summary>
	private const string cCreditsKey = "CREDITS";
	private const string cCoinInKey = "COIN_IN";
	private const string cCoinOutKey = "COIN_OUT";
	private const string cFantasyModeKey = "FANTASY_MODE";
	private const string cFantasyModeIAPKey = "FANTASY_MODE_IAP";
	/// <summary>
	/// Credits given when no saved credit value exists.
	/// </summary>
	private const long cStartingCredits = 5000;

	// 25 paylines: the row (-1..1, 1 the top) on each reel
	private static readonly int[][] paylines = new int[][]
	{
		new int[] { 0, 0, 0, 0, 0 },
		new int[] { 1, 1, 1, 1, 1 },
		new int[] { -1, -1, -1, -1, -1 },
		new int[] { 1, 0, -1, 0, 1 },
		new int[] { -1, 0, 1, 0, -1 },
		new int[] { 1, 1, 0, 1, 1 },
		new int[] { -1, -1, 0, -1, -1 },
		new int[] { 0, -1, -1, -1, 0 },
		new int[] { 0, 1, 1, 1, 0 },
		new int[] { 0, -1, 0, -1, 0 },
		new int[] { 0, 1, 0, 1, 0 },
		new int[] { 1, 0, 1, 0, 1 },
		new int[] { -1, 0, -1, 0, -1 },
		new int[] { 0, 0, 1, 0, 0 },
		new int[] { 0, 0, -1, 0, 0 },
		new int[] { 1, 0, 0, 0, 1 },
		new int[] { -1, 0, 0, 0, -1 },
		new int[] { 1, 1, -1, 1, 1 },
		new int[] { -1, -1, 1, -1, -1 },
		new int[] { 1, -1, 1, -1, 1 },
		new int[] { -1, 1, -1, 1, -1 },
		new int[] { 0, 1, -1, 1, 0 },
		new int[] { 0, -1, 1, -1, 0 },
		new int[] { 1, -1, -1, -1, 1 },
		new int[] { -1, 1, 1, 1, -1 },
	};

	// scene fields, set as the inspector would
	public List<ReelGameObject> rgoList;
	/// <summary>
	/// Shows the free-spin total during the tally, and is emptied when the tally is left.
	/// </summary>
	public TextMesh lineBetText;
	/// <summary>
	/// Set as every symbol's default clip in Start; its length is the display time ShowGroupedPay
	/// returns.
	/// </summary>
	public AnimationClip symbolAnimation;
	/// <summary>
	/// Swapped with the free-spin game's camera when free spins start and end.
	/// </summary>
	public Camera baseCam;
	public ButtonScript spinButton;
	public ButtonScript menuButton;
	public MenuScreen menuScreen;
	public Bangup creditMeter;
	public TextMesh freeSpinText;
	/// <summary>
	/// Stays disabled until a free-spin scatter; when null, FreeSpinTriggerTransition never fires.
	/// </summary>
	public ReelControlFSM freeSpinGame;
	public AudioClip[] spinSounds;
	/// <summary>
	/// When set, Update runs simulated games in place of the state machine.
	/// </summary>
	public bool runSim;
	public bool automaticPlay;
	/// <summary>
	/// Used only when its length equals the number of reels, and then cleared, so it applies once.
	/// </summary>
	public int[] cheatStops;		// debug hook: the next spin lands on these stops
	public ExpandController[] expandingSymbolsH1;
	public ExpandController[] expandingSymbolsH2;
	public ExpandController[] expandingSymbolsH3;
	public ExpandController[] expandingSymbolsH4;

	// set by ConfigMath.Awake
	public ConfigMath.SSymbolNameWeights[][] reelDefsArr;
	public Dictionary<string, RandomMgr.SWeightedList> weightedListDict;

	/// <summary>
	/// The player's bank: the bet comes off it and every win goes on it.
	/// </summary>
	public long credits;
	/// <summary>
	/// Lifetime credits bet and won, posted to the game center after base-game evaluations and
	/// after free spins.
	/// </summary>
	public long coinIn;
	public long coinOut;
	/// <summary>
	/// Raised when a spin is refused for too few credits, just before the menu opens; the next spin
	/// clears it.
	/// </summary>
	public bool showIAP;
	public Evaluator ev;
	/// <summary>
	/// Countdown in seconds that Update lowers by the frame time; TimerWaitTransition fires once it
	/// is below zero.
	/// </summary>
	public float sleepWait;
	public SoundMgr soundMgr;
	/// <summary>
	/// Free spins left. In the base game it only carries the award from ShowNumFreeSpins to
	/// StartFreeSpins, which zeroes it.
	/// </summary>
	public int numFreeSpins;

	/// <summary>
	/// Copied from the evaluator in Evaluate, for the transitions and the win cycle.
	/// </summary>
	protected ScatterPayWin[] scatterPayWins;
	protected List<GroupPayWin> linePayGroup;
	/// <summary>
	/// Reels that keep their stop and do not spin; LockReels fills it and any spin other than a
	/// respin clears it.
	/// </summary>
	protected List<int> lockedReelList = new List<int>();
	protected FSMSystem<ReelControlFSM> fsm;
	protected ReadyState readyState;
	/// <summary>
	/// Made in InitFSM, since CycleResultsState, CycleWaitTransition and Update all use it.
	/// </summary>
	protected CyclePlayer cycleResults;
	protected RandomMgr rng;
	/// <summary>
	/// Maps the sprite names of the reel definitions to symbols; Start throws KeyNotFoundException
	/// on any name missing here.
	/// </summary>
	protected Dictionary<string, ESymbols> nameToSymbolMap;
	protected List<LinePay> linePays;
	protected List<ScatterPay> scatterPays;
	/// <summary>
	/// Symbol to one controller per reel; while null, Evaluate expands nothing.
	/// </summary>
	protected Dictionary<ESymbols, ExpandController[]> expandingSymbolsDict;
	protected bool fantasyMode;
	protected int curLineBetIndex = 4;	// line bets 1..5 by index; the highest, where the scatter can land
	/// <summary>
	/// Credits per payline: a spin costs this times 25 lines, so 125 at the default of 5.
	/// </summary>
	protected int curLineBet = 5;

	// simulation
	protected int gamesPlayed;
	/// <summary>
	/// Largest total of a single simulated game, free spins included.
	/// </summary>
	protected int biggestBaseGameWin;
	protected long winAmt;
	protected long winAmtLow;	// base-game wins, free spins left out
	/// <summary>
	/// Credits returned per credit bet: total won, divided by games, divided by the bet per game.
	/// </summary>
	protected float evPerBet;

	private int fantasyModeIAP;
	/// <summary>
	/// Stop index per reel; locked reels keep last spin's value because DrawStops skips them.
	/// </summary>
	private int[] stops = new int[5];
	/// <summary>
	/// Lets a re-evaluation pay only the increase.
	/// </summary>
	private int spinPaid;			// what this spin has paid so far
	/// <summary>
	/// Latched by the spin button until a spin starts or a skill stop consumes it.
	/// </summary>
	private bool spinPressed;
	private bool freeRespin;		// the locked reels' re-spin, no free spin used
	/// <summary>
	/// Counted per free spin taken, and posted as the bonus total when free spins end.
	/// </summary>
	private int freeSpinsPlayed;
	private ReelControlFSM parentGame;	// the base game while it has handed its free spins to this one
	/// <summary>
	/// Controllers expanded this spin, so that each expands once and Spin can collapse them.
	/// </summary>
	private List<ExpandController> expanded = new List<ExpandController>();
	/// <summary>
	/// Sprites renamed by ReplaceSymbols, with their earlier names, so Spin can restore them.
	/// </summary>
	private List<KeyValuePair<SpriteGameObject, string>> renamedSprites = new List<KeyValuePair<SpriteGameObject, string>>();

	public bool FantasyMode
	{
		get { return fantasyMode; }
		set
		{
			fantasyMode = value;
			// Writing the field directly, as Awake and StartFreeSpins do, skips this store.
			CALRERAGameCenter.SetInt64(cFantasyModeKey, value ? 1 : 0);
		}
	}

	public int FantasyModeIAP
	{
		get { return fantasyModeIAP; }
		set
		{
			fantasyModeIAP = value;
			CALRERAGameCenter.SetInt64(cFantasyModeIAPKey, value);
		}
	}

	// ---------------------------------------------------------------------
	// Transitions
	// ---------------------------------------------------------------------
	private bool AlwaysTransition()
	{
		// Unconditional: used for states that pass straight on.
		return true;
	}

	// a free-spin game spins on its own while it has spins; the base game on the spin button with the bet in credits
	protected bool ButtonPressedAndBankTransition()
	{
		// A pending free spin or a locked-reel respin costs nothing.
		bool freeSpin = numFreeSpins > 0 || freeRespin;
		if (parentGame != null)
		{
			// A free-spin game needs no press; it spins once ReadyState's half-second wait has run
			// out.
			return freeSpin && sleepWait < 0;
		}
		if (!spinPressed)
		{
			return false;
		}
		// At a line bet of 5 a spin needs 125 credits.
		if (freeSpin || credits >= curLineBet * GetNumLinesPlayed())
		{
			return true;
		}
		// The press is dropped so that the refusal does not reopen the menu on every frame.
		spinPressed = false;
		showIAP = true;
		menuScreen.DoMenu();
		return false;
	}

	protected bool FreeSpinCompleteTransition()
	{
		// Waits for a pending locked-reel respin to play before the free spins count as over.
		return parentGame != null && numFreeSpins <= 0 && !freeRespin;
	}

	protected bool TimerWaitTransition()
	{
		return sleepWait < 0;
	}

	protected bool SkillStopTransition()
	{
		// A press while the reels spin asks for a skill stop; SkillStopState consumes it.
		if (spinPressed)
		{
			foreach (ReelGameObject rgo in rgoList)
			{
				if (rgo.ReadyToSkillStop())
				{
					return true;
				}
			}
		}
		return false;
	}

	protected bool DoneSpinningTransition()
	{
		foreach (ReelGameObject rgo in rgoList)
		{
			if (!rgo.ReadyToSpin())
			{
				return false;
			}
		}
		return true;
	}

	protected bool CreditWinTransition()
	{
		// Any grouped line win sends the result to the win cycle.
		return linePayGroup != null && linePayGroup.Count > 0;
	}

	protected bool ScatterWinTransition()
	{
		if (scatterPayWins != null)
		{
			foreach (ScatterPayWin spw in scatterPayWins)
			{
				// Only paying scatters count, so the zero-pay BucketBonus scatter alone does not
				// start a cycle.
				if (spw.ScatterPay.Pay > 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	protected bool CycleWaitTransition()
	{
		// A press cuts the cycle short. Because the press stays latched, ReadyState's transition
		// spins again at once.
		return cycleResults.Cycled || spinPressed;
	}

	private bool FreeSpinTriggerTransition()
	{
		// Needs both a free-spin game to hand over to and a free-spin scatter win.
		return freeSpinGame != null && FreeSpinScatter() != null;
	}

	private bool FreeSpinGameDoneTransition()
	{
		// The free-spin game clears its parentGame when leaving its tally state.
		return freeSpinGame.parentGame == null;
	}

	// ---------------------------------------------------------------------
	// Set up
	// ---------------------------------------------------------------------
	protected virtual void InitNameToSymbolMap()
	{
		// Keys must match the symName of every reel stop that ConfigMath supplies.
		nameToSymbolMap = new Dictionary<string, ESymbols>();
		nameToSymbolMap["9"] = ESymbols.eSymL1;
		nameToSymbolMap["10"] = ESymbols.eSymL2;
		nameToSymbolMap["j"] = ESymbols.eSymL3;
		nameToSymbolMap["q"] = ESymbols.eSymM1;
		nameToSymbolMap["k"] = ESymbols.eSymM2;
		nameToSymbolMap["g"] = ESymbols.eSymH1;
		nameToSymbolMap["d"] = ESymbols.eSymH2;
		nameToSymbolMap["c"] = ESymbols.eSymH3;
		nameToSymbolMap["w"] = ESymbols.eSymWild;
		nameToSymbolMap["m"] = ESymbols.eSymWild2;
		nameToSymbolMap["b"] = ESymbols.eSymWildSpecial;
		nameToSymbolMap["o"] = ESymbols.eSymScatter;
	}

	// line pays per line bet for 3, 4 and 5 of a kind; scatter pays per line bet
	protected virtual void InitPayDefs()
	{
		linePays = new List<LinePay>();
		AddLinePays(ESymbols.eSymL1, 5, 20, 50);
		AddLinePays(ESymbols.eSymL2, 5, 20, 50);
		AddLinePays(ESymbols.eSymL3, 5, 25, 75);
		AddLinePays(ESymbols.eSymM1, 10, 30, 100);
		AddLinePays(ESymbols.eSymM2, 10, 40, 125);
		AddLinePays(ESymbols.eSymH1, 20, 75, 250);
		AddLinePays(ESymbols.eSymH2, 20, 75, 250);
		AddLinePays(ESymbols.eSymH3, 25, 100, 300);
		AddLinePays(ESymbols.eSymH4, 25, 100, 300);
		AddLinePays(ESymbols.eSymWild, 50, 200, 1000);

		scatterPays = new List<ScatterPay>();
		// The evaluator pays only the highest tier reached, so four scatters take the four-scatter
		// pay alone, not three plus four.
		scatterPays.Add(new ScatterPay(ESymbols.eSymScatter, 3, 25, cFreeSpinBonusName, false));
		scatterPays.Add(new ScatterPay(ESymbols.eSymScatter, 4, 100, cFreeSpinBonusName, false));
		scatterPays.Add(new ScatterPay(ESymbols.eSymScatter, 5, 500, cFreeSpinBonusName, false));
		// Pays nothing, yet still appears in scatterPayWins when two or more land.
		scatterPays.Add(new ScatterPay(ESymbols.eSymWildSpecial, 2, 0, "BucketBonus", false));
	}

	private void AddLinePays(ESymbols sym, int pay3, int pay4, int pay5)
	{
		// BestLinePay keeps the highest-paying fit, so with these tables five in a row pays pay5
		// only.
		linePays.Add(new LinePay(pay3, new ESymbols[] { sym, sym, sym }));
		linePays.Add(new LinePay(pay4, new ESymbols[] { sym, sym, sym, sym }));
		linePays.Add(new LinePay(pay5, new ESymbols[] { sym, sym, sym, sym, sym }));
	}

	public virtual void InitFSM()
	{
		fsm = new FSMSystem<ReelControlFSM>();

		readyState = new ReadyState();
		SpinningState spinningState = new SpinningState();
		SkillStopState skillStopState = new SkillStopState();
		EvalState evalState = new EvalState();
		CycleResultsState cycleResultsState = new CycleResultsState();
		ShowNumFreeSpins showNumFreeSpins = new ShowNumFreeSpins();
		EmptyState freeSpinsPlaying = new EmptyState();
		BonusCreditAward bonusCreditAward = new BonusCreditAward();

		fsm.AddState(readyState);
		fsm.AddState(spinningState);
		fsm.AddState(skillStopState);
		fsm.AddState(evalState);
		fsm.AddState(cycleResultsState);
		fsm.AddState(showNumFreeSpins);
		fsm.AddState(freeSpinsPlaying);
		fsm.AddState(bonusCreditAward);

		// Base flow: ready, spinning, an optional skill stop, evaluation, then the win cycle or
		// ready. A free-spin trigger detours through the count display, the free spins playing and
		// the award.
		readyState.AddTransition(ButtonPressedAndBankTransition, spinningState);
		spinningState.AddTransition(SkillStopTransition, skillStopState);
		spinningState.AddTransition(DoneSpinningTransition, evalState);
		skillStopState.AddTransition(DoneSpinningTransition, evalState);
		evalState.AddTransition(FreeSpinTriggerTransition, showNumFreeSpins);
		evalState.AddTransition(CreditWinTransition, cycleResultsState);
		evalState.AddTransition(ScatterWinTransition, cycleResultsState);
		evalState.AddTransition(AlwaysTransition, readyState);
		cycleResultsState.AddTransition(CycleWaitTransition, readyState);
		showNumFreeSpins.AddTransition(TimerWaitTransition, freeSpinsPlaying);
		freeSpinsPlaying.AddTransition(FreeSpinGameDoneTransition, bonusCreditAward);
		bonusCreditAward.AddTransition(AlwaysTransition, readyState);

		// Must exist before the first Update, which ticks it every frame.
		cycleResults = new CyclePlayer();
	}

	public virtual void Awake()
	{
		// Missing keys fall back to 5000 starting credits and zero totals.
		credits = CALRERAGameCenter.GetInt64(cCreditsKey, cStartingCredits);
		coinIn = CALRERAGameCenter.GetInt64(cCoinInKey, 0);
		coinOut = CALRERAGameCenter.GetInt64(cCoinOutKey, 0);
		// Stored as 0 or 1 in an Int64 slot.
		fantasyMode = CALRERAGameCenter.GetInt64(cFantasyModeKey, 0) != 0;
		fantasyModeIAP = (int)CALRERAGameCenter.GetInt64(cFantasyModeIAPKey, 0);
	}

	public virtual void Start()
	{
		// Looked up in Start, after RandomMgr's Awake has made its generator.
		rng = RandomMgr.FindMgr();
		soundMgr = FindObjectOfType(typeof(SoundMgr)) as SoundMgr;
		InitNameToSymbolMap();
		InitPayDefs();

		// Each reel's stop list becomes a symbol strip for the Evaluator, and names plus per-stop
		// weight tables for the reel object.
		ESymbols[][] strips = new ESymbols[reelDefsArr.Length][];
		for (int reel = 0; reel < reelDefsArr.Length; reel++)
		{
			string[] names = new string[reelDefsArr[reel].Length];
			int[][] weights = new int[names.Length][];
			strips[reel] = new ESymbols[names.Length];
			for (int stop = 0; stop < names.Length; stop++)
			{
				names[stop] = reelDefsArr[reel][stop].symName;
				weights[stop] = reelDefsArr[reel][stop].weights;
				strips[reel][stop] = nameToSymbolMap[names[stop]];
			}
			rgoList[reel].InitStrip(names, weights);
			// the win animation that the cycle waits for is each symbol's default clip
			foreach (SpriteGameObject sgo in rgoList[reel].spriteArray)
			{
				sgo.GetComponent<Animation>().clip = symbolAnimation;
			}
		}
		// Needs the pay lists from InitPayDefs and the strips built above.
		ev = new Evaluator(strips, paylines, linePays, scatterPays);

		InitFSM();

		if (spinButton)
		{
			spinButton.AddListener(gameObject);
		}
		if (menuButton)
		{
			menuButton.AddListener(gameObject);
		}
		// the menu's toggle shows the saved mode
		if (menuScreen && menuScreen.fantasyModeButton)
		{
			menuScreen.fantasyModeButton.ButtonState = fantasyMode;
		}
		// The meter counts up from zero to the loaded credits.
		UpdateCreditMeter();
	}

	public virtual void Update()
	{
		if (runSim)
		{
			// the simulation plays the free spins too: that game starts (its Start) before the first simulated game
			if (freeSpinGame && freeSpinGame.ev == null)
			{
				// Enabling lets its Start build the evaluator; nothing is simulated this frame.
				freeSpinGame.enabled = true;
				return;
			}
			// Runs 1000 games each frame; the totals accumulate across frames and are logged every
			// frame.
			SimGame(1000);
			Debug.Log("Games played " + gamesPlayed + ", won " + winAmt + " (base game " + winAmtLow +
				"), biggest win " + biggestBaseGameWin + ", EV per bet " + evPerBet);
			return;
		}

		fsm.Update(this);
		// kept ticking after a cycle, so that its stop is taken at once
		cycleResults.Update();
		// Keeps falling past zero; waiting states reset it on entry.
		sleepWait -= Time.deltaTime;
	}

	/// <summary>
	/// Presses are only latched here; the state machine acts on them at its next update.
	/// </summary>
	void ButtonPressed(ButtonScript bs)
	{
		if (bs == spinButton)
		{
			spinPressed = true;
		}
		else if (bs == menuButton)
		{
			menuScreen.DoMenu();
		}
	}

	// ---------------------------------------------------------------------
	// Play
	// ---------------------------------------------------------------------
	protected int GetNumLinesPlayed()
	{
		// Always all 25 paylines.
		return paylines.Length;
	}

	// the stops of a spin, drawn by weight for the line bet; locked reels keep theirs; fantasy mode draws up to three times for a win
	private void DrawStops()
	{
		// Reset so that Evaluate pays the whole new result.
		spinPaid = 0;
		int draws = fantasyMode ? 3 : 1;
		while (true)
		{
			for (int reel = 0; reel < stops.Length; reel++)
			{
				if (!lockedReelList.Contains(reel))
				{
					// Draws an index uniformly, so a stop listed 3 times in a 30-entry table lands
					// one time in ten.
					int[] weighted = rgoList[reel].SpriteWeightArray[curLineBetIndex];
					stops[reel] = weighted[rng.GetRange(0, weighted.Length)];
				}
			}
			// the last draw stands without a look at its win: it is evaluated below
			if (--draws == 0)
			{
				break;
			}
			// Evaluated early only to test for a win.
			ev.SetStopsAndBet(new List<int>(stops), GetNumLinesPlayed(), curLineBetIndex, curLineBet);
			if (WinTotal() > 0)
			{
				break;
			}
		}

		// Cheat stops replace the drawn ones before the final evaluation.
		CheatCheck(stops);
		ev.SetStopsAndBet(new List<int>(stops), GetNumLinesPlayed(), curLineBetIndex, curLineBet);
	}

	private void Spin()
	{
		spinPressed = false;
		showIAP = false;
		// Last spin's expanded symbols collapse before the reels move.
		foreach (ExpandController ec in expanded)
		{
			ec.ExpandIt(false);
		}
		expanded.Clear();
		// backwards: a sprite renamed twice gets its first name back
		for (int i = renamedSprites.Count - 1; i >= 0; i--)
		{
			renamedSprites[i].Key.name = renamedSprites[i].Value;
		}
		renamedSprites.Clear();

		// A respin takes neither a free spin nor credits, and keeps the locked reels.
		if (freeRespin)
		{
			freeRespin = false;
		}
		else
		{
			// Locks last for a single respin.
			lockedReelList.Clear();
			if (numFreeSpins > 0)
			{
				numFreeSpins--;
				freeSpinsPlayed++;
				UpdateFreeSpinDisplay();
			}
			else
			{
				// At line bet 5 this is 5 × 25 = 125 credits, which also go into coinIn.
				int bet = curLineBet * GetNumLinesPlayed();
				credits -= bet;
				coinIn += bet;
				UpdateCreditMeter();
			}
		}

		DrawStops();

		// Each unlocked reel starts 0.15 s after the one before; locked reels neither spin nor add
		// delay.
		float startDelay = 0;
		for (int reel = 0; reel < rgoList.Count; reel++)
		{
			// Every reel, locked or not, stops presenting the last results.
			rgoList[reel].DonePresentingResults();
			if (!lockedReelList.Contains(reel))
			{
				rgoList[reel].Spin(stops[reel], startDelay, 1.2f, false);
				startDelay += 0.15f;
			}
		}
		PlayRandomSpinSound();
	}

	/// <summary>
	/// Line pay times line bet times group multiplier, plus scatter pay times line bet; a 5-pay
	/// line at bet 5 adds 25.
	/// </summary>
	private int WinTotal()
	{
		int total = 0;
		foreach (GroupPayWin gpw in ev.GetGroupedPayWins())
		{
			foreach (LinePayWin lpw in gpw.LinePayWinList)
			{
				total += lpw.Pay.Pay * lpw.LineBet * gpw.Multiplier;
			}
		}
		return total + ScatterTotal(ev.GetScatterPayWins());
	}

	private static int ScatterTotal(ScatterPayWin[] wins)
	{
		int total = 0;
		foreach (ScatterPayWin spw in wins)
		{
			total += spw.ScatterPay.Pay * spw.LineBet;
		}
		return total;
	}

	/// <summary>
	/// Returns the first scatter win carrying the free-spin bonus name; the evaluator gives at most
	/// one win per symbol.
	/// </summary>
	private ScatterPayWin FreeSpinScatter()
	{
		if (scatterPayWins != null)
		{
			foreach (ScatterPayWin spw in scatterPayWins)
			{
				if (spw.ScatterPay.BonusName == cFreeSpinBonusName)
				{
					return spw;
				}
			}
		}
		return null;
	}

	// takes the evaluator's wins and pays what this spin has not been paid yet
	public void Evaluate(bool sim)
	{
		scatterPayWins = ev.GetScatterPayWins();
		linePayGroup = ev.GetGroupedPayWins();
		int total = WinTotal();
		// Paying the difference lets a re-evaluation add only the gain: 40 paid, then a total of
		// 65, pays 25 more. A lower total takes credits back.
		int due = total - spinPaid;
		spinPaid = total;

		// a simulated game leaves the player's credits and stats as they were
		if (sim)
		{
			return;
		}
		credits += due;
		coinOut += due;
		UpdateCreditMeter();
		// Only paying spins expand, and each position's reel picks the controller.
		if (spinPaid > 0 && expandingSymbolsDict != null)
		{
			foreach (KeyValuePair<ESymbols, ExpandController[]> kv in expandingSymbolsDict)
			{
				foreach (KeyValuePair<int, int> pos in ev.GetSymbols(kv.Key))
				{
					// the inspector leaves a symbol without controllers an empty array
					ExpandController ec = kv.Value != null && pos.Key < kv.Value.Length ? kv.Value[pos.Key] : null;
					if (ec != null && !expanded.Contains(ec))
					{
						ec.ExpandIt(true);
						expanded.Add(ec);
					}
				}
			}
		}

		// only the base game keeps credits and posts stats
		if (parentGame != null)
		{
			return;
		}
		// Stored without a flush to disk.
		SaveCredits(false);
		CALRERAGameCenter gameCenter = CALRERAGameCenter.FindMgr();
		if (gameCenter)
		{
			gameCenter.PostCreditsInOut(coinIn, coinOut);
			// Posts the spin's whole total, not a per-line amount.
			gameCenter.PostBigWin(spinPaid);
			List<ESymbols> posted = new List<ESymbols>();
			foreach (LinePayWin lpw in ev.GetLinePayWins())
			{
				ESymbols sym = lpw.Pay.Match[0];
				// every paying symbol but the wild has an achievement; once a spin
				if (lpw.Pay.Match.Length == 5 && sym != ESymbols.eSymWild && !posted.Contains(sym))
				{
					gameCenter.PostAchievement(sym);
					posted.Add(sym);
				}
			}
		}
	}

	/// <summary>
	/// For after the window was changed with SetSymbol or ReplaceSymbols: re-scores it and pays
	/// only the extra.
	/// </summary>
	public void ReEvaluate(bool sim)
	{
		ev.Evaluate();
		Evaluate(sim);
	}

	// the window and the reels' sprites show 'to' where they showed 'from' (the sprites until the next spin)
	public void ReplaceSymbols(ESymbols from, ESymbols to)
	{
		// Falls back to the enum name when no sprite name maps to 'to'; the last matching key
		// wins.
		string toName = to.ToString();
		foreach (KeyValuePair<string, ESymbols> kv in nameToSymbolMap)
		{
			if (kv.Value == to)
			{
				toName = kv.Key;
			}
		}
		foreach (KeyValuePair<int, int> pos in ev.GetSymbols(from))
		{
			ev.SetSymbol(pos.Key, pos.Value, to);
			// the reel's rows are the window's negated
			SpriteGameObject sgo = rgoList[pos.Key].GetGameObjectAtIndex(-pos.Value, string.Empty);
			// The old name is kept so that Spin can restore it.
			renamedSprites.Add(new KeyValuePair<SpriteGameObject, string>(sgo, sgo.name));
			sgo.name = toName;
		}
	}

	// reels 1 and 3 showing a wild
	protected void LockReels()
	{
		KeyValuePair<int, int> pos;
		// Zero-based indexes, so these are the second and fourth reels.
		for (int reel = 1; reel <= 3; reel += 2)
		{
			if (!lockedReelList.Contains(reel) && ev.HasSymbol(reel, ESymbols.eSymWild, out pos))
			{
				lockedReelList.Add(reel);
			}
		}
	}

	// 8, 15, 20 for 3, 4, 5 free-spin scatters; else the wheel's five
	public int GetNumFreeSpins()
	{
		ScatterPayWin spw = FreeSpinScatter();
		if (spw == null)
		{
			return 5;
		}
		// Exactly three gives 8.
		if (spw.NumSymbolsMatched >= 5)
		{
			return 20;
		}
		return spw.NumSymbolsMatched == 4 ? 15 : 8;
	}

	public void ShowRetrigger(int numSpins)
	{
		RetriggerController retrigger = FindObjectOfType(typeof(RetriggerController)) as RetriggerController;
		if (retrigger)
		{
			retrigger.ShowRetrigger(numSpins);
		}
	}

	private void StartFreeSpins()
	{
		freeSpinGame.enabled = true;
		// The count is copied before this game's own is zeroed below.
		freeSpinGame.numFreeSpins = numFreeSpins;
		freeSpinGame.freeSpinsPlayed = 0;
		freeSpinGame.credits = 0;
		// A field write, so the flag is not stored again.
		freeSpinGame.fantasyMode = fantasyMode;
		// While set, the free-spin game's ready and completion transitions follow free-spin rules.
		freeSpinGame.parentGame = this;
		freeSpinGame.UpdateFreeSpinDisplay();
		numFreeSpins = 0;
		baseCam.enabled = false;
		freeSpinGame.baseCam.enabled = true;
	}

	private void EndFreeSpins()
	{
		// The free-spin game's credits won times its multiplier.
		long won = freeSpinGame.GetCreditsWon() * freeSpinGame.GetMultiplierWon();
		credits += won;
		coinOut += won;
		freeSpinGame.baseCam.enabled = false;
		freeSpinGame.enabled = false;
		baseCam.enabled = true;
		// numFreeSpins is zero here, so the free-spin text is emptied.
		UpdateFreeSpinDisplay();
		UpdateCreditMeter();
		SaveCredits(false);
		CALRERAGameCenter gameCenter = CALRERAGameCenter.FindMgr();
		if (gameCenter)
		{
			gameCenter.PostCreditsInOut(coinIn, coinOut);
			gameCenter.PostTotalBonusFreeSpins(freeSpinGame.freeSpinsPlayed);
		}
	}

	/// <summary>
	/// Writes all three values; force also flushes PlayerPrefs to disk.
	/// </summary>
	public void SaveCredits(bool force)
	{
		CALRERAGameCenter.SetInt64(cCreditsKey, credits);
		CALRERAGameCenter.SetInt64(cCoinInKey, coinIn);
		CALRERAGameCenter.SetInt64(cCoinOutKey, coinOut);
		if (force)
		{
			PlayerPrefs.Save();
		}
	}

	public void UpdateCreditMeter()
	{
		if (creditMeter)
		{
			creditMeter.SetCurrentCredits(credits);
		}
	}

	public void UpdateFreeSpinDisplay()
	{
		if (freeSpinText)
		{
			// Empty text at zero hides the counter.
			freeSpinText.text = numFreeSpins > 0 ? "Free spins " + numFreeSpins : string.Empty;
		}
	}

	protected virtual void PlayRandomSpinSound()
	{
		if (spinSounds != null && spinSounds.Length > 0)
		{
			// Uses UnityEngine.Random, so picking a sound takes no draws from RandomMgr.
			soundMgr.PlayClip(spinSounds[Random.Range(0, spinSounds.Length)]);
		}
	}

	protected virtual void CheatCheck(int[] stops)
	{
		// A length mismatch leaves the stops untouched; a match applies once.
		if (cheatStops != null && cheatStops.Length == stops.Length)
		{
			cheatStops.CopyTo(stops, 0);
			cheatStops = null;
		}
	}

	/// <summary>
	/// The last evaluated total; EndFreeSpins multiplies it by GetMultiplierWon.
	/// </summary>
	public virtual long GetCreditsWon()
	{
		return spinPaid;
	}

	public virtual int GetMultiplierWon()
	{
		return 1;
	}

	// ---------------------------------------------------------------------
	// Win presentation (CyclePlayer)
	// ---------------------------------------------------------------------
	// the scene has no payline graphics: nothing to hide
	public void HideLines()
	{
	}

	/// <summary>
	/// Animates the first Match.Length cells of every line in the group, the reel row being the
	/// payline row negated. The clip length is the time the group is shown.
	/// </summary>
	public float ShowGroupedPay(GroupPayWin group)
	{
		foreach (LinePayWin lpw in group.LinePayWinList)
		{
			for (int reel = 0; reel < lpw.Pay.Match.Length; reel++)
			{
				rgoList[reel].PlaySymbolAnimation(-paylines[lpw.LineIndex][reel], string.Empty);
			}
		}
		return symbolAnimation.length;
	}

	public void HideGroupedPay(GroupPayWin group)
	{
		foreach (LinePayWin lpw in group.LinePayWinList)
		{
			for (int reel = 0; reel < lpw.Pay.Match.Length; reel++)
			{
				// Resets the same cells that ShowGroupedPay animated.
				rgoList[reel].ResetSymbolAnimation(-paylines[lpw.LineIndex][reel], true, false);
			}
		}
	}

	public string FormatLinePayText(ESymbols sym, int matchLen, int credits, int numLines)
	{
		// Drops the first four characters of the enum name, so eSymH1 shows as H1; the pay is
		// multiplied by numLines.
		return "\n" + matchLen + " " + sym.ToString().Substring(4) + " pays " + credits * numLines + " credits";
	}

	// ---------------------------------------------------------------------
	// Simulation
	// ---------------------------------------------------------------------
	protected virtual void SimGame(int numIterations)
	{
		for (int i = 0; i < numIterations; i++)
		{
			gamesPlayed++;
			// The line-bet index goes in as numLines, which that overload stores as
			// curLineBetIndex.
			int won = SimGame(0, curLineBetIndex, curLineBet, 0);
			winAmt += won;
			// spinPaid still holds only the base spin's pay.
			winAmtLow += spinPaid;
			if (won > biggestBaseGameWin)
			{
				biggestBaseGameWin = won;
			}
		}
		// For example, 2500 won over 100 games at 125 a game gives 0.2.
		evPerBet = (float)winAmt / (float)gamesPlayed / (curLineBet * GetNumLinesPlayed());
	}

	// one spin and the free spins it triggers: what it wins
	public virtual int SimGame(int initialCredits, int numLines, int betPerLine, int numScatters)
	{
		curLineBetIndex = numLines;
		curLineBet = betPerLine;
		DrawStops();
		Evaluate(true);
		int won = spinPaid;
		if (FreeSpinTriggerTransition() && freeSpinGame.ev != null)
		{
			// GetNumFreeSpins' count goes in as numScatters.
			won += freeSpinGame.SimGame(0, numLines, betPerLine, GetNumFreeSpins());
		}
		return initialCredits + won;
	}

	// ---------------------------------------------------------------------
	// States
	// ---------------------------------------------------------------------
	protected class ReadyState : FSMState<ReelControlFSM>
	{
		// a free-spin game's next spin comes after this wait
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			t.sleepWait = 0.5f;
		}
	}

	protected class SpinningState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			t.Spin();
		}
	}

	protected class SkillStopState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			// Consumes the press so that it does not also start the next spin.
			t.spinPressed = false;
			foreach (ReelGameObject rgo in t.rgoList)
			{
				if (rgo.ReadyToSkillStop())
				{
					rgo.SkillStop();
				}
			}
		}
	}

	protected class EvalState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			t.Evaluate(false);
		}
	}

	protected class CycleResultsState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			// Presents this spin's line wins, groups and scatter wins, with the scatter total
			// worked out here.
			t.cycleResults.StartMachine(t, t.ev.GetLinePayWins(), t.linePayGroup, t.scatterPayWins, ScatterTotal(t.scatterPayWins), 0);
		}

		public override void DoBeforeLeaving(ReelControlFSM t)
		{
			// Leaving, on a press or a finished cycle, stops the presentation.
			t.cycleResults.StopMachine();
		}
	}

	// the free spins are over: the total is shown, then the winnings are handed back to the base game
	protected class FreeSpinTallyUpState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			// Shows credits won times the multiplier, for two seconds on the timer.
			t.lineBetText.text = "\nFree spins won " + t.GetCreditsWon() * t.GetMultiplierWon() + " credits";
			t.sleepWait = 2.0f;
		}

		public override void DoBeforeLeaving(ReelControlFSM t)
		{
			t.lineBetText.text = string.Empty;
			// Clearing the parent is what the base game's FreeSpinGameDoneTransition waits for.
			t.parentGame = null;
		}
	}

	// the base game takes the free-spin game's winnings
	protected class BonusCreditAward : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			t.EndFreeSpins();
		}
	}

	/// <summary>
	/// Does nothing; the base game sits in it while the free-spin game plays.
	/// </summary>
	protected class EmptyState : FSMState<ReelControlFSM>
	{
	}

	/// <summary>
	/// Sets sleepWait on entry, for a timer transition to end.
	/// </summary>
	protected class WaitState : FSMState<ReelControlFSM>
	{
		private float waitTime;

		public WaitState(float waitTime)
		{
			this.waitTime = waitTime;
		}

		public override void DoBeforeEntering(ReelControlFSM t)
		{
			t.sleepWait = waitTime;
		}
	}

	// shows the spins won, then hands them to the free-spin game
	protected class ShowNumFreeSpins : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			// Worked out from this spin's scatters before the free-spin game takes over.
			t.numFreeSpins = t.GetNumFreeSpins();
			t.UpdateFreeSpinDisplay();
			t.sleepWait = 2.0f;
		}

		public override void DoBeforeLeaving(ReelControlFSM t)
		{
			// The hand-over happens on leaving, after the two-second display.
			t.StartFreeSpins();
		}
	}

	// added by the free-spin game but never reached: it reveals its wilds in its own steam state
	protected class WildRevealState : FSMState<ReelControlFSM>
	{
	}

	// free spins added to a running free-spin game
	protected class AddFreeSpinState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			// Adds to the spins left; the retrigger shows only the added count.
			t.numFreeSpins += t.GetNumFreeSpins();
			t.UpdateFreeSpinDisplay();
			t.ShowRetrigger(t.GetNumFreeSpins());
			t.sleepWait = 2.5f;
		}
	}

	// the wild reels stay and the others spin again, no spin used
	protected class LockReelState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			// The second and fourth reels showing a wild are locked, and the respin moves only the
			// others, at no cost.
			t.LockReels();
			t.freeRespin = true;
		}
	}

	protected class ClearLockReelState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering(ReelControlFSM t)
		{
			// Frees all the reels for the next spin.
			t.lockedReelList.Clear();
		}
	}
}
