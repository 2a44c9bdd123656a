/*
 * Pools the RetriggerSpins displays. Awake queues each configured display, ShowRetrigger takes the
 * next free one and starts it, and Update returns each display to the back of the queue once its
 * playing flag drops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RetriggerController : MonoBehaviour {

	public RetriggerSpins[] retriggerObjects;
	private Queue<RetriggerSpins> obQ;
	private List<RetriggerSpins> activeObList;

	// Use this for initialization
	void Awake () {
		obQ = new Queue<RetriggerSpins>();
		activeObList = new List<RetriggerSpins>();
		foreach(RetriggerSpins ob in retriggerObjects)
		{
			obQ.Enqueue(ob);
		}
	}
	
	void Start () {
	}

	public void ShowRetrigger(int numSpins)
	{
		// When all displays are busy, the request is dropped.
		if(obQ.Count > 0)
		{
			RetriggerSpins ob = obQ.Dequeue();
			ob.ShowRetrigger(numSpins);
			activeObList.Add(ob);		
		}
	}

	// Update is called once per frame
	void Update () {
		if(activeObList.Count > 0)
		{
			// Finished items are collected first, because removing from activeObList inside its
			// own foreach would throw.
			List<RetriggerSpins>delList = new List<RetriggerSpins>();
			foreach(RetriggerSpins ob in activeObList)
			{
				if(ob.playing == false)
				{
					delList.Add(ob);
				}
			}

			if(delList.Count > 0)
			{
				foreach(RetriggerSpins ob in delList)
				{
					activeObList.Remove(ob);
					obQ.Enqueue(ob);
				}
			}
		}
	}
}
