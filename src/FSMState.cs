/*
 * Base for generic states: each state maps parameterless bool predicates to target states, and the
 * hooks receive the owner of type T. Transition polls those predicates so a driver can ask
 * GetOutputState for the matching target and move there.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class FSMState<T>
{
	protected Dictionary<TranstionDelegate, FSMState<T>> map = new Dictionary<TranstionDelegate, FSMState<T>>();

	protected FSMState()
	{        
	}

	public void AddTransition(TranstionDelegate td, FSMState<T> id)
	{
		if(td == null)
		{
			Debug.LogError("FSMState ERROR: NullTransition is not allowed for a real transition");
			return;
		}
	
		// A predicate that is already mapped keeps its first target, so a repeated add is silently
		// ignored.
		if (map.ContainsKey(td))
		{
			return;
		}
	
		map.Add(td, id);
	}
	
	public void DeleteTransition(TranstionDelegate trans)
	{
		if(map.ContainsKey(trans))
		{
			map.Remove(trans);
			return;
		}
		
		Debug.LogError("FSMState ERROR: Transition " + trans + " passed to " + this.ToString()
		        + " was not on the state's transition list");
	}
	
	public FSMState<T> GetOutputState(TranstionDelegate trans)
	{
		if(map.ContainsKey(trans))
		{
			return map[trans];
		}
		
		return null;
	}
	
	public enum EState
	{
		NullState,
	}

	public delegate bool TranstionDelegate();
	public virtual void DoBeforeEntering(T t) 
	{
	}

	public virtual void DoBeforeLeaving(T t)
	{
	}

	public virtual void Update(T t)
	{
	}

	/// <summary>
	/// Reports the first predicate that returns true, in dictionary enumeration order; trans stays
	/// null when none does.
	/// </summary>
	public bool Transition(T t, out TranstionDelegate trans) 
	{
		trans = null;
		foreach(KeyValuePair<TranstionDelegate, FSMState<T>> entry in map)
		{
			if(entry.Key())
			{
				trans = entry.Key;
				return true;
			}
		}

		return false;
	}
}
