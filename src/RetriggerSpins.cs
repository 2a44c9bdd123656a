/*
 * Shows a free-spins retrigger banner. ShowRetrigger makes visible the child whose name matches
 * the spin count and arms a delayed start. Update then plays the sound and the object's animation.
 * Once the animation has stopped and at least 3.25 seconds have passed, it hides the children and
 * clears playing.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]

public class RetriggerSpins : MonoBehaviour {

	public bool playing;
	private List<GameObject> obList;
	private float showTime;
	private float delayTime;
	private bool delayedFire;
	private bool bigWin;
	private AudioSource audioS;
	public AudioClip soundEffect;

	// Use this for initialization
	void Awake () {
		audioS = gameObject.GetComponent<AudioSource>();
		audioS.clip = soundEffect;

		playing = false;
		obList = new List<GameObject>();
		// Every direct child is a candidate banner, chosen by name in ShowRetrigger.
		for(int x = 0; x < gameObject.transform.GetChildCount(); x++)
		{		
			obList.Add(gameObject.transform.GetChild(x).gameObject);
		}
		delayTime = 0.0f;
		delayedFire = false;
		bigWin = false;
	}

	void Hide()
	{
		foreach(GameObject ob in obList)
		{
			ob.GetComponent<Renderer>().enabled = false;
		}
	
	}

	void Start () {
	}

	public void ShowRetrigger(int numSpins)
	{
		bigWin = false;
		delayTime = 0.0f;
		delayedFire = true;
		// Minimum display time in seconds, counted down in Update after the start fires.
		showTime = 3.25f;
		
		string animName = string.Empty;
		
		// Only 5, 8, 15 and 20 have banner names here.
		switch(numSpins)
		{
		case 5:
			animName = "05_MFSA";
			break;
		case 8:
			animName = "08_MFSA";
			break;
		case 15:
			animName = "15_MFSA";
			break;
		case 20:
			animName = "20_MFSA";
			break;
		}		
		
		foreach(GameObject ob in obList)
		{
			if(ob.name == animName)
			{
				ob.GetComponent<Renderer>().enabled = true;
				break;
			}
		}
		playing = true;		
		
	}
	
	private void Go()
	{
		audioS.Play();
		gameObject.GetComponent<Animation>().Play();
	}

	// Update is called once per frame
	void Update () {
		if(delayedFire)
		{
			// delayTime is reset to 0, so the start fires on the first Update after ShowRetrigger.
			if(delayTime <= 0.0f)
			{
				Go();
				delayedFire = false;
			}
			delayTime -= Time.deltaTime;
		}
		// Wait until animations are Done
		else if (playing || showTime > 0.0f)
		{
			if(!gameObject.GetComponent<Animation>().isPlaying && showTime <= 0.0f)
			{
				playing = false;
				Hide();
			}

			showTime -= Time.deltaTime;
		}
	}
}
