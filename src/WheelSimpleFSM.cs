/*
 * A bonus wheel runs on a small state machine. It waits for a start request, plays an intro, then
 * takes a button press, a key release or a rightward swipe and spins the wheel to the stop of a
 * chosen symbol, slowing through a tease before it halts. It then waits, plays an outro and
 * reports done. Update ticks the FSM each frame and counts down waitTime, which the award and done
 * transitions read. SimGame gives a credit result without animation and needs SetMath first, so
 * the value rows and weighted lists exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WheelSimpleFSM : MonoBehaviour, IWheel {
	
	/// <summary>
	/// Renderers shown while the wheel accepts a spin and hidden once it starts.
	/// </summary>
	public Renderer[] wheelSpinSigns;
	public Transform wheelAwardCenter;
	public Transform[] wheelAwardXfms;
	public GameObject wheelTopObject;
	public AnimationClip wheelIntroAnim;
	public AnimationClip wheelOutroAnim;
	public AnimationClip wheelStopAnim;
	
	public CustomFont awardFont;
	
	public ButtonScript startSpinButton;
	
	public AudioClip wheelLoopClip;
	public AudioClip wheelStopClip;
	public AudioClip musicClip;
	public AudioClip blingClip;
	//SLOTS RULE: Sounds initialized here must have their Load Behavior set to 'Play On Awake'!
	
	//NAMING RULE: The variable name MUST be 'soundMgr' and the type MUST be 'SoundMgr'
	public SoundMgr soundMgr;
	
	
	/// <summary>
	/// Read on key release, and only while allowSpin is set.
	/// </summary>
	const KeyCode spinKey = KeyCode.JoystickButton0;
	
	
	float[] awardAngles;
	int[] awardValues;
	public int[] optionalCreditValues;
	public ESymbols[] wheelSyms;
	int[][] wheelValues;
	
	RandomMgr.SWeightedList[] wheelValWList;
	
	/// <summary>
	/// Scales each per-line wheel value into a credit award.
	/// </summary>
	int betPerLine;
	int numScatters;
	
	/// <summary>
	/// Raised by SpinWheel(ESymbols) or StartBonus, read by StartTrans, and cleared when leaving
	/// DoneState.
	/// </summary>
	bool start = false;
	bool buttonPressed = false;
	
	int creditsWon = 0;
	int multiplierWon = 0;
	
	bool playing = false;
	
	bool wheelInMotion = false;
	
	bool allowSpin = false;
	/// <summary>
	/// Seconds left before the award and done states may move on; the transitions fire once it goes
	/// below zero.
	/// </summary>
	float waitTime = 0;
	
	ESymbols targetSymbol = ESymbols.eInvalid;
		
	/// <summary>
	/// Maps a credit amount to every stop index that pays it. SetAwardValues fills it and SimGame
	/// reads it.
	/// </summary>
	Dictionary<int, List<int>> valueToStopIndexDict = new Dictionary<int, List<int>>();
	
	//---------------------------------------------------
	//THESE ARE FOR DETECTING INPUT NUANCES FROM SWIPING
	InitState initState;
	RandomMgr rng;
	
	/// <summary>
	/// Wheel rotation at the last beep, used to space the beeps.
	/// </summary>
	float curWheelRot;
	bool swipeActive;
	Vector3 swipeStartPos;
	/// <summary>
	/// Sum of signed swipe angle since the timing window began. Rightward drags add negative
	/// degrees.
	/// </summary>
	float angleAcc;
	float swipeTimeStart;
	
	bool spinTriggered;
	float spinTriggeredVel;
	
	float fingerNoMoveCountUp;
	//---------------------------------------------------
	
	public float acc = 1;
	public float drag = -0.1f;
	public float maxVel = 20;
	public float teaseVel = 20;
	/// <summary>
	/// Extra full laps before stopping in a spin started by a button press.
	/// </summary>
	public int timesAround = 7;
	
	public float innerWheelStopAngleOffset = 15;
	
	/// <summary>
	/// Starts true, so BonusDone reports finished until a bonus is started.
	/// </summary>
	bool done = true;
	
    FSMSystem<WheelSimpleFSM> fsm = new FSMSystem<WheelSimpleFSM>();
	List<GameObject> fontStringDump = new List<GameObject>();

    private bool StartTrans() { return start; }
    private bool AlwaysTrans() { return true; }
	private bool TimerWaitTrans() { return waitTime < 0.0f; }
	
    private bool ButtonPressTransition() { return buttonPressed || spinTriggered; }
	
	private bool CameraDoneAnimating() { return true; }
	
	private bool SpinFinishedTrans() { return !wheelInMotion; }
	
	private void InitFSM() 
	{
		initState = new InitState();
        StartState startState = new StartState();
        SpinState spinState = new SpinState();
		StopState stopState = new StopState();
		AwardState awardState = new AwardState();
		DoneState doneState = new DoneState();
		
        fsm.AddState(initState);
        fsm.AddState(startState);
        fsm.AddState(spinState);
		fsm.AddState(stopState);
		fsm.AddState(awardState);
		fsm.AddState(doneState);
		
        // The chain runs init to start on the start flag, start to spin on a press or swipe, and
        // spin to award when the wheel halts. Award goes to done, and done back to init, each once
        // waitTime expires.
        initState.AddTransition(StartTrans, startState);
        startState.AddTransition(ButtonPressTransition, spinState);
		spinState.AddTransition(SpinFinishedTrans, awardState);
		awardState.AddTransition(TimerWaitTrans, doneState);
		doneState.AddTransition(TimerWaitTrans, initState);
	}
	
	void DisplaySigns(bool en) 
	{
		foreach(Renderer i in wheelSpinSigns) 
		{
			i.enabled = en;
		}
	}
	
    void ButtonPressed(ButtonScript bs) 
	{
        if (bs == startSpinButton) 
		{
            buttonPressed = true;
        }
    }
	
	void Awake() 
	{
		if(soundMgr == null) 
		{
			soundMgr = FindObjectOfType(typeof(SoundMgr)) as SoundMgr;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		rng = RandomMgr.FindMgr();
		InitFSM();
        InitWheelAngles();
        start = false;
		startSpinButton.AddListener(gameObject);
	}
	
	public float wheelAngleSound = 36;
	
	/// <summary>
	/// Adds to the current z Euler angle, so repeated calls turn the wheel step by step during a
	/// swipe.
	/// </summary>
	public void AddWheelRot(float zRotInc) 
	{
		float nrot = wheelAwardCenter.localEulerAngles.z + zRotInc;
		wheelAwardCenter.localRotation = Quaternion.Euler(0, 0, nrot);
	}
	
	void DeleteStringDump() 
	{
		foreach(GameObject i in fontStringDump) 
		{
			awardFont.DeleteNum(i);
		}
		fontStringDump.Clear();
	}

    /// <summary>
    /// Stop i sits at 360 - i*360/n degrees. With 8 symbols the stops are 360, 315, 270 and so on,
    /// down to 45.
    /// </summary>
    void InitWheelAngles() 
	{
        awardAngles = new float[wheelSyms.Length];
		float curRot = 0;
		
		for(int i = 0; i < wheelSyms.Length; ++i) 
		{
			awardAngles[i] = curRot + 360;
            curRot -= (360.0f / wheelSyms.Length);	
        }
	}
	
	void InitWheelSound(float f) 
	{
		curWheelRot = f;
	}
	
	/// <summary>
	/// Beeps each time the rotation has moved more than wheelAngleSound degrees since the last
	/// beep. The default of 36 gives a beep every 36 degrees.
	/// </summary>
	void DoWheelSound(float newWheelRot) 
	{
		float diff = Mathf.Abs(newWheelRot - curWheelRot);
		
		if(diff > wheelAngleSound) 
		{
			soundMgr.PlaySound("wheel_sfx_beep", false, 0.6f, 1.5f);
			curWheelRot = newWheelRot;
		}
	}
	
	//Stop == index from WheelSyms
	IEnumerator SpinWheel(Transform wheelXfm, Transform optionalWheelXfm, 
                          float startVel, float[] awardAngs, int stop, float wheelStopAngleOffset = 0) 
	{
		// rot holds the total degrees turned and keeps growing past 360. The transform gets its
		// negative.
		float t = 0;
		Vector3 pRot = wheelXfm.localEulerAngles;
		float rot = (pRot.z % 360);
		wheelInMotion = true;
		float vel = 0;
		float curTimesAround = timesAround;
		float curMaxVel = maxVel;
		
		InitWheelSound(rot);
		
		if(startVel == 0) 
		{
			// Press start: speed climbs from zero by acc per second until it reaches maxVel.
			while(vel < curMaxVel) 
			{
				rot += vel * Time.deltaTime;
				
				if(t > 0) 
				{
					t -= Time.deltaTime;
				} else 
				{
					vel += acc * Time.deltaTime;
				}
				
				wheelXfm.localRotation = Quaternion.Euler(0, 0, -rot);
				if(optionalWheelXfm != null) 
				{
					optionalWheelXfm.localRotation = Quaternion.Euler(0, 0, -rot);
				}
				DoWheelSound(rot);
				yield return true;
			}
			t = 0;
			while(t > 0)
			{
				t -= Time.deltaTime;
				rot += curMaxVel * Time.deltaTime;
				wheelXfm.localRotation = Quaternion.Euler(0, 0, -rot);
				if(optionalWheelXfm != null) 
				{
					optionalWheelXfm.localRotation = Quaternion.Euler(0, 0, -rot);
				}
				DoWheelSound(rot);
				yield return true;
			}
		} else 
		{
			// Swipe start: the wheel begins at swipe speed, and slower swipes get fewer laps.
			// Below 260 gives 2 laps, below 360 gives 4, and anything faster gives 5.
			vel = startVel;
			curMaxVel = startVel;
			
			if(vel < 260) 
			{
				curTimesAround = 2;
			} else if(vel < 360)
			{
				curTimesAround = 4;
			} else 
			{
				curTimesAround = 5;
			}
		}
		
		// For example, teaseVel 20 with 2 laps gives 10.
		float teaseVelNormalized = teaseVel * (curTimesAround / 4); //normalize the teaseVel so that we run the tease for a similar amount of time
		
        // The target stop angle, plus the laps already completed, plus curTimesAround more, plus
        // the offset. With rot 100, stop angle 315 and 7 laps: 315 + (0+7)*360 = 2835.
        float stopAngle = awardAngs[stop] + (Mathf.Floor(rot / 360) + curTimesAround) * 360 +
                          wheelStopAngleOffset;
		
        float angleBetweenNodes = 360.0f / awardAngs.Length;

		int teaseStops = UnityEngine.Random.Range(1, 4); //random int between 1 and 3 -> the tease ends 1 to 3 stops early
		
		float earlyStopAngle = stopAngle - (angleBetweenNodes * teaseStops);
		
		float distRem = earlyStopAngle - rot;
		// Uses constant deceleration from v0 to v1 over distance d, a = (v1²-v0²)/(2d). With speed
		// 300, tease 100 and 2000 degrees left: (10000-90000)/4000 = -20 deg/s².
		float desiredV = teaseVelNormalized*teaseVelNormalized - curMaxVel*curMaxVel;
		float dAcc = desiredV / (2.0f * distRem);
		
		int recalc = 60;
		
		// First phase: slow toward tease speed, ending when that speed is reached or the early
		// stop angle is passed.
		while(vel > teaseVelNormalized && rot < earlyStopAngle)
		{
			recalc--;
			vel += dAcc * Time.deltaTime;
			rot += vel * Time.deltaTime;

			wheelXfm.localRotation = Quaternion.Euler(0, 0, -rot);
			if(optionalWheelXfm != null) 
			{
				optionalWheelXfm.localRotation = Quaternion.Euler(0, 0, -rot);
			}
			DoWheelSound(rot);
			yield return true;
		}
		
		// Second phase: slow to zero over what remains to stopAngle. The rate is recomputed on
		// every 27th frame to correct frame-step drift.
		distRem = stopAngle - rot;
		desiredV = 0-(vel*vel);
		
		dAcc = desiredV / (2.0f * distRem);
		recalc = 25;
		
		// The wheel halts below 0.025 deg/s, so it rests close to stopAngle rather than exactly on
		// it.
		while(vel > 0.025f) 
		{
			if(recalc-- < 0)
			{
				distRem = stopAngle - rot;
				desiredV = 0-(vel*vel);
				dAcc = desiredV / (2.0f * distRem);
				
				recalc = 25;
			}
			vel += dAcc * Time.deltaTime;
			rot += vel * Time.deltaTime;
			
			wheelXfm.localRotation = Quaternion.Euler(0, 0, -rot);
			if(optionalWheelXfm != null) 
			{
				optionalWheelXfm.localRotation = Quaternion.Euler(0, 0, -rot);
			}
			DoWheelSound(rot);
			yield return true;
		}
		
		//STOP SOUND 
		soundMgr.PlaySound("KT_SFX_ONESHOT", false, 1, 0.75f);
		float distErr = rot - stopAngle;
		
		// Clearing this lets SpinFinishedTrans move the FSM to the award state.
		wheelInMotion = false;
	}

	/// <summary>
	/// Gives the mouse position relative to the bottom centre of the screen.
	/// </summary>
	Vector3 AdjustedMousePos() 
	{
		return Input.mousePosition - new Vector3(Screen.width*0.5f, 0, 0);
	}

    /// <summary>
    /// Returns the unsigned angle between the directions from that origin to the previous and
    /// current pointer positions.
    /// </summary>
    float AngChange(Vector3 newPos) 
	{
		Vector3 s = swipeStartPos; s.Normalize();
		Vector3 n = newPos; n.Normalize();
		
		return Vector3.Angle(s, n);
	}
	
    // Update is called once per frame
	void Update()  
	{
        fsm.Update(this);
		
        // Stops decrementing once negative, so the value stays just below zero until a state
        // resets it.
        if (waitTime >= 0) 
		{
            waitTime -= Time.deltaTime;
        }
		
		if(allowSpin) 
		{
			if(Input.GetKeyUp(spinKey)) 
			{
				buttonPressed = true;
			} 
            if (Input.GetMouseButtonDown(0)) 
			{
				swipeActive = true;
				swipeStartPos = AdjustedMousePos();
				angleAcc = 0;
				
				swipeTimeStart = Time.time;
				
				fingerNoMoveCountUp = 0;
			} else if(Input.GetMouseButtonUp(0)) 
			{
				if(swipeActive) 
				{
					//send message to swipe the wheel
					spinTriggeredVel = angleAcc / (Time.time - swipeTimeStart);
					// Average degrees per second over the window. For example, -150 over 0.5 s
					// gives -300, which triggers a spin starting at 300 deg/s with 4 laps.
					if(spinTriggeredVel < -200) 
					{
						spinTriggered = true;
					}
					
					Debug.LogWarning("VEL = " + (angleAcc / (Time.time - swipeTimeStart)));
					
					swipeActive = false;
				}
			} else if(swipeActive) 
			{
				Vector3 mp = AdjustedMousePos();
				float xdif = mp.x - swipeStartPos.x;
				float change = Mathf.Abs(AngChange(mp));
				
				// Rightward motion counts toward the swipe. Other motion still turns the wheel but
				// is not accumulated, and resting there over 0.3 s restarts the timing window.
				if(xdif > 0) 
				{
					change = -change;
					angleAcc += change;
					
					fingerNoMoveCountUp = 0;
				} else 
				{
					fingerNoMoveCountUp += Time.deltaTime;
					if(fingerNoMoveCountUp > 0.3f) 
					{
						swipeTimeStart = Time.time;
					}
				}
				AddWheelRot(change);
				
				swipeStartPos = mp;
			}
		}
	}
	
	void ResetWheels() 
	{
		wheelAwardCenter.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Records the target and raises start. StartState turns the target into a stop index when it
	/// leaves.
	/// </summary>
	public void SpinWheel(ESymbols targetSymbol) 
	{
		this.targetSymbol = targetSymbol;
		start = true;
		done = false;
	}
	
	#region IWheel
	void CamActive(bool show) 
	{
	}

	
	public Camera GetCamera() 
	{
		return null;
	}
	
	public void EnableCamera(bool enab) 
	{
		CamActive(enab);
	}
	
	public void StartMusic() 
	{
	}
	
	public void StartFade(float time) 
	{
	}
	
	public void InitBonus(int numLines, int betPerLine, int numScatters) 
	{
		// Shifted so that 3 scatters index wheelValWList at 0.
		this.numScatters = numScatters - 3;
		this.betPerLine = betPerLine;
		fsm.SetCurrentState(initState);
	}
	
	public void StartBonus(int startingCredits) 
	{
		start = true;
		done = false;
		
		playing = true;
		
		creditsWon = startingCredits;
		multiplierWon = 0;
	}
	
	public bool BonusDone() 
	{
		return done;
	}
	
	/// <summary>
	/// Draws a weighted credits-per-line value and multiplies it by the bet. It then picks a random
	/// stop paying that amount and adds that stop's award, which equals the drawn amount. The
	/// amount must appear in the first row of wheelValues times the bet, or the dictionary lookup
	/// throws.
	/// </summary>
	public int SimGame(int initialCredits, int numLines, int betPerLine, int numScatters) 
	{
		this.numScatters = numScatters - 3;
		int total = initialCredits;
		this.betPerLine = betPerLine;
		SetAwardValues();
		int creditsPerLine = rng.ValueFromWeighted(wheelValWList[this.numScatters]);
		int credits = creditsPerLine * betPerLine;
		
		List<int> indices = valueToStopIndexDict[credits];
		int randomStopIndex = indices[UnityEngine.Random.Range(0, indices.Count)];
		
		total += awardValues[randomStopIndex];
		
		return total;
	}
	
	public int GetCreditsWon() 
	{
		return creditsWon;
	}
	
	public int GetMultiplierWon() 
	{
		return multiplierWon;
	}
	#endregion

    public void SetMath() {}

    public void SetMath(int[][] wheelValues, RandomMgr.SWeightedList[] wheelValWList,
                        RandomMgr.SWeightedList[] wheelMultWList) 
	{
        // Stores the value rows and weighted lists that SimGame reads.
        this.wheelValues = wheelValues;
        this.wheelValWList = wheelValWList;
    }

    // the credit amounts stop by stop at the bet per line, and the stops of each amount
    void SetAwardValues()
    {
        // Only row 0 is used. Row {5,10,5} with bet 2 gives awards {10,20,10} and the dictionary
        // {10:[0,2], 20:[1]}.
        awardValues = new int[wheelValues[0].Length];
        valueToStopIndexDict.Clear();
        for (int i = 0; i < awardValues.Length; i++)
        {
            awardValues[i] = wheelValues[0][i] * betPerLine;
            if (!valueToStopIndexDict.ContainsKey(awardValues[i]))
                valueToStopIndexDict[awardValues[i]] = new List<int>();
            valueToStopIndexDict[awardValues[i]].Add(i);
        }
    }
	
	class InitState : FSMState<WheelSimpleFSM> {
          /// <summary>
          /// Blocks input and sets the wheel back to zero rotation.
          /// </summary>
          public override void DoBeforeEntering(WheelSimpleFSM t) {
			t.allowSpin = false;
			t.ResetWheels();
		}
		  public override void DoBeforeLeaving( WheelSimpleFSM t ) {}
      }
	
	class StartState : FSMState<WheelSimpleFSM> 
	{
          /// <summary>
          /// Plays the intro, clears the flags left by the previous round, enables input and shows
          /// the signs.
          /// </summary>
          public override void DoBeforeEntering(WheelSimpleFSM t) 
		  {
			t.wheelTopObject.GetComponent<Animation>().clip = t.wheelIntroAnim;
			t.wheelTopObject.GetComponent<Animation>().Play();
			t.playing = true;
			t.buttonPressed = false;
			t.allowSpin = true;
			t.swipeActive = false;
			t.spinTriggered = false;
			
			t.DisplaySigns(true);
		}
		  public override void DoBeforeLeaving( WheelSimpleFSM t ) 
		  {
            // Finds the index of targetSymbol in wheelSyms; the symbol must be present, or
            // indexing wheelSyms[pick] throws.
            int pick = 0;
			foreach(ESymbols i in t.wheelSyms) 
			{
				if(i == t.targetSymbol)
					break;
				pick++;
			}

            // A swipe passes its speed on to the spin, while a press starts from rest.
            float startVel = t.spinTriggered ? Mathf.Abs(t.spinTriggeredVel) : 0;

            Debug.Log("Stop is on " + pick + " named: " + t.wheelSyms[pick].ToString());
            t.StartCoroutine(t.SpinWheel(t.wheelAwardCenter, null, startVel, t.awardAngles, pick));

            t.allowSpin = false;
			t.DisplaySigns(false);
		  }
	  }
	
	class SpinState : FSMState<WheelSimpleFSM> {
          public override void DoBeforeEntering(WheelSimpleFSM t) 
		  {
		  }
		  public override void DoBeforeLeaving( WheelSimpleFSM t ) 
		  {
		  }
      }
	
	class StopState : FSMState<WheelSimpleFSM> {
          public override void DoBeforeEntering(WheelSimpleFSM t) {
		  }
		  public override void DoBeforeLeaving( WheelSimpleFSM t ) {
		  }
      }
	
	class AwardState : FSMState<WheelSimpleFSM> {
          public override void DoBeforeEntering(WheelSimpleFSM t) 
		  {
			// Holds the award for one second.
			t.waitTime = 1.0f;
		  }
		  public override void DoBeforeLeaving( WheelSimpleFSM t ) 
		  {
		  }
      }
	
	class PauseState : FSMState<WheelSimpleFSM> 
	{
          public override void DoBeforeEntering(WheelSimpleFSM t) 
		  {
			t.waitTime = 1.0f;
		  }
		  
		  public override void DoBeforeLeaving( WheelSimpleFSM t) {}
	}
	
	class DoneState : FSMState<WheelSimpleFSM> 
	{
          /// <summary>
          /// Plays the outro, fades all sound, sets done, then waits one second before returning to
          /// init.
          /// </summary>
          public override void DoBeforeEntering(WheelSimpleFSM t) 
		  {
			t.wheelTopObject.GetComponent<Animation>().clip = t.wheelOutroAnim;
			t.wheelTopObject.GetComponent<Animation>().Play();
			
            t.soundMgr.FadeStopAll(1.0f);
            t.waitTime = 1.0f;
            t.done = true;
		  }
		  public override void DoBeforeLeaving( WheelSimpleFSM t ) {
            t.done = true;
            // Clearing start stops InitState from moving straight back into StartState.
            t.start = false;
		  }
      }
}
