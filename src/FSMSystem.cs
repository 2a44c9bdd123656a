using UnityEngine;
using System.Collections.Generic;

//A generic FSM system that allows for transitions between states
//and the updating of states

public class FSMSystem<T>
{
	private List<FSMState<T>> states;
	// The only way one can change the state of the FSM is by adding or deleting a transition
	// The only way an FSM can reach a state is by starting on that state or following a transition that goes to that state
	// The only way the FSM can follow a transition is if the current state has that transition and it happens to be true at the time
	
	private FSMState<T> currentState;

	bool initalized;
	
	public FSMState<T> CurrentState
	{
		get
		{
			return currentState;
		}
	}
	
	//Init
	public FSMSystem()
	{
		states = new List<FSMState<T>>();
	}
	
	//Adds State to the FSM if the state doesnt exist already
	//if no state exist yet, it will set this as the current state
	public void AddState(FSMState<T> s)
	{
		if(s == null)
		{
			Debug.LogError("FSM ERROR: Null reference is not allowed");
			return;
		}

		// First State inserted is also the Initial state,
		//   the state the machine is in when the simulation begins
		if(states.Count == 0)
		{
			states.Add(s);
			currentState = s;
			return;
		}
		
		// Add the state to the List if it's not inside it
		foreach(FSMState<T> state in states)
		{
			if(state == s)
			{
				return;
			}
		}
		
		states.Add(s);
	}
	
	//Destroy the state if it exists
	public void DeleteState(FSMState<T> s)
	{
		if(s == null)
		{
			Debug.LogError("FSM ERROR: NullState is not allowed for a real state");
			return;
		}
		
		// Search the List and delete the state if it's inside it
		foreach(FSMState<T> state in states)
		{
			if(state == s)
			{
				states.Remove(state);
				return;
			}
		}
		
		Debug.LogError("FSM ERROR: Impossible to delete state "+s.ToString()+". It was not on the list of states");
	}
	
	//If there is a transation function, and there exists an ouput state for that transition, set the current state to the state
	public void PerformTransition(FSMState<T>.TranstionDelegate td, T t)
	{
		// Check for NullTransition before changing the current state
		if(td == null)
		{
			Debug.LogError("FSM ERROR: NullTransition is not allowed for a real transition");
			return;
		}
		
		// Check if the currentState has the transition passed as argument
		FSMState<T> state = currentState.GetOutputState(td);
		if(state == null)
		{
			Debug.LogError("FSM ERROR: State " + currentState.ToString() + " does not have a target state " 
			          + " for transition " + td.ToString());
			return;
		}
		
		// Update the currentState and do operations
		foreach(FSMState<T> fsmstate in states)
		{
			if(fsmstate == state)
			{
				currentState.DoBeforeLeaving(t);
				currentState = fsmstate;
				currentState.DoBeforeEntering(t);
				break;
			}
		}
	}

	public void SetCurrentState(FSMState<T> state)
	{
		currentState = state;
		initalized = false;
	}

	public void Update(T t)
	{
		if(!initalized)
		{
			initalized = true;

			currentState.DoBeforeEntering(t);
		}

		currentState.Update(t);

		FSMState<T>.TranstionDelegate transition;

		if(currentState.Transition(t, out transition))
		{
			PerformTransition(transition, t);
		}
	}
}
