/*
 * Shows and hides an expanding sprite effect made of an intro-then-loop animation, a shader
 * reveal, an optional looping sound and child particles. Awake resolves the sound manager and
 * silences the particles; Start looks up the animation names and hides the effect. ExpandIt then
 * switches the effect on or off. Turning it on runs two coroutines at once: one drives particles,
 * sound and animations, and the other fades shader parameters over half a second.
 */
using UnityEngine;
using System.Collections;

public class ExpandController : MonoBehaviour 
{
    public SpriteGameObject expandSGO;
    string loopAnimName;
    string introAnimName;

    public AudioClip expandLoop = null;
    public SoundMgr soundMgr = null;
    ParticleSystem particles;

    void Awake()
    {
        if(null == soundMgr)
        {
            // Falls back to the first SoundMgr found in the scene when none is assigned in the
            // inspector.
            soundMgr = GameObject.FindObjectOfType(typeof(SoundMgr)) as SoundMgr;
        }

        particles = gameObject.GetComponentInChildren<ParticleSystem>();
        if(particles)
        {
            particles.Stop();
        }
    }

	// Use this for initialization
	void Start () 
    {
        loopAnimName = GetAnimFromName("LOOP");
        introAnimName = GetAnimFromName("INTRO");

        ExpandIt(false);
	}

    /// <summary>
    /// Returns the first animation state whose name contains str, or an empty string, which later
    /// makes ExpandRoutine skip that animation.
    /// </summary>
    string GetAnimFromName(string str)
    {
        foreach(AnimationState animState in expandSGO.GetComponent<Animation>())
        {
            if(animState.name.Contains(str))
            {
                return animState.name;
            }
        }

        return string.Empty;
    }

    public void ExpandIt(bool show)
    {
        if(!show)
        {
            // Stopping coroutines first keeps a running reveal or animation sequence from making
            // the sprite visible again after it is hidden.
            StopAllCoroutines();
            expandSGO.Visible = show;

            if(expandLoop)
            {
                soundMgr.StopClip(expandLoop);
            }

            if(particles)
            {
                particles.GetComponent<Renderer>().enabled = false;
                particles.Stop();
            }
        }

        // Runs for both show and hide, so showing always restarts the intro from a stopped
        // animation.
        expandSGO.GetComponent<Animation>().Stop();
        if(show)
        {
            StartCoroutine(ExpandRoutine());
            StartCoroutine(ExpandShaderRoutine(0.5f));
        }
    }


    IEnumerator ExpandShaderRoutine(float expandTime)
    {
        expandSGO.Visible = true;

        expandSGO.GetComponent<Renderer>().material.SetFloat ("_RevealAmt",0);
        expandSGO.GetComponent<Renderer>().material.SetFloat ("_WhiteFactor",1);
        float timeStart = Time.time;
        bool done = false;
        do
        {
            yield return true;
            // Normalised time clamped to 1; squaring it gives an ease-in. For example, 0.25 s into
            // 0.5 s gives t 0.5, reveal 0.25 and white 0.75.
            float t = (Time.time - timeStart) / expandTime;
            if(t > 1)
            {
                t = 1;
            }
            done = (Time.time - timeStart) > expandTime;
            expandSGO.GetComponent<Renderer>().material.SetFloat ("_RevealAmt",t*t);
            expandSGO.GetComponent<Renderer>().material.SetFloat ("_WhiteFactor",(1-t*t));
        }
        while(!done);
        // Writes the end values after the loop so the reveal finishes at exactly 1 and white at
        // exactly 0.
        expandSGO.GetComponent<Renderer>().material.SetFloat ("_RevealAmt",1);
        expandSGO.GetComponent<Renderer>().material.SetFloat ("_WhiteFactor",0);
    }
    
    IEnumerator ExpandRoutine()
    {
        if(particles)
        {
            particles.GetComponent<Renderer>().enabled = true;
            particles.Play();
        }

        if(expandLoop)
        {
            soundMgr.PlayClip(expandLoop, true, 1.0f, 1.0f);
        }
        if(introAnimName.Length > 0)
        {
            // Both clips play at 0.4 speed, stretching their authored length by 2.5 times.
            expandSGO.GetComponent<Animation>()[introAnimName].speed = 0.4f;
            expandSGO.GetComponent<Animation>().Play(introAnimName);
        }
        // Waits one frame before forcing the sprite visible and polling isPlaying.
        yield return true;
        
        expandSGO.Visible = true;
        
        while(expandSGO.GetComponent<Animation>().isPlaying)
        { 
            yield return true;
        }
        
        // The loop animation starts only once nothing on the Animation component is still playing.
        if(loopAnimName.Length > 0)
        {
            expandSGO.GetComponent<Animation>()[loopAnimName].speed = 0.4f;
            expandSGO.GetComponent<Animation>().Play(loopAnimName);
        }
    }
}
