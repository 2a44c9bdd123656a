/*
 * Turns a sprite mesh into a clickable button. Awake builds one-frame "push" and "disable" clips
 * from the first animation's frames, renames any clip containing "reset" to "reset", enables the
 * button and computes its world-space center. OnMouseDown and OnMouseUp are called by Unity or by
 * an IosTouches manager found in Start. They track the pressed state, play animations and the
 * press sound, and send "ButtonPressed" to registered listener GameObjects on press or on release,
 * depending on triggerOnButtonUp. Toggle buttons flip ButtonState on each press, showing "reset"
 * when on and "push" when off.
 */
using UnityEngine;

[RequireComponent(typeof(MeshCollider))]
public class ButtonScript : MonoBehaviour, IFireButton
{
	private AudioSource audioS;
	public AudioClip pressAudioClip;
	public AudioClip unpressAudioClip;
	private AnimationClip[] anims;
    /// <summary>
    /// When true, listeners are notified on release instead of on press.
    /// </summary>
    public bool triggerOnButtonUp; 
    public bool toggleButtonType;
	public bool preferredButton;
	/// <summary>
	/// World-space center, recomputed by RecalcCenter from the mesh vertex average plus the
	/// transform position.
	/// </summary>
	public Vector3 centerPosition = Vector3.zero;

	public Vector3 CenterPos { get { return centerPosition; } }
	
	public bool PreferredButton
	{
		get { return preferredButton; }
	}

	public GameObject GetGameObject ()
	{
		return gameObject;
	}

	public bool ButtonEnabled
	{
		get { return buttonEnabled; }
	}

	private SpriteGameObject sgo;
	private bool buttonPressed;
	private bool buttonEnabled;
    private bool buttonState;
    private bool inited = false;
	/// <summary>
	/// Listeners receive "ButtonPressed" with this button as argument; a GameObject added twice is
	/// notified twice, and RemoveListener drops only one entry.
	/// </summary>
	private System.Collections.Generic.List<GameObject> buttonListeners = null;

	public void RecalcCenter ()
	{
		CalcCenterPos(sgo);
	}

    public bool ButtonState
    {
        get { return buttonState; }
        set
        { 
            buttonState = value;
            // Before Awake finishes, the value is only stored; Awake then applies it for toggle
            // buttons.
            if(inited)
            {
                SetButtonState(buttonState);
            }        
        }
    }

	public void AddListener (GameObject go)
	{
		if (buttonListeners == null) {
			buttonListeners = new System.Collections.Generic.List<GameObject> ();
		}
		buttonListeners.Add (go);
	}

	public void RemoveListener (GameObject go)
	{
		if (buttonListeners != null) {
			buttonListeners.Remove (go);
		}
	}

	public void Awake ()
	{
	
		audioS = gameObject.AddComponent<AudioSource>();

		if (buttonListeners == null) {
			buttonListeners = new System.Collections.Generic.List<GameObject> ();
		}
		sgo = gameObject.GetComponent<SpriteGameObject> ();
		if(sgo != null){
			foreach(AnimationState anim in sgo.gameObject.GetComponent<Animation>()){
				// Renames any clip whose name contains "reset", so later Play("reset") calls find
				// it.
				if(anim.name.Contains("reset")){
					anim.name = "reset";
				}
			}
			AnimDesc[] anims = sgo.animDesc;
			// Push uses the second frame of the first animation when there is one, and disable
			// uses the third; otherwise each falls back to the first frame. For example, frames
			// {4,7,9} give push=7 and disable=9, while {4} gives 4 for both.
			if(anims[0].FrameIndexes.Length >= 2)
			{
				sgo.CreateAnimation(new int[] {anims[0].FrameIndexes[1]}, "push", WrapMode.Once);
			}
			else
			{
				sgo.CreateAnimation(new int[] {anims[0].FrameIndexes[0]}, "push", WrapMode.Once);
			}
            if(anims[0].FrameIndexes.Length >= 3)
            {
			    sgo.CreateAnimation(new int[] {anims[0].FrameIndexes[2]}, "disable", WrapMode.Once);
            }
            else
            {
                sgo.CreateAnimation(new int[] {anims[0].FrameIndexes[0]}, "disable", WrapMode.Once);
            }
		}
		// buttonEnabled is set false first so that Enable(true) sees a change and plays "reset"
		// for non-toggle buttons.
		buttonPressed = false;
		buttonEnabled = false;
		Enable (true);
        if(toggleButtonType)
        {
            SetButtonState(buttonState);
        }
        inited = true;

		RecalcCenter();
	}

