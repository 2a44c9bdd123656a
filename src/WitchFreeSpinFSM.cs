/*
 * Drives the witch-themed free-spin reels as a state machine built on ReelControlFSM. InitFSM
 * wires nested state classes to predicate methods: each spin is checked first for a free-spin
 * retrigger, and then branches into a locked-reel respin, a bonus wheel, a bucket bonus, a credit
 * payout or a plain return to ready. The states and predicates share the flags wildRevealed,
 * bucketsDumped and fiveFreeSpinsAwarded and the chosen characterWild. States set these flags and
 * transitions read them, and WitchFSReadyState resets two of them before each spin. Awake must
 * first fill expandingSymbolsDict, hook the bucket callbacks and pool the steam effects. SimGame
 * repeats the spin logic without animation to estimate return per bet.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class WitchFreeSpinFSM : ReelControlFSM
{
	protected override void InitNameToSymbolMap ()
	{
           base.InitNameToSymbolMap ();        
	}

	protected override void InitPayDefs ()
	{
		base.InitPayDefs ();
	}

    /// <summary>
    /// Bonus name that BucketBonusTransition compares against the first scatter win.
    /// </summary>
    private const string cBucketBonusName = "BucketBonus";
    public int numBucketBonuses;

    public int numWheelSpins;
    public float wheelSpinPercent;
    public float bucketBonusPercent;

    /// <summary>
    /// Set once the steam state turns bucket symbols into wilds, which stops BucketBonusTransition
    /// from firing again until WitchFSReadyState clears it.
    /// </summary>
    private bool wildRevealed = false;

    public WheelSimpleFSM wheel;
    public GameObject[] activeWilds;
    public BucketController[] bucketControllers;
    public ParticleSystem steamPrefab;
    public ParticleSystem bucketMagic;
    public GameObject freeSpinGameObject;
    
    /// <summary>
    /// Cleared when the bucket animation starts; set by BucketDumped, which every bucket controller
    /// calls back, or at once in automatic play.
    /// </summary>
    private bool bucketsDumped = false;
    /// <summary>
    /// Set when the wheel lands on eSymProgressive and read by FiveFreeSpinsAwardedTransition;
    /// cleared on ready and whenever the wheel starts.
    /// </summary>
    private bool fiveFreeSpinsAwarded = false;

    public bool ForceMoon = false;
    public bool ForceRetrigger = false;

    private int moonIndex;
    private int simNumFreeSpins;
    /// <summary>
    /// Wheel outcome from GetRandomCharWild, chosen when the wheel starts and applied when the
    /// wheel state is left.
    /// </summary>
    private ESymbols characterWild = ESymbols.eInvalid;
    /// <summary>
    /// Pool of ten steam effects made in Awake, used in order, one per bucket symbol in
    /// WitchSteamState.
    /// </summary>
    private List<ParticleSystem> steamList = new List<ParticleSystem>();
    // ---------------------------------------------------------------------
    // Transition Determionation
    // ---------------------------------------------------------------------

    // this is the transition used when coming out of the bonus wheel and we want
    // to move onto the witchingmoon.
    private bool WheelDoneTransition ()
    {
	    // Automatic play never spins the wheel, so it passes at once instead of waiting for
	    // BonusDone.
	    return (wheel.BonusDone () || automaticPlay);
    }

    protected bool BucketBonusTransition ()
    {
        // Only the first scatter win is checked. It needs at least two matched symbols, the bucket
        // bonus name and the required last symbol, and it fails once wilds were revealed this
        // spin. For example, two matches pass the count test but one does not.
        if (scatterPayWins != null    &&
            scatterPayWins.Length > 0 &&
            scatterPayWins[0].NumSymbolsMatched > 1 &&
            scatterPayWins[0].ScatterPay.BonusName == cBucketBonusName &&
            scatterPayWins[0].RequiredLastSymbolMatched && 
            !wildRevealed)
        {
            return true;
        }

        return false;
    }


    protected bool SpinWheelTransition()
    {
        // Asks the evaluator whether the wheel symbol eSymWild2 would expand on any reel; that
        // result alone sends play to the wheel.
        return (ev.WouldExpandOnAnyReel(ESymbols.eSymWild2));
    }

    protected bool NoWinWitchFSTransition()
    {
        // Passes only when there is no credit win, no bucket bonus and no retrigger.
        return ((!(CreditWinTransition())) && (!(BucketBonusTransition())) && (! (FreeSpinRetriggerTransition ())));
    }

    private bool BucketsDumpedTransition()
    {
        return bucketsDumped;
    }

    private bool FiveFreeSpinsAwardedTransition()
    {
        return fiveFreeSpinsAwarded;
    }

    private bool AlwaysTransition ()
    {
	    return true;
    }

    private bool FreeSpinRetriggerTransition()
    {
        // Unlike the bucket check, this tests only the name of the first scatter win and not its
        // match count.
        if (scatterPayWins != null &&
            scatterPayWins.Length > 0 &&
            scatterPayWins[0].ScatterPay.BonusName == cFreeSpinBonusName)
        {
            return true;
        }

        return false;
    }

    private bool LockReelTransition()
    {
        // Any locked reel blocks the check. In SimGame this predicate is the loop condition, so
        // respins continue only while lockedReelList stays empty.
        if (lockedReelList.Count > 0)
            return false;

        KeyValuePair<int, int> reelAndRow;
        reelAndRow = new KeyValuePair<int, int>();

        // A wild on reel index 1 or 3 qualifies; the row found through reelAndRow is not used
        // afterwards.
        if (!lockedReelList.Contains(1) && ev.HasSymbol (1, ESymbols.eSymWild, out reelAndRow))
        {
            return true;
        }

        if (!lockedReelList.Contains(3) && ev.HasSymbol(3, ESymbols.eSymWild, out reelAndRow))
        {
            return true;
        }

        return false;
    }

    private void EnableRenderers(GameObject go, bool en)
    {
        // Switches every child renderer, so the object stays active and only its visibility
        // changes.
        foreach (Renderer rend in go.GetComponentsInChildren<Renderer>())
        {
            rend.enabled = en;
        }
    }

    private void SetActiveWilds(ESymbols sym)
    {
        // Hides all wild overlays first, so at most the chosen one remains visible, or all of them
        // for eSymWild.
        foreach (GameObject wild in activeWilds)
        {
            EnableRenderers(wild, false);
        }

        switch (sym)
        {
            // H1 to H4 map to activeWilds slots 0 to 3, so these cases need at least four entries;
            // any other symbol leaves everything hidden.
            case ESymbols.eSymH1:
                EnableRenderers(activeWilds[0], true);
                break;
            case ESymbols.eSymH2:
                EnableRenderers(activeWilds[1], true);
                break;
            case ESymbols.eSymH3:
                EnableRenderers(activeWilds[2], true);
                break;
            case ESymbols.eSymH4:
                EnableRenderers(activeWilds[3], true);
                break;
            case ESymbols.eSymWild:
                foreach (GameObject wild in activeWilds)
                {
                    EnableRenderers(wild, true);
                }
                break;
            default:
                break;
        }
    }

	// ---------------------------------------------------------------------
	// FSM Initialization
	// ---------------------------------------------------------------------
	public override void InitFSM ()
	{
		// initialize the state objects for the FSM
		fsm 										= new FSMSystem<ReelControlFSM> ();

        // State objects are created locally and reach the machine only through AddState and
        // AddTransition below; readyState and cycleResults are kept in inherited fields.
        LockReelState lockReelState = new LockReelState();
		readyState 									= new ReadyState ();
		WitchFSReadyState witchReadyState           = new WitchFSReadyState();
		FreeSpinTallyUpState freeSpinTallyUpState 	= new FreeSpinTallyUpState ();
		
		SpinningState spinningState 				= new SpinningState ();
		SkillStopState skillStopState 				= new SkillStopState ();
		EvalState evalState 						= new EvalState ();
        EvalFreeSpinRetriggerState evalFreeSpinRetriggerState = new EvalFreeSpinRetriggerState();
		CycleResultsState cycleResultsState 		= new CycleResultsState ();
		BonusCreditAward bonusCreditAward 			= new BonusCreditAward ();
		EmptyState emptyState 						= new EmptyState ();
        WaitState wait                              = new WaitState (0.5f);
        WaitState wait2                             = new WaitState(1.5f);
        ShowNumFreeSpins showNumFreeSpins           = new ShowNumFreeSpins();
        WildRevealState wildRevealState             = new WildRevealState();
        AddFreeSpinState addFreeSpinState           = new AddFreeSpinState();
        WaitState wait3                             = new WaitState(2.0f);
        AwardFreeSpinsState awardFreeSpinsState     = new AwardFreeSpinsState();
        ClearLockReelState clearLockReelState       = new ClearLockReelState();

		WitchWildState witchWildState               = new WitchWildState();
	    SpinWheelState spinWheelState               = new SpinWheelState();
        EmptyState witchEmpty                       = new EmptyState();
        WitchSteamState witchSteamState             = new WitchSteamState();
        WitchEvalState witchEvalState               = new WitchEvalState();

		fsm.AddState (readyState);
        fsm.AddState(witchReadyState);
		fsm.AddState (freeSpinTallyUpState);
		fsm.AddState (spinningState);
		fsm.AddState (skillStopState);
		fsm.AddState (evalState);
		fsm.AddState (cycleResultsState);
        fsm.AddState(showNumFreeSpins);
        fsm.AddState(wait);
        fsm.AddState(bonusCreditAward);
        fsm.AddState(emptyState);
        fsm.AddState(wildRevealState);
        fsm.AddState(addFreeSpinState);
        fsm.AddState(wait3);
        fsm.AddState(witchWildState);
		fsm.AddState(spinWheelState);
        fsm.AddState(witchEmpty);
        fsm.AddState(wait2);
        fsm.AddState(witchSteamState);
        fsm.AddState(witchEvalState);
        fsm.AddState(awardFreeSpinsState);
        fsm.AddState(lockReelState);
        fsm.AddState(clearLockReelState);
        fsm.AddState(evalFreeSpinRetriggerState);

		// Every return to ready passes straight into witchReadyState, so its flag reset runs
		// before each new spin.
		readyState.AddTransition (AlwaysTransition, witchReadyState);
		
        witchReadyState.AddTransition(ButtonPressedAndBankTransition, spinningState);
        witchReadyState.AddTransition(FreeSpinCompleteTransition, freeSpinTallyUpState);

        
		freeSpinTallyUpState.AddTransition (TimerWaitTransition, readyState);
		
		spinningState.AddTransition (SkillStopTransition, skillStopState);
		// A finished spin, whether skill-stopped or not, goes to the retrigger check before normal
		// evaluation.
		spinningState.AddTransition (DoneSpinningTransition, evalFreeSpinRetriggerState);
		
		skillStopState.AddTransition (DoneSpinningTransition, evalFreeSpinRetriggerState);
        // A retrigger first awards its spins and then continues to evalState, so that spin's other
        // wins are still handled.
        evalFreeSpinRetriggerState.AddTransition(FreeSpinRetriggerTransition, awardFreeSpinsState);
        evalFreeSpinRetriggerState.AddTransition(AlwaysTransition, evalState);

        // Evaluation branches to a locked-reel respin, the wheel, a return to ready, the bucket
        // bonus or a payout.
        evalState.AddTransition(LockReelTransition, lockReelState);
        evalState.AddTransition(SpinWheelTransition, spinWheelState);
		evalState.AddTransition (NoWinWitchFSTransition, readyState);
        evalState.AddTransition(BucketBonusTransition, witchWildState);
		evalState.AddTransition (CreditWinTransition, cycleResultsState);
		evalState.AddTransition (ScatterWinTransition, cycleResultsState);
    
        lockReelState.AddTransition(AlwaysTransition, readyState);
        clearLockReelState.AddTransition(AlwaysTransition, readyState);

        awardFreeSpinsState.AddTransition(TimerWaitTransition, evalState);

		// Bucket path: the buckets animate until one reports done, then the steam state reveals
		// wilds, and then witchEvalState decides what follows.
		witchWildState.AddTransition (BucketsDumpedTransition, witchSteamState);

	    wait2.AddTransition(TimerWaitTransition, readyState);
		witchSteamState.AddTransition(TimerWaitTransition, witchEvalState);
        // Wheel path: after the wheel stops and its symbol is applied, witchEvalState decides what
        // follows.
        spinWheelState.AddTransition(WheelDoneTransition, witchEvalState);
        witchEvalState.AddTransition(FiveFreeSpinsAwardedTransition, addFreeSpinState);
        addFreeSpinState.AddTransition(TimerWaitTransition, readyState);
        witchEvalState.AddTransition(CreditWinTransition, cycleResultsState);
        witchEvalState.AddTransition(NoWinWitchFSTransition, wait2);
        witchEvalState.AddTransition(BucketBonusTransition, witchWildState); // buckets after the wheel, else no way out
		
        cycleResultsState.AddTransition(CycleWaitTransition, readyState);


		// Player that cycleResultsState uses to display the collected wins.
		cycleResults = new CyclePlayer();
    }
    
    protected override void PlayRandomSpinSound()
    {
        // Always plays the first spin clip, and does nothing when there are no clips.
        if (spinSounds != null && spinSounds.Length > 0)
        {
            soundMgr.PlayClipOnce(spinSounds[0], true);
        }
    }

    private ESymbols GetRandomCharWild()
	{
	    ESymbols ret = ESymbols.eInvalid;
	
	    // The roll picks the wheel result. For example, 951 gives eSymWild, 801 to 950 give
	    // eSymProgressive, and lower values use the remainder by four, so 7 gives eSymH4 and 8
	    // gives eSymH1.
	    int randVal = rng.GetRange(0, 1000);
	
	    if (randVal > 950)
	    {
            ret = ESymbols.eSymWild;
	    }
        else if (randVal > 800)
        {
            ret = ESymbols.eSymProgressive;
        }
        else
	    {
	        int remain = randVal % 4;

		    if (remain == 0)
		    {
		        ret = ESymbols.eSymH1;
		    }
            else if (remain == 1)
		    {
		        ret = ESymbols.eSymH2;
		    }
		    else if (remain == 2)
		    {
			    ret = ESymbols.eSymH3;
		    }
		    else if (remain == 3)
		    {
		        ret = ESymbols.eSymH4;
		    }
	    }

	    return ret;
	}

    /// <summary>
    /// Does nothing in this class, so the base behaviour is replaced.
    /// </summary>
    protected override void CheatCheck (int[] stops)
	{
	}

    
	protected override void SimGame (int numIterations)
	{
		// Each iteration is one complete free-spin session started with five spins, using the
		// current line bet set by Update.
		simNumFreeSpins = numIterations;
		int moneyWon = 0;

        for (int i = 0; i < simNumFreeSpins; i++)
		{
			gamesPlayed++;
			
			int temp = SimGame(0, curLineBetIndex,	curLineBet, 5);
			moneyWon += temp;
			// Tracks the largest single-session payout.
			if (temp > biggestBaseGameWin)
				biggestBaseGameWin = temp;
		}

		winAmt += moneyWon;
		winAmtLow += moneyWon;
		// Return per unit of line bet: for example, winAmt 1000 over 10 games at line bet 5 gives
		// 20. If gamesPlayed is zero, the float division gives NaN or infinity instead of
		// throwing.
		evPerBet = (float) winAmt/(float)gamesPlayed/curLineBet;
	}


	public override void Awake ()
	{
		base.Awake();
	    
	    // Expanding controllers are looked up per symbol. eSymWild2 gets five empty slots, one per
	    // reel, because the wheel replaces it rather than expanding it.
	    expandingSymbolsDict = new Dictionary<ESymbols, ExpandController[]>();
	    expandingSymbolsDict.Add(ESymbols.eSymH1, expandingSymbolsH1);
	    expandingSymbolsDict.Add(ESymbols.eSymH2, expandingSymbolsH2);
	    expandingSymbolsDict.Add(ESymbols.eSymH3, expandingSymbolsH3);
        expandingSymbolsDict.Add(ESymbols.eSymH4, expandingSymbolsH4);

	    ExpandController[] newList = new ExpandController[5] { null, null, null, null, null };
	    newList[0] = newList[1] = newList[2] = newList[3] = newList[4] = null;
	    expandingSymbolsDict.Add(ESymbols.eSymWild2, newList);


	    // hook up all the bucket controllers to notify when done

	    foreach ( BucketController bc in bucketControllers)
	    {
	        // Any bucket finishing sets bucketsDumped, which moves WitchWildState on to the steam
	        // state.
	        bc.bucketDoneCB += BucketDumped;
	    }

        for ( int i = 0; i < 10; i ++ )
        {
            // Ten steam effects are made up front and reused by WitchSteamState.
            steamList.Add(Instantiate(steamPrefab));
        }
	}

    private void BucketDumped()
    {
        bucketsDumped = true;
    }

	public override void Start ()
	{
		base.Start();
	}


	
	public override void Update ()
	{
		if (runSim)
		{
			// In simulation the bet is fixed at line index 4 and line bet 5 before the base update
			// runs.
			curLineBetIndex = 4;
			curLineBet = 5;
		}
		
		base.Update ();
	}



	public override int SimGame(int initialCredits, int numLines, int betPerLine, int numScatters)
	{
	    int returnVal = 0;
        curLineBetIndex = numLines;

	    //free spin only
        int counter = numScatters;
        // Post-decrement runs the body numScatters times at first, and retriggers below add to
        // counter to extend the session.
        while ( counter-- > 0 )
	    {
            int numTries = 1;

            // Fantasy mode allows up to three draws, and a draw that yields a win ends the retries
            // early.
            if (fantasyMode)
                numTries = 3;

	        List<int> stops = new List<int>();
            for (int i = 0; i < numTries; i++)
            {
                stops.Clear();
                for (int reel = 0; reel < 5; ++reel)
                {
                    // SpriteWeightArray for the bet index holds stop values, so picking a random
                    // entry gives a weighted stop for the reel.
                    int stop = rgoList[reel].SpriteWeightArray[numLines][rng.GetRange(0, rgoList[reel].SpriteWeightArray[numLines].Length)];
                    stops.Add(stop);
                }

                ev.SetStopsAndBet(stops, GetNumLinesPlayed(), numLines, betPerLine);

                Evaluate(true);

                scatterPayWins = ev.GetScatterPayWins();
                // Three or more scatter symbols, or any grouped line win, keeps this draw. If no
                // draw qualifies, the last one stands.
                if (scatterPayWins.Length > 0 && scatterPayWins[0].NumSymbolsMatched >= 3)
                {
                    break;
                }

                linePayGroup = ev.GetGroupedPayWins();
                if (linePayGroup.Count > 0)
                {
                    break;
                }
            }

            lockedReelList.Clear();
            // While a wild sits on reel 1 or 3 and nothing is locked, the reels are locked and
            // every unlocked reel gets a fresh weighted stop before evaluating again.
            while (LockReelTransition())
            {
                List<int> oldLockedReelList = new List<int>(lockedReelList);
                LockReels();


                for ( int reelIndex = 0; reelIndex < 5; reelIndex++)
                {
                    if (!lockedReelList.Contains(reelIndex))
                    {
                        int stop = rgoList[reelIndex].SpriteWeightArray[numLines][rng.GetRange(0, rgoList[reelIndex].SpriteWeightArray[numLines].Length)];
                        stops[reelIndex] = stop;
                    }
                }

                ev.SetStopsAndBet(stops, GetNumLinesPlayed(), numLines, betPerLine);

                Evaluate(true);
            }

            int linePayGroupWin = 0;
            foreach (GroupPayWin gpw in linePayGroup)
            {
                foreach (LinePayWin lpw in gpw.LinePayWinList)
                {
                    // Each line pays pay × line bet × group multiplier; for example, pay 10, line
                    // bet 5 and multiplier 2 give 100.
                    linePayGroupWin += lpw.Pay.Pay * lpw.LineBet * gpw.Multiplier;
                    returnVal += lpw.Pay.Pay * lpw.LineBet * gpw.Multiplier;
                }
            }

            if (FreeSpinRetriggerTransition())
            {
                int numFreeSpins = GetNumFreeSpins();
                Debug.LogError("NUM FREE SPINS AWARDED = " + numFreeSpins);
                // amend the scatter wins to make sure we have enough in the scatter

                counter += numFreeSpins; // increment the loop count

                // The scatter pay is scaled by its line bet and added to the session total.
                int modifiedScatterWin = scatterPayWins[0].ScatterPay.Pay * scatterPayWins[0].LineBet;
                linePayGroupWin += modifiedScatterWin;
                returnVal += modifiedScatterWin;
            }
	    }

        return returnVal;
	}
	
	
	public override long GetCreditsWon ()
	{
		return credits;
	}

	public override int GetMultiplierWon ()
	{
		// Multiplier is fixed at 1 here.
		return 1;
	}

    // just want to make sure the wilds are unselected before entering this state waiting for user input.
    protected class WitchFSReadyState : FSMState<ReelControlFSM>
    {
        public override void DoBeforeEntering(ReelControlFSM rcf)
        {
            WitchFreeSpinFSM witchRcf = rcf as WitchFreeSpinFSM;
            if (witchRcf)
            {
                // Clearing these flags lets the bucket bonus and the wheel award work again on the
                // next spin.
                witchRcf.wildRevealed = false;  
                witchRcf.fiveFreeSpinsAwarded = false;
            }
        }
    }

	protected class WitchReadyState : ReadyState
	{
		public override void DoBeforeEntering (ReelControlFSM rcf)
		{
			base.DoBeforeEntering (rcf);
		}
	}

    protected class WitchWildState : FSMState<ReelControlFSM>
	{
        public override void DoBeforeEntering(ReelControlFSM t)
        {
            WitchFreeSpinFSM wrcf = t as WitchFreeSpinFSM;
            // In automatic play no animation runs, so the buckets count as dumped at once and
            // BucketsDumpedTransition passes straight away.
            if (t.automaticPlay)
            {
                wrcf.BucketDumped();
            }
            else
            {
                // magic handling
                List<KeyValuePair<int, int>> magicSymbols = t.ev.GetSymbols(ESymbols.eSymBonus4);
                // The magic effect plays only at the first eSymBonus4 found, moved 10 units along
                // z from that symbol.
                if (magicSymbols.Count > 0)
                {
                    Transform magicTransform = t.rgoList[magicSymbols[0].Key].GetTransformAtIndex(-magicSymbols[0].Value);
                    wrcf.bucketMagic.transform.position = magicTransform.position + new Vector3(0.0f, 0.0f, 10.0f);
                    wrcf.bucketMagic.Play();
                }
                // bucket stuff
                wrcf.bucketsDumped = false;
                List<KeyValuePair<int, int>> pairList = t.ev.GetSymbols(ESymbols.eSymWildSpecial);

                // The set holds each reel once, so two bucket symbols on the same reel start that
                // reel's bucket a single time.
                HashSet<int> reelsWithBuckets = new HashSet<int>();
                foreach (KeyValuePair<int, int> pair in pairList)
                {
                    reelsWithBuckets.Add(pair.Key);
                }

                foreach (int reelIndex in reelsWithBuckets)
                {
                    wrcf.bucketControllers[reelIndex].DoBucket();
                }

                t.sleepWait = 1.0f;
            }
		}
		
		public override void DoBeforeLeaving (ReelControlFSM t)
		{
		}
	}


    protected class WitchSteamState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering (ReelControlFSM t)
		{
            if (!t.automaticPlay)
            {

                WitchFreeSpinFSM wrcf = t as WitchFreeSpinFSM;
                List<KeyValuePair<int, int>> pairList = t.ev.GetSymbols(ESymbols.eSymWildSpecial);

                int steamNodeCount = 0;

                foreach (KeyValuePair<int, int> pair in pairList)
                {
                    Transform steamTransform = t.rgoList[pair.Key].GetTransformAtIndex(-pair.Value);
                    // Each bucket symbol takes the next pooled steam effect, placed 80 units back
                    // along z from the symbol.
                    wrcf.steamList[steamNodeCount].transform.position = steamTransform.position + new Vector3(0.0f, 0.0f, -80.0f);
                    wrcf.steamList[steamNodeCount].Play();
                    steamNodeCount++;
                }

                t.sleepWait = 2.0f;
                t.soundMgr.PlaySound("steam_fx", false, 0.85f);
            }
		}
		
		public override void DoBeforeLeaving (ReelControlFSM t)
		{
			// This runs in automatic play as well: bucket symbols become regular wilds and are
			// evaluated again, and wildRevealed blocks a second bucket bonus this spin.
			t.ReplaceSymbols (ESymbols.eSymWildSpecial, ESymbols.eSymWild);
			t.ReEvaluate (false);
			WitchFreeSpinFSM witchFS = t as WitchFreeSpinFSM;
			witchFS.wildRevealed = true;
			witchFS.bucketMagic.Stop ();
		}
	}

	protected class WitchEvalState : FSMState<ReelControlFSM>
    {
        public override void DoBeforeEntering(ReelControlFSM t)
        {
        }
    }

    protected class SpinWheelState : FSMState<ReelControlFSM>
    {
        // replace the eSymWild2 with actual wilds
        public override void DoBeforeEntering (ReelControlFSM t)
        {
            // The wheel result is chosen even in automatic play, but only interactive play spins
            // the wheel to show it.
            WitchFreeSpinFSM witchFS = t as WitchFreeSpinFSM;
            witchFS.fiveFreeSpinsAwarded = false;
            Debug.Log ("SpinWheelState!");
      
            witchFS.characterWild = witchFS.GetRandomCharWild ();
            
            if (!t.automaticPlay)
            {
                witchFS.wheel.SpinWheel(witchFS.characterWild);    
            }
        }

        public override void DoBeforeLeaving (ReelControlFSM t)
        {
            WitchFreeSpinFSM witchFS = t as WitchFreeSpinFSM;

            // eSymProgressive replaces no symbol and instead sets the flag that sends
            // witchEvalState to addFreeSpinState. Any other result replaces eSymWild2 and
            // evaluates again.
            if (witchFS.characterWild == ESymbols.eSymProgressive)
            {
                witchFS.fiveFreeSpinsAwarded = true;
            }
            else
            {
                t.soundMgr.PlaySound("lvl_up", false, 0.6f, 1.25f);
                t.ReplaceSymbols(ESymbols.eSymWild2, witchFS.characterWild);
                t.ReEvaluate(false);	
            }
        }
    }

    protected class EvalFreeSpinRetriggerState : FSMState<ReelControlFSM>
    {
        public override void DoBeforeEntering (ReelControlFSM rcf)
        {
            // Evaluation runs on entry, ahead of the transitions out of this state that read the
            // scatter wins.
            rcf.Evaluate (false);
        }
    }

    protected class AwardFreeSpinsState : FSMState<ReelControlFSM>
	{
		public override void DoBeforeEntering (ReelControlFSM t)
		{
            WitchFreeSpinFSM witchFS = t as WitchFreeSpinFSM;
            witchFS.freeSpinGameObject.GetComponent<Animation>().Play();
			t.soundMgr.PlaySound ("gemGlowvC", false, 0.7f);
			// GetNumFreeSpins is added to the running count and shown as a retrigger. After the
			// 2.5-second wait, TimerWaitTransition goes on to evalState.
			t.numFreeSpins += t.GetNumFreeSpins ();
            t.ShowRetrigger(t.GetNumFreeSpins());
            t.UpdateFreeSpinDisplay();
			t.sleepWait = 2.5f;
		}

		public override void DoBeforeLeaving (ReelControlFSM t)
		{
		}
	}
}
