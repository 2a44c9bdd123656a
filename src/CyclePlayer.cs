/*
 * Steps through the win presentation after a spin as a four-state machine: a waiting state, a
 * scatter-pay display, a bonus-credit display and a line-pay display that shows each group of line
 * wins in turn. StartMachine stores the reel controller, the win data and the amounts, then raises
 * startMachine. Each Update lets fsm test the transition predicates against this object, then
 * counts sleepWait down by the frame time. Every display state sets sleepWait on entry, so the
 * timer predicates fire once it drops below zero. The cycled flag, exposed as Cycled, is set after
 * every line group has been shown once, and each StartMachine clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CyclePlayer
{
	private class WaitState : FSMState<CyclePlayer>
	{
		public WaitState() { }
		
		public override void DoBeforeEntering(CyclePlayer t)
		{
			// rcFSM is null until the first StartMachine, so the display is only touched after a
			// run has begun.
			if(t.rcFSM)
			{
				t.rcFSM.lineBetText.text = string.Empty;
				t.rcFSM.HideLines();
			}
			// Raising stopMachine keeps StopCycleTransition true while idle, and resetting the
			// index makes the next run start at the first line group.
			t.stopMachine = true;
			t.linePayIndex = 0;
		}
		
		public override void DoBeforeLeaving(CyclePlayer t)
		{
			// Clearing both flags on exit means a new run needs another StartMachine, and
			// returning here needs another StopMachine.
			t.stopMachine = false;
			t.startMachine = false;
		}
	}
	
	private class CycleAdditionalCreditsState : FSMState<CyclePlayer>
	{
		public CycleAdditionalCreditsState() {}
		
		public override void DoBeforeEntering(CyclePlayer t)
		{
			t.rcFSM.HideLines();
			t.rcFSM.lineBetText.text = "\nBonus pays "+t.additionalCreditsWon+" credits";
			
			// Rounds the hold up to a whole number of animation loops lasting more than two
			// seconds. A 0.8 s animation gives Floor(2/0.8)=2, plus one is 3 loops, so 2.4 s.
			t.sleepWait = (Mathf.Floor(2f/t.rcFSM.symbolAnimation.length)+1) * t.rcFSM.symbolAnimation.length;
		}
		
		public override void DoBeforeLeaving(CyclePlayer t)
		{
			// With line groups still to show, cycled stays false, so the timer predicates wait for
			// a full pass over them.
			if(t.linePayGroup.Count>0)
			{
				t.cycled = false;
			}
			else
			{
				t.cycled = true;
			}
			
			t.rcFSM.lineBetText.text = "\nBonus pays done";
			
		}
	}
	
	
	private class CycleScatterCreditsState : FSMState<CyclePlayer>
	{
		public CycleScatterCreditsState() {}
		
		public override void DoBeforeEntering(CyclePlayer t)
		{
			
			t.rcFSM.HideLines();
			int creditsWon = t.scatterPayWon;
			t.rcFSM.lineBetText.text = "\nScatter pays ";
			
			// Without scatter credits the state holds for about a millisecond, so the next timer
			// transition fires almost at once.
			float sleepWait = 0.001f;
			
			if(creditsWon>0)
			{
				t.rcFSM.lineBetText.text = "\nScatter pays "+creditsWon+" credits";
				
				sleepWait = (Mathf.Floor(2f/t.rcFSM.symbolAnimation.length)+1) * t.rcFSM.symbolAnimation.length;
			}
			t.sleepWait = sleepWait;
		}
		
		public override void DoBeforeLeaving(CyclePlayer t)
		{
			// Cycled stays false while line groups or bonus credits remain, which keeps the
			// pass-gated transitions from jumping ahead of them.
			if(t.linePayGroup.Count>0 ||  t.additionalCreditsWon > 0)
			{
				t.cycled = false;
			}
			else
			{
				t.cycled = true;
			}
		}
	}
	
	private class CycleLineState : FSMState<CyclePlayer>
	{
		public CycleLineState() { }
		
		public override void DoBeforeEntering(CyclePlayer t)
		{
			t.rcFSM.HideLines();
			
			float animLen = t.rcFSM.ShowGroupedPay( t.linePayGroup[t.linePayIndex]);
			animLen = t.rcFSM.symbolAnimation.length;
			// The first win in the group stands for all its lines: its pay times its line bet
			// gives lineCredits. Pay 10 at bet 2 is 20. With multiplier 3 and two lines, the text
			// shows 20 and 6.
			int credits = t.linePayGroup[t.linePayIndex].LinePayWinList[0].Pay.Pay * t.linePayGroup[t.linePayIndex].LinePayWinList[0].LineBet;
			int lineCredits = credits;
			int multiplier = 1;
			multiplier = t.linePayGroup[t.linePayIndex].Multiplier;
			credits *= multiplier;
			int numLinesSimul = t.linePayGroup[t.linePayIndex].LinePayWinList.Count;
			
			int totalCredits = credits * numLinesSimul;
			
			t.rcFSM.lineBetText.text = t.rcFSM.FormatLinePayText(
				t.linePayGroup[t.linePayIndex].LinePayWinList[0].Pay.Match[0],
				t.linePayGroup[t.linePayIndex].LinePayWinList[0].Pay.Match.Length,
				lineCredits, numLinesSimul*multiplier);
			
			t.sleepWait = (Mathf.Floor(2f/animLen)+1) * animLen;
	    }
		
		public override void DoBeforeLeaving(CyclePlayer t)
		{
			t.rcFSM.lineBetText.text = string.Empty;
			
			t.rcFSM.HideGroupedPay(t.linePayGroup[t.linePayIndex]);
			
			// Advances to the next group and wraps to zero. With three groups the index runs 0, 1,
			// 2, 0, and the wrap marks a full pass by raising cycled.
			t.linePayIndex = (t.linePayIndex+1)%t.linePayGroup.Count;
			if( ! t.cycled && t.linePayIndex == 0)
			{
				t.cycled = true;
			}
		}
	}

	
	
	private FSMSystem<CyclePlayer> fsm;
	
	/// <summary>
	/// Seconds left in the current display state. It is set on entry to each display state and
	/// reduced every Update, so it goes negative once expired.
	/// </summary>
	private float sleepWait;
	
	private ReelControlFSM rcFSM;
	
	private LinePayWin[] linePayWins;
	private ScatterPayWin[] scatterPayWins;
	/// <summary>
	/// Win groups shown one at a time by the line state. linePayIndex selects the current one.
	/// </summary>
	private List<GroupPayWin> linePayGroup;
	private int linePayIndex;
	
	private bool startMachine;
	private bool stopMachine;
	private bool cycled;
	
	
	#region StateTransitionFunctions
	/// <summary>
	/// True once the timer expires with bonus credits pending, provided the line groups have
	/// finished a pass or there are no line wins.
	/// </summary>
	private bool TimerEndWithAdditionalCreditsTransition()
	{
		if(TimerEndTransition() && this.additionalCreditsWon>0)
		{
		 	if(this.cycled || linePayWins.Length==0)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only the timer decides: it fires once sleepWait is below zero.
	/// </summary>
	private bool TimerEndTransition()
	{
		if(sleepWait < 0 && linePayIndex == linePayWins.Length-1)
		{
		}
		return sleepWait<0;
	}
	
	private bool TimerEndTransitionAndLinesToPay()
	{
		// Tests the line-win array rather than linePayGroup for something to show.
		if(TimerEndTransition() && linePayWins!= null && linePayWins.Length>0)
		{
			return true;
		}
		return false;
	}
	
	
	private bool TimerEndTransitionAndScatterToPay()
	{
		if(TimerEndTransition() && this.ScatterCreditsValid())
		{
		 	if(this.cycled || linePayWins.Length==0)
			{
				return true;
			}
		}
		return false;
	}
	
	private bool AdditionalCreditsTransition()
	{
		return StartTransition() && this.additionalCreditsWon > 0;
	}
	
	private bool ScatterCreditsValid()
	{
		bool scatterValid = false;
		// Scatter pays count only when the first scatter win matched exactly its minimum match
		// length. A null or empty array gives false.
		if(null != this.scatterPayWins && this.scatterPayWins.Length > 0 && this.scatterPayWins[0].NumSymbolsMatched == this.scatterPayWins[0].ScatterPay.MinMatchLen)
		{
			scatterValid = true;
		}
		return scatterValid;
	}
	
	private bool ScatterCreditsTransition()
	{
		return StartTransition() && this.ScatterCreditsValid();
	}
	
	private bool StartTransition()
	{
		return startMachine;
	}
	
	private bool StopCycleTransition()
	{
		return stopMachine;
	}
	#endregion
	
	
	public CyclePlayer()
	{   
		scatterPayWins = null;
		
		CycleLineState cycleLineState = new CycleLineState();
		CycleAdditionalCreditsState cycleAdditionalCreditsState = new CycleAdditionalCreditsState();
		CycleScatterCreditsState cycleScatterCreditsState = new CycleScatterCreditsState();
		WaitState waitState = new WaitState();
		
		fsm = new FSMSystem<CyclePlayer>();
		fsm.AddState(waitState);
		fsm.AddState(cycleAdditionalCreditsState);
		fsm.AddState(cycleLineState);
		fsm.AddState(cycleScatterCreditsState);
		
		// From waiting, the scatter, bonus-credit and line transitions are registered in that
		// order, and all of them need startMachine.
		waitState.AddTransition(ScatterCreditsTransition, cycleScatterCreditsState);
		waitState.AddTransition(AdditionalCreditsTransition, cycleAdditionalCreditsState);
		waitState.AddTransition(StartTransition, cycleLineState);
		
		cycleAdditionalCreditsState.AddTransition(TimerEndTransitionAndScatterToPay, cycleScatterCreditsState);
		cycleAdditionalCreditsState.AddTransition(TimerEndTransitionAndLinesToPay, cycleLineState);
		cycleAdditionalCreditsState.AddTransition(TimerEndWithAdditionalCreditsTransition, cycleAdditionalCreditsState);
		// Every display state can return to waiting through stopMachine.
		cycleAdditionalCreditsState.AddTransition(StopCycleTransition, waitState);

		cycleScatterCreditsState.AddTransition(TimerEndTransitionAndLinesToPay, cycleLineState);
		cycleScatterCreditsState.AddTransition(TimerEndWithAdditionalCreditsTransition, cycleAdditionalCreditsState);
		// A display state can re-enter itself when its timer expires. This reruns DoBeforeLeaving
		// and DoBeforeEntering, which for the line state shows the next group.
		cycleScatterCreditsState.AddTransition(TimerEndTransition, cycleScatterCreditsState);
		cycleScatterCreditsState.AddTransition(StopCycleTransition, waitState);
		
		cycleLineState.AddTransition(TimerEndWithAdditionalCreditsTransition, cycleAdditionalCreditsState);
		cycleLineState.AddTransition(TimerEndTransitionAndScatterToPay, cycleScatterCreditsState);
		cycleLineState.AddTransition(TimerEndTransition, cycleLineState);
		cycleLineState.AddTransition(StopCycleTransition, waitState);
		
		this.additionalCreditsWon = 0;
	}
	
	public void Update()
	{
		fsm.Update(this);
		// The timer is reduced after the transitions are checked, so a wait set during this update
		// already loses this frame's time.
		sleepWait -= Time.deltaTime;
	}
	
	
	private int scatterPayWon;
	private int additionalCreditsWon;
	/// <summary>
	/// Must precede any display state, since those states use rcFSM and the win data stored here.
	/// Clearing cycled restarts the pass count for this run.
	/// </summary>
	public void StartMachine(ReelControlFSM reelControl, LinePayWin[] lines, List<GroupPayWin> payGroup,  ScatterPayWin[] scatterPayWins,int scatterWon, int bonusCreditsWon)
	{
		this.rcFSM = reelControl;
		this.linePayWins = lines;
		this.scatterPayWins = scatterPayWins;
		this.linePayGroup = payGroup;
		this.startMachine = true;
		this.cycled = false;
		this.scatterPayWon = scatterWon;
		this.additionalCreditsWon = bonusCreditsWon;
	}
	
	public void StopMachine()
	{
		// Only raises the flag; the state change happens on the next Update.
		this.stopMachine = true;
	}
	
	/// <summary>
	/// True once every line group has been shown at least once in the current run.
	/// </summary>
	public bool Cycled
	{
		get{ return cycled;}
	}
}