	/// <summary>
	/// Averages the mesh's local vertex positions and adds transform.position, ignoring rotation
	/// and scale. For example, vertices (0,0,0) and (2,0,0) at position (1,1,0) give (2,1,0).
	/// Without a MeshFilter the center is just the position.
	/// </summary>
	private void CalcCenterPos(SpriteGameObject sgo)
	{
		Vector3 avgVerts = Vector3.zero;
		MeshFilter mFilt = gameObject.GetComponent<MeshFilter>();
		if(mFilt!=null)
		{
			Mesh mesh = mFilt.mesh;
			for(var i=0; i<mesh.vertexCount; i++)
			{
				avgVerts += mesh.vertices[i];
			}
			float scale = 1.0f/((float)mesh.vertexCount);
			avgVerts.Scale( new Vector3(scale,scale,scale) );
		}
		avgVerts += gameObject.transform.position;
		centerPosition = avgVerts;
	}


	void RegisterWithIosTouchesMgr()
	{
		IosTouches iosTouches = FindObjectOfType(typeof(IosTouches)) as IosTouches;
		if(iosTouches)
		{
			// The touch manager calls the same handlers as mouse input, so both paths share the
			// pressed state.
			iosTouches.RegisterGameObjectForTouchEvents(gameObject,OnMouseDown,OnMouseUp);
		}
	}

	void Start()
	{
		RegisterWithIosTouchesMgr();
	}

    public void SetButtonState(bool on)
    {
        // Does nothing, not even recording the value, unless the button is a toggle with a
        // SpriteGameObject.
        if(sgo != null && toggleButtonType)
        {
            buttonState = on;
            if (buttonState)
            {
                sgo.gameObject.GetComponent<Animation>().Play("reset");
            }
            else
            {
                sgo.gameObject.GetComponent<Animation>().Play("push");
            }
        }
    }

	public void Enable(bool enable, bool noGraphicChange = false)
	{

        // Graphics and the pressed flag change only on a real transition, but the collider is set
        // on every call.
        if (buttonEnabled != enable && sgo != null)
        {
            buttonPressed = false;
            if (!noGraphicChange && !toggleButtonType)
            {
                if (enable)
                {
                    sgo.gameObject.GetComponent<Animation>().Play("reset");
                }
                else
                {
                    sgo.gameObject.GetComponent<Animation>().Play("disable");
                }
            }
        }

		buttonEnabled = enable;
		gameObject.GetComponent<Collider>().enabled = enable;

	}

	void OnMouseDown()
	{
		if(!buttonEnabled)
		{
			return;
		}
		// buttonPressed blocks repeated presses until OnMouseUp or ButtonReset clears it.
		if (!buttonPressed)
        {
            if(toggleButtonType)
            {
                var buttonState = !this.buttonState;
                this.SetButtonState(buttonState);
            }
            else if(sgo != null)
            {
                sgo.gameObject.GetComponent<Animation>().Play("push");
            }
			buttonPressed = true;
			if (pressAudioClip) {
				audioS.clip = pressAudioClip;
				audioS.Play ();
			}

            if (!triggerOnButtonUp)
            {
                foreach (var listener in buttonListeners)
                {
                    listener.SendMessage("ButtonPressed", this);
                }
            }
		}
	}

	void OnMouseUp()
	{
		if(!buttonEnabled)
		{
			return;
		}
		// A release with no recorded press sends nothing, for example after Enable changed state
		// mid-press.
		if(buttonPressed)
		{
            if (!toggleButtonType && sgo != null)
            {
                sgo.gameObject.GetComponent<Animation>().Play("reset");
            }
			buttonPressed = false;
            if(triggerOnButtonUp)
            {
                foreach(var listener in buttonListeners)
                {
                    listener.SendMessage("ButtonPressed", this);
                }
            }
		}
	}

    /// <summary>
    /// Clears a pending press and restores the graphic without notifying listeners, so a
    /// triggerOnButtonUp button does not fire for that press.
    /// </summary>
    void ButtonReset()
    {
        if(buttonPressed)
        {
            if (!toggleButtonType)
            {
                sgo.gameObject.GetComponent<Animation>().Play("reset");
            }
            buttonPressed = false;
        }
    }
}
