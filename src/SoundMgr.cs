/*
 * Plays named sound effects from a fixed pool of eight AudioSource components on this object, and
 * passes looping background streams to the Android MediaPlayer wrapper. Awake builds the pool and
 * a map from upper-cased clip names to clips. Play methods take a source from the pool, add it to
 * activeList and start it. Each Update, UpdateActiveList puts stopped sources back in the pool, so
 * a source stopped elsewhere becomes free only on the next frame. Unmanaged plays keep their
 * source outside activeList, in a map keyed by clip, until ReleaseUnmanaged returns it to the
 * pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundMgr : MonoBehaviour 
{
	public AudioClip[]		sounds;

	// Pool of handles to audio sources usable for playing audio clips
	private Queue< AudioSource >  		audioQ;
	// Active audioSource list
	private List< AudioSource > 		activeList;
	// Delete List
	private List< AudioSource >			delList;

	/// <summary>
	/// Carries the arguments for SpinFadeDownRoutine as one object, because that coroutine is
	/// started by name and so takes a single argument; the routine waits fadeWait seconds and then
	/// fades over fadeDownTime seconds.
	/// </summary>
	private struct SFadeDown
	{
		public	AudioSource 	audioS;
		public	float 		fadeWait;
		public	float		fadeDownTime;
		public 	float		volume;
	}

	// Different more efficient way to search for sounds
	private Dictionary< string, AudioClip > nameToClipDict;
	// Maximum number of audio sources available for playing sounds
	private const int cMaxSources 		= 8;

	AndroidMediaBackgroundAudioPlayer androidPlayer = null;

	void Awake ()
	{
		// setup our storage containers
		audioQ 				= new Queue< AudioSource >();
		activeList 			= new List< AudioSource >();
		delList 			= new List< AudioSource >();
		nameToClipDict 		= new Dictionary< string, AudioClip >();

		// Create our AudioSources
		for(int i=0; i<cMaxSources; i++)
		{
			// All pooled sources sit on this GameObject, and the pool never grows beyond
			// cMaxSources.
			AudioSource audioS 	= gameObject.AddComponent< AudioSource >();
			audioS.playOnAwake 	= false;
			audioS.Stop();
			audioQ.Enqueue( audioS );
		}
		
		// create our Dictionary services
		foreach(AudioClip ac in sounds )
		{
			if( ac )
			{
				// Keys are upper-cased, so two clips whose names differ only in case make Add
				// throw here.
				nameToClipDict.Add( ac.name.ToUpper(), ac );
			}
		}

        // Android only implementation
        androidPlayer           = new AndroidMediaBackgroundAudioPlayer();
	}

    /// <summary>
    /// Any previous stream is released before fname is opened, so only one stream exists at a time.
    /// </summary>
    public void PlayStream(string fname)
    {
        if (androidPlayer != null)
        {
            androidPlayer.OnDestroy();
            androidPlayer.Iniialize(fname);
			androidPlayer.Play();
		}
    }
	
	/// <summary>
	/// Reports the wrapper's flag, which stays true while the app is paused and the native player
	/// has been released.
	/// </summary>
	public bool StreamPlaying()
	{
		if (androidPlayer != null)
		{
			return androidPlayer.IsPlaying();
		}
		return false;
	}

    public void StopStream()
    {
        if (androidPlayer != null)
        {
            androidPlayer.OnDestroy();
        }
    }

    public void OnApplicationPause(bool pause)
    {
        if (androidPlayer != null)
        {
            androidPlayer.OnApplicationPause(pause);
        }
    }

    public void OnApplicationQuit()
    {
        if (androidPlayer != null)
        {
            androidPlayer.OnDestroy();
        }
    }
	
	/// <summary>
	/// Names are matched exactly, including case, unlike PlaySound. decTime is the volume lost per
	/// second: with timeToEnd 2 it is 0.5, so a source at volume 1.0 reaches zero in 2 seconds.
	/// </summary>
	public void FadeStopSound(string soundName, float timeToEnd)
	{
		List<AudioSource >delAudioList = new List<AudioSource>();
		foreach (AudioSource audioS in activeList)
		{
			if (audioS.clip.name == soundName)
			{
				delAudioList.Add(audioS);
			}
		}			
		
		var decTime = 1.0f / timeToEnd;
		StartCoroutine(FadeStopRoutine(delAudioList, decTime, timeToEnd));				
	}
	
	public void FadeStopAll(float timeToEnd)
	{
		List<AudioSource >delAudioList = new List<AudioSource>();
		
		foreach (AudioSource audioS in activeList)
		{
			delAudioList.Add(audioS);
		}			
		
		var decTime = 1.0f / timeToEnd;
		StartCoroutine(FadeStopRoutine(delAudioList, decTime, timeToEnd));				
	}
	
	/// <summary>
	/// Each frame, every listed source that is still in activeList loses decTime times deltaTime of
	/// volume and is stopped once it reaches zero. The loop ends when the time runs out or no
	/// listed source is active any more.
	/// </summary>
	IEnumerator FadeStopRoutine(List<AudioSource> audioSourceList, float decTime, float timeStart)
	{
		bool changed = true;
		while(timeStart > 0.0f && changed == true)
		{
			changed = false;
			for(int i=0;i<audioSourceList.Count;i++)
			{
				var audioS = audioSourceList[i];
				foreach (AudioSource activeAS in activeList)
				{
					if(audioS == activeAS)
					{
						audioS.volume -= decTime*Time.deltaTime;
						if(audioS.volume <= 0.0f)
						{
							audioS.Stop();
						}
						changed = true;
					}
				}
			}
			timeStart -= Time.deltaTime;
			yield return null;
		}
		
		// Stops any listed source that is still active after the time runs out, even if its volume
		// is above zero.
		foreach(AudioSource audioS in audioSourceList)
		{
			foreach (AudioSource activeAS in activeList)
			{
				if(audioS == activeAS)
				{
					audioS.Stop();
				}
			}
		}
	}

	// Private		
	void UpdateActiveList()
	{
		// Do we actually have any active audio?
		if( activeList.Count > 0 )
		{
			// Finished sources are collected first and removed afterwards, because removing items
			// from activeList while enumerating it throws.
			delList.Clear();

			// look at our audio 
			foreach( AudioSource audioS in activeList )
			{
				// is our audio done playing?
				if( !audioS.isPlaying )
				{
					// Make sure I'm stopped
					audioS.Stop();
					// Put back in our audio source Q
					audioQ.Enqueue( audioS );
					// Delete from Active List
					delList.Add( audioS );
				}
			}

			// Remove comleted audio from our active list
			foreach( AudioSource audioS in delList )
			{
				// Each source removed here has already been put back in audioQ, so it can be
				// reused on this frame.
				activeList.Remove( audioS );
			}
		}
	}

	// Play a sound from our sound bank (OneShot best plays)
	public void PlaySound( string name, bool loop=false, float volume=1.0f, float pitch=1.0f )
	{
		AudioClip ac = null;
		// The name is upper-cased to match the dictionary keys; an unknown name plays nothing and
		// raises no error.
		if( nameToClipDict.TryGetValue( name.ToUpper(), out ac ) )
		{
			PlayClip( ac, loop, volume, pitch );
		}
	}

    // Play a sound from our sound bank (OneShot best plays)
    public void PlaySoundOnce(string name, bool loop = false, float volume = 1.0f, float pitch = 1.0f)
    {
        AudioClip ac = null;
        if (nameToClipDict.TryGetValue(name.ToUpper(), out ac))
        {
            // A source stopped this frame keeps its clip until the next Update, so it still blocks
            // a new play.
            foreach (AudioSource audioS in activeList)
            {
                if (audioS.clip == ac)
                {
                    return;
                }
            }
            PlayClip(ac, loop, volume, pitch);
        }
    }

	public void PlayRandomSound( string[] names, bool loop=false, float volume=1.0f, float pitch=1.0f )
	{
		AudioClip ac = null;
		// The integer overload of Random.Range excludes the upper bound, so the index is always
		// within names.
		int randVal = Random.Range(0,names.Length);
		string snd = names[randVal];
		if( nameToClipDict.TryGetValue( snd.ToUpper(), out ac ) )
		{
			PlayClip( ac, loop, volume, pitch );
		}
	}

	// Play an AudioClip
	public AudioClip PlayClip( AudioClip ac, bool loop=false, float volume=1.0f, float pitch=1.0f)
	{
		// do we have anything in our audio queue?
		if( audioQ.Count > 0 )
		{
			AudioSource audioS = audioQ.Dequeue();

			activeList.Add( audioS );
			
			audioS.loop		= loop;
			audioS.clip		= ac;
			audioS.volume	= volume;
			audioS.Play();
			audioS.pitch	= pitch;
			
		}
		else
		{
			// The clip is still returned after this warning, so the return value does not show
			// whether it played.
			Debug.LogWarning("Ran out of audio sources!");
			foreach(var activeAudio in activeList)
			{
				Debug.Log("audio <"+activeAudio.clip.name + "> playing");
			}
		}
		return ac;
	}

	// Play an AudioClip
	public AudioClip PlayClipOnce( AudioClip ac, bool loop=false, float volume=1.0f, float pitch=1.0f)
	{
        // Returns null when the clip is already active; otherwise returns ac, even if no source
        // was free.
        foreach (AudioSource item in activeList)
        {
            if (item.clip == ac)
            {
                return null;
            }
        }

	    // do we have anything in our audio queue?
		if( audioQ.Count > 0 )
		{
			AudioSource audioS = audioQ.Dequeue();

			activeList.Add( audioS );
			
			audioS.loop		= loop;
			audioS.clip		= ac;
			audioS.volume	= volume;
			audioS.Play();
			audioS.pitch	= pitch;
			
		}
		return ac;
	}

	public void PlayOrResetClipWaitAndFadeDown( AudioClip ac, float volume, float pitch, float timeOut, float fadeDown)
	{
		// A string-based StopCoroutine only stops coroutines started by name, which is why the
		// fade is started by name below; stopping it lets a repeat call restart the wait.
		StopCoroutine("SpinFadeDownRoutine");
		
		AudioSource active = null;
		
		// Reusing an active source that already holds this clip keeps a single looping source
		// across repeated calls.
		foreach(AudioSource item in activeList)
		{
			if(item.clip == ac)
			{
				active = item;
				break;
			}
		}
		
		// one wasn't found start a new one
		if(active == null)
		{
			if(audioQ.Count > 0)
			{
				active 	= audioQ.Dequeue();
				activeList.Add( active );
		
				active.loop		= true;
				active.clip		= ac;
				active.volume	= volume;
				active.pitch	= pitch;
				active.Play();
						
			}
			else
			{
				Debug.LogWarning("Ran out of audio sources!");
				foreach(var activeAudio in activeList)
				{
					Debug.Log("audio <"+activeAudio.clip.name + "> playing");
				}
				return;
			}
		}
				
		SFadeDown f;
		f.audioS 	= active;
		// timeOut becomes the fade duration and fadeDown becomes the wait before the fade starts.
		f.fadeDownTime	= timeOut;
		f.fadeWait	= fadeDown; 
		f.volume 	= volume;
		
		StartCoroutine("SpinFadeDownRoutine", f);
			
	}
	
	bool IsActive(AudioSource audioS)
	{
		foreach(AudioSource actAS in activeList)
		{
			if(actAS == audioS)
			{
				return true;
			}
		}
		return false;
	}
	
	// Loop routine waits until fadeOut (fade wait) message then
	// performs the fadeOut with a given fadeTime.
	IEnumerator SpinFadeDownRoutine(SFadeDown fadeInfo)
	{
		// Force the volume in case it was a base spin
		fadeInfo.audioS.volume = fadeInfo.volume;
		// The rate takes the set volume to zero over fadeDownTime; for example, volume 0.8 over 2
		// seconds gives 0.4 per second.
		float fadeRate = fadeInfo.volume/fadeInfo.fadeDownTime;
		
		yield return new WaitForSeconds(fadeInfo.fadeWait);
		
		// If the source was stopped and put back in the pool during the wait, there is nothing to
		// fade.
		if(IsActive(fadeInfo.audioS) == false)
		{
			yield break;
		}
		
		do
		{
			fadeInfo.audioS.volume -= fadeRate*Time.deltaTime;
			yield return true;
		}
		while(IsActive(fadeInfo.audioS) == true && fadeInfo.audioS.volume > 0.0f);
		
		// Block in case back to back on/offs
		if(IsActive(fadeInfo.audioS) == true)
		{
			// Stops the source only if it is still active; a source already put back in the pool
			// is left alone.
			fadeInfo.audioS.volume = 0.0f;
			fadeInfo.audioS.Stop();
		}
		
	}

	/// <summary>
	/// The source is never added to activeList, so UpdateActiveList does not recycle it and
	/// name-based stop, pitch and fade methods do not see it.
	/// </summary>
	public AudioClip PlayClipUnmanaged( AudioClip ac, bool loop=false, float volume=1.0f, float pitch=1.0f)
	{
		// do we have anything in our audio queue?
		if( audioQ.Count > 0 )
		{
			AudioSource audioS = audioQ.Dequeue();

			// Dictionary.Add throws if this clip already has an unmanaged source.
			unmanagedClipToSourceDict.Add(ac, audioS);
			
			audioS.loop		= loop;
			audioS.clip		= ac;
			audioS.volume	= volume;
			audioS.Play();
			audioS.pitch	= pitch;
		}
		else
		{
			Debug.LogWarning("Ran out of audio sources!");
			foreach(var activeAudio in activeList)
			{
				Debug.Log("audio <"+activeAudio.clip.name + "> playing");
			}
		}
		return ac;
	}

	/// <summary>
	/// Changes only the first active source that holds this clip.
	/// </summary>
	public void SetPitch(AudioClip ac, float pitch)
	{
		foreach(AudioSource audioS in activeList)
		{
			if(audioS.clip == ac)
			{
				audioS.pitch = pitch;
				break;
			}
		}
	}

	public AudioSource GetSourceFromClip(AudioClip ac)
	{
		// The indexer throws if the clip was not started with PlayClipUnmanaged or has already
		// been released.
		return unmanagedClipToSourceDict[ac];
	}

	public void ReleaseUnmanaged(AudioClip ac)
	{
		AudioSource audioS = unmanagedClipToSourceDict[ac];
		audioS.Stop();
		audioQ.Enqueue( audioS );
		unmanagedClipToSourceDict.Remove(ac);
	}

	private Dictionary< AudioClip, AudioSource > unmanagedClipToSourceDict = new Dictionary< AudioClip, AudioSource >();

	// Check if a sound is playing
	public bool SoundPlaying(string name)
	{
		foreach(AudioSource aud in activeList)
		{
			// Both names are upper-cased, so the match ignores case.
			if(aud.clip.name.ToUpper() == name.ToUpper())
				return true;
		}
		return false;
	}

	public void StopSound(string name)
	{
		foreach(AudioSource aud in activeList)
		{
			if(aud.clip.name.ToUpper() == name.ToUpper())
				aud.Stop();
		}
	}
	
	public void StopSound(string [] names)
	{
		int chkLen = names.Length;
		for (int i=0; i < chkLen; i++)
		{
			StopSound(names[i]);
		}
	}


	public void StopClip(AudioClip clip)
	{
		foreach(AudioSource audS in activeList)
		{
			if(audS.clip == clip)
			{
				// The stopped source goes back to the pool on the next Update.
				audS.Stop();
			}
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		// Puts finished sources back in the pool once per frame.
		UpdateActiveList();
	}
}
