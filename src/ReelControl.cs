/*
 * Runs a slot game whose spin code drives five reels. It finds the reels, starts spins from a
 * button, evaluates the stopped symbols against a fixed pay table, and plays ambient, spin, win
 * and bonus audio. Update drives a small state machine: a spin moves READY to SPINNING, and
 * finished reels lead to EVAL. Evaluate then picks CYCLING for a paying line, BONUS_INIT for the
 * bonus line, or READY otherwise. The cycling and bonus phases count stateWait down before
 * returning to READY. The bonus path detaches symbols into ownedSymbolList and restores them
 * afterwards, and Update also computes the FPS text that OnGUI draws.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReelControl : MonoBehaviour 
{
	//////////////////////////////////////////////////////////////////////////////
	////
	////	internal classes.
	////
	//////////////////////////////////////////////////////////////////////////////
	
	
	private class Pays
	{
		private int pay;
		private bool bonus;
		private int[] match;
		
		public Pays( int amt, bool bonus, int[] vals)
		{
			pay = amt;
			this.bonus = bonus;
			match = vals;
		}
		
		public int Pay{
			get{return pay;}
		}
		
		public bool Bonus{
			get{return bonus;}
		}
		
		public int[] Match{
			get{return match;}
		}
	}
	
	private enum EGameState{
		EGS_READY = 0,
		EGS_SPINNING = 1,
		EGS_EVAL = 2,
		EGS_CYCLING = 3,
		EGS_CYCLING_END = 4,
		EGS_BONUS_INIT = 5,
		EGS_BONUS = 6,
		EGS_BONUS_CLEANUP = 7,
		
	};
 
	/// <summary>
	/// Current phase of Update's state machine. stateWait is the countdown shared by the CYCLING
	/// and BONUS_INIT phases.
	/// </summary>
	private ReelControl.EGameState state;
	private float stateWait;
	
	
	private List<ReelGameObject> rgoList;
	
	//////////////////////////////////////////////////////////////////////////////
	////
	////	data
	////
	//////////////////////////////////////////////////////////////////////////////
	
	#region Private
		
	private ReelControl.Pays[] pays;
	private int frameCount;
	private float updateTimeInterval;
	private float curTime;
	private float fps;
	private string fpsString;
	private Rect labelRect;
	private Rect butRect;
	/// <summary>
	/// Rows of stop indices, one per reel, that Spin may use in place of random stops.
	/// </summary>
	private int[,] combos;
    /// <summary>
    /// Raised by any spin press. While CYCLING, it ends the win display early.
    /// </summary>
    private bool buttonOut = true;
	private GameObject bonusGO;
	private Camera baseCam;
	
	/// <summary>
	/// Symbols lifted off their reels for the bonus, each paired with the object it came from so
	/// RestoreSymbols can put it back.
	/// </summary>
	private List<KeyValuePair<SpriteGameObject,GameObject>> ownedSymbolList;
	#endregion
	
	
	public ButtonScript spinButton;
	
	public GameObject detonatorPrefab;
	public Transform explosionTn;
	public AudioSource ambientSource;
	public AudioClip ambientSound;
	public AudioSource winSource;
	public AudioClip winSound;
	public AudioSource spinSource;
	public AudioClip[] spinSounds;
	public AudioSource bonusSource;
	public AudioClip bonusSound;
	public AudioSource bonusTrackSource;
	public AudioClip bonusTrackSound;

	void Start () {
		
		this.ownedSymbolList = new List<KeyValuePair<SpriteGameObject, GameObject>>();
		
		
		/// object init.
		this.state = EGameState.EGS_READY;
		
		
		this.rgoList = new List<ReelGameObject>();
		
		// Collects reels from sibling objects named Reel0, Reel1 and so on, stopping at the first
		// missing name. A named object without a ReelGameObject is skipped, but the search
		// continues.
		int reelIndex = 0;
		while(true)
		{
			string searchName = "Reel"+reelIndex;
			Debug.Log("Searching <"+searchName+">");
			GameObject reelGO = null;
			
			Transform parent = this.transform.parent;
			for(int childIndex = 0; childIndex<parent.GetChildCount(); ++childIndex)
			{
				if(parent.GetChild(childIndex).name == searchName)
				{
					reelGO = parent.GetChild(childIndex).gameObject;
					break;
				}
			}
			if(null == reelGO)
			{
				Debug.Log("Done Searching <"+searchName+">");
				break;
			}
			
			ReelGameObject rgo = reelGO.GetComponentInChildren<ReelGameObject>();
			if(null != rgo)
			{
				this.rgoList.Add(rgo);
			}
			reelIndex++;
		}
		
		
		Application.targetFrameRate = 500;
		this.updateTimeInterval = 1.0f;
		this.curTime = 0;
		this.fps = 0;
		this.fpsString = "fps:";
		this.labelRect = new Rect(10,10,100,20);
		this.butRect = new Rect(600,550,100,75);
		
		this.combos = new int[,]{
			{2,2,2,2,2},
			{2,2,2,2,2}
		};
			
		
		// Eval tries entries in order and the first match wins. Stops 6,6,6,x,y hit entry 0 for 10
		// credits. Entry 7 is the bonus line and needs symbol 10 on reels 0, 2 and 4.
		this.pays = new Pays[10];
		this.pays[0] = new Pays(10,false,new int[]{6,6,6,-1,-1});
		this.pays[1] = new Pays(10,false,new int[]{7,7,7,-1,-1});
		this.pays[2] = new Pays(10,false,new int[]{8,8,8,-1,-1});
		this.pays[3] = new Pays(10,false,new int[]{9,9,9,-1,-1});
		this.pays[4] = new Pays(10,false,new int[]{5,5,5,-1,-1});
		this.pays[5] = new Pays(10,false,new int[]{6,6,6,-1,-1});
		this.pays[6] = new Pays(10,false,new int[]{7,7,7,-1,-1});
		this.pays[7] = new Pays(1000,true, new int[]{10,-1,10,-1,10});
		this.pays[8] = new Pays(10,false,new int[]{8,8,8,-1,-1});
		this.pays[9] = new Pays(10,false,new int[]{9,9,9,-1,-1});
		
		
		this.baseCam = null;
		// The camera is looked for under the grandparent object. A missing or disabled camera is
		// only logged.
		if(this.gameObject.transform.parent != null && this.gameObject.transform.parent.gameObject.transform.parent != null)
		{
			this.baseCam = this.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponentInChildren<Camera>();
		}
		
		if(this.baseCam == null)
		{
			Debug.LogError("Hey can't find camera.");
		}
		else if( ! this.baseCam.enabled)
		{
			Debug.LogError("Camera not active.");
		}
		
		///Ambient audio source
		AudioSource[] audioSources = this.gameObject.GetComponents<AudioSource>();
		
		// Audio is set up only when at least five AudioSource components exist, assigned by
		// position: ambient, spin, win, bonus, then bonus track.
		if(null != audioSources && audioSources.Length > 4)
		{
			this.ambientSource = audioSources[0];
			this.ambientSource.loop = true;
			this.ambientSource.volume = 0.1f;
			this.ambientSource.playOnAwake = false;
			this.ambientSource.clip = this.ambientSound;
			this.ambientSource.Play();

			this.spinSource = audioSources[1];
			this.spinSource.playOnAwake = false;
			this.spinSource.volume = 0.24f;
			
			this.winSource = audioSources[2];
			this.winSource.playOnAwake = false;
			this.winSource.volume = 0.45f;
			
			this.bonusSource = audioSources[3];
			this.bonusSource.playOnAwake = false;
			this.bonusSource.volume = 1f;
			this.bonusSource.clip = this.bonusSound;
			
			this.bonusTrackSource = audioSources[4];
			this.bonusTrackSource.playOnAwake = false;
			this.bonusTrackSource.volume = 0.7f;
			this.bonusTrackSource.clip = this.bonusTrackSound;
		}
		
		if(null != this.spinButton)
		{
			Debug.LogWarning("Add listener called");
			this.spinButton.AddListener(this.gameObject);
		}
		
	}
	
	void ButtonPressed()
	{
		Debug.Log("button pressed recvd!");
		// Any press ends a running win display, but it spins or skill-stops only in READY or
		// SPINNING.
		this.buttonOut = true;
		
		if( EGameState.EGS_READY == this.state || EGameState.EGS_SPINNING == this.state)
		{
			this.Spin();
		}
	}
	
	void PlayRandomSpinSound()
	{
		if(null != this.spinSounds && this.spinSounds.Length > 0)
		{
			this.spinSource.clip = this.spinSounds[Random.Range(0,this.spinSounds.Length)];
			this.spinSource.Play();
		}
	}
	
	/// <summary>
	/// Compares each reel's stop symbol at index 0 with the entry, treating -1 as a wildcard. A
	/// reel beyond the entry's length fails it. Returns the first matching entry's pay, with
	/// payline set to its index and matchLen fixed at 3. Otherwise it returns 0 and leaves both at
	/// -1.
	/// </summary>
	int Eval(ref int payline, ref int matchLen)
	{
		payline = -1;
		matchLen = -1;
		bool found = true;
		for(int payIndex=0; payIndex<this.pays.Length; payIndex++)
		{
			found = true;
			int matchArrayIndex = 0;
			foreach(ReelGameObject rgo in this.rgoList)
			{
				if(matchArrayIndex < this.pays[payIndex].Match.Length)
				{
					if(rgo.GetStopAtIndex(0) != this.pays[payIndex].Match[matchArrayIndex] && this.pays[payIndex].Match[matchArrayIndex] != -1)
					{
						found = false;
					}
				}
				else
				{
					found = false;
				}
				
				if( ! found)
				{
					break;
				}
				matchArrayIndex++;
			}
			
			if(found)
			{
				Debug.LogError("Found a match");
				matchLen = 3;
				payline = payIndex;
				return this.pays[payIndex].Pay;
			}
		}
		return 0;
	}
	
	ReelControl.EGameState Evaluate()
	{
		ReelControl.EGameState eval = ReelControl.EGameState.EGS_READY;
		int payline = 0;
		int matchLen = 0;
		int credits = Eval(ref payline,ref matchLen);
		
		Debug.LogError("credits/payline/matchlen = "+credits+","+payline+","+matchLen);
		if(payline!=-1)
		{
			if(this.pays[payline].Bonus)
			{
				Debug.Log("BONUS!");
				int symbolListIndex = 0;
				foreach(ReelGameObject rgo in this.rgoList)
				{
					int spriteArrayIndex = -1;
					// Three symbols per reel, at indices -1, 0 and 1, are detached. Each moves to
					// its owner's world position, gets a gravity-free Rigidbody and a BoxCollider,
					// and gains a large centred copy, turned 180 degrees about Y, as its child.
					for(; spriteArrayIndex<2; ++spriteArrayIndex)
					{
						SpriteGameObject sgo = rgo.GetGameObjectAtIndex(spriteArrayIndex, string.Empty);
						
						Debug.LogWarning("sgo index = "+(symbolListIndex++));
						GameObject ownerGo = sgo.gameObject.transform.parent.gameObject;
						
						sgo.gameObject.transform.parent = null;
						sgo.gameObject.transform.position = Vector3.zero;
						sgo.gameObject.transform.localPosition = Vector3.zero;
						sgo.gameObject.transform.position = ownerGo.transform.position;
						
						Rigidbody rd = sgo.gameObject.AddComponent<Rigidbody>();
						rd.useGravity = false;

						
						BoxCollider bc = sgo.gameObject.AddComponent<BoxCollider>();
						bc.center = Vector3.zero;
						bc.size = new Vector3(104*2,90*2,40);

						
						SpriteGameObject bigSymbol = SpriteGameObject.CreateSpriteGameObject(sgo.name, Vector3.zero,false);
						bigSymbol.Flags = SpriteGameObject.ESpriteImageOriginFlags.ESIOF_Center;
						bigSymbol.gameObject.transform.parent = sgo.gameObject.transform;
						bigSymbol.gameObject.transform.localPosition = Vector3.zero;
						bigSymbol.gameObject.transform.localRotation = Quaternion.Euler(0,180,0);
						
						// Records the pair so RestoreSymbols can reparent the symbol and remove
						// what was added here.
						this.ownedSymbolList.Add(new KeyValuePair<SpriteGameObject, GameObject>(sgo,ownerGo));
					}
				}
				
				this.bonusSource.Play();
				// BONUS_INIT counts these three seconds down before cleanup.
				this.stateWait = 3.0f;
				eval = ReelControl.EGameState.EGS_BONUS_INIT;
			}
			else if(credits > 0)
			{
				// Animates the first matchLen reels. With matchLen 3, the loop breaks after reels
				// 0, 1 and 2.
				int count = 0;
				foreach(ReelGameObject rgo in this.rgoList)
				{
					rgo.PlaySymbolAnimation(0, string.Empty);
					
					count++;
					
					if(count > matchLen-1)
					{
						break;
					}
				}
				Debug.Log("CYCLING!");
				this.stateWait = 5;
				eval = ReelControl.EGameState.EGS_CYCLING;
                // Cleared so the cycling phase lasts its five seconds unless another press
                // arrives.
                this.buttonOut = false;
            }
		}
		return eval;
		
	}
	
	private void ResetSymbolAnimations()
	{
		foreach(ReelGameObject rgo in this.rgoList)
		{
			rgo.ResetSymbolAnimation(0,true,false);
		}
	}
	
	void Update () 
	{
		switch(this.state)
		{
			case EGameState.EGS_READY:
			break;
			
			case EGameState.EGS_SPINNING:
				// Evaluation waits until every reel reports it can spin again, which means all
				// have stopped.
				if(this.ReadyToSpin())
				{
					this.state = ReelControl.EGameState.EGS_EVAL;
					this.stateWait = 1f;
				}
			break;
			
			case EGameState.EGS_CYCLING:
			
				this.stateWait -= Time.deltaTime;
				// Either the five seconds run out or a new press cuts the display short; the next
				// frame resets the animations.
				if(this.stateWait<0f || this.buttonOut)
				{
					this.state = ReelControl.EGameState.EGS_CYCLING_END;
				}
			break;
			
			case EGameState.EGS_CYCLING_END:
				this.ResetSymbolAnimations();
				this.state = ReelControl.EGameState.EGS_READY;
			break;
			
			case EGameState.EGS_EVAL:
				Debug.LogWarning("In EGameState.EGS_EVAL");
				this.state = this.Evaluate();
			break;
			
			case EGameState.EGS_BONUS_INIT:
				// Ambient audio is kept stopped through the bonus intro and resumes in cleanup.
				this.ambientSource.Stop();
				this.stateWait -= Time.deltaTime;
				if(this.stateWait < 0 )
				{
					this.state = EGameState.EGS_BONUS_CLEANUP;
				}
					
			break;
			
			case EGameState.EGS_BONUS:
				// Goes straight to cleanup without any countdown.
				this.state = EGameState.EGS_BONUS_CLEANUP;
			break;

			
			case EGameState.EGS_BONUS_CLEANUP:
				// Restoring symbols before returning to READY puts the reels back in place before
				// the next spin.
				this.RestoreSymbols();
			
				this.state = EGameState.EGS_READY;
				
				this.bonusTrackSource.Stop();
				this.ambientSource.Play();
			break;
		}
		
		
		this.frameCount++;
		this.curTime += Time.deltaTime;
		if(this.curTime > this.updateTimeInterval)
		{
			// Averages over just over a second: for example, 90 frames in 1.02 s gives about 88.2
			// fps. Both counters then restart.
			this.fps = this.frameCount/this.curTime;
			this.fpsString = "fps:"+this.fps;
			this.frameCount = 0;
			this.curTime = 0;
		}
	}
	
	void RestoreSymbols()
	{
		foreach(KeyValuePair<SpriteGameObject, GameObject> kv in this.ownedSymbolList)
		{		
			// The first child is the enlarged copy added in Evaluate. It, the collider and the
			// rigidbody are destroyed immediately, then the symbol returns to its owner at zero
			// local position and identity rotation.
			GameObject child = kv.Key.transform.GetChild(0).gameObject;
			if(null != child)
			{
				child.transform.parent = null;
				DestroyImmediate(child);
			}
			
			
			Debug.Log("CLEANUP!"+kv.Key.name+","+kv.Value.name+" ownedSymbolList.Count="+this.ownedSymbolList.Count);
			BoxCollider collider = kv.Key.GetComponent<BoxCollider>();
			if(collider)
			{
				DestroyImmediate(collider);
			}
			
			Rigidbody body = kv.Key.GetComponent<Rigidbody>();
			if(body)
			{
				DestroyImmediate(body);
			}
			
			kv.Key.transform.parent = kv.Value.transform;
			kv.Key.transform.localPosition = Vector3.zero;
			kv.Key.transform.localRotation = Quaternion.identity;
		}
		// Emptied so a later bonus starts with no leftover pairs.
		this.ownedSymbolList.Clear();
	}
	
	bool ReadyToSpin()
	{
		bool ready = true;
		foreach(ReelGameObject rgo in this.rgoList)
		{
			// DonePresentingResults runs on every reel, but once one reel is not ready, && skips
			// ReadyToSpin on the rest.
			rgo.DonePresentingResults();
			ready = ready && rgo.ReadyToSpin();
		}
		return ready;
	}
	
	bool ReadyToSkillStop()
	{
		bool ready = true;
		foreach(ReelGameObject rgo in this.rgoList)
		{
			ready = ready && rgo.ReadyToSkillStop();
		}
		return ready;
	}
	
	void Spin()
	{
		if(this.ReadyToSpin())
		{
			Debug.LogError("OK");
			float spinStartTime = 0;
			
			float deltaTimeBetweenSpins = 0.15f;
			int[] specialCombosIndex = new int[5];

			// Picks a random stop for each of the first five reels, so at least five reels must
			// have been found.
			for(int i=0; i<5; i++)
			{
				specialCombosIndex[i] = Random.Range(0,rgoList[i].spriteArray.Length);
			}
			
			// Range(0,100) yields 0 to 99, so the values 51 to 99 give a 49 percent chance of
			// replacing the random stops with a combos row.
			if(Random.Range(0,100)>50)
			{
				int comboIndex = Random.Range(0,combos.GetLength(0));
				for(int i=0; i<5; i++)
				{
					specialCombosIndex[i] = this.combos[comboIndex,i];
				}
			}
			
			int reelIndex = 0;
			foreach(ReelGameObject rgo in this.rgoList)
			{
				Debug.LogError("OK.");
				int specialCombosToUse = specialCombosIndex[reelIndex++];
				rgo.Spin(specialCombosToUse,spinStartTime,1.2f,false);
				// Reels start 0.15 s apart: 0, 0.15, 0.3, 0.45 and 0.6 s for five reels.
				spinStartTime += deltaTimeBetweenSpins;
			}
			
			this.PlayRandomSpinSound();
			
			this.state = ReelControl.EGameState.EGS_SPINNING;
		}
		else if(this.ReadyToSkillStop())
		{
			foreach(ReelGameObject rgo in this.rgoList)
			{
				Debug.LogError("SS.");
				rgo.SkillStop();
			}
		}
	}
	
	void OnGUI ()
	{
		GUI.Label (labelRect, fpsString);
		
		// The on-screen button is drawn only when no spinButton is assigned, and it is hidden
		// during EGS_BONUS.
		if(this.spinButton == null)
		{
			GUI.Label (labelRect, fpsString);
			if(this.state != ReelControl.EGameState.EGS_BONUS)
			{
				if(GUI.Button(butRect,"Spin!") )
				{
			        this.buttonOut = true;

					if( EGameState.EGS_READY == this.state || EGameState.EGS_SPINNING == this.state)
					{
						this.Spin();
					}
				}
			}
		}
		
	}
}
