/*
 * Plays one looping audio asset through Android's MediaPlayer using Unity's Java bridge, and keeps
 * a C# flag for whether playback is on. Iniialize gets the current activity's AssetManager, opens
 * the named asset, passes its file descriptor, offset and length to a new MediaPlayer, prepares it
 * synchronously and turns on looping. Play and Pause then start and pause that player. OnDestroy
 * stops and releases the native player. OnApplicationPause calls OnDestroy when the app is paused
 * and, if playback was on, rebuilds the player from the remembered file name when the app resumes.
 */
using UnityEngine;

public class AndroidMediaBackgroundAudioPlayer {
    private AndroidJavaObject m_mediaPlayer;
    private bool               m_isPlaying;

    /// <summary>
    /// Remembered so OnApplicationPause can reopen the same asset after the player has been
    /// released; it stays empty until the first Iniialize.
    /// </summary>
    private string m_lastStreamName = "";

    public void Iniialize(string fileName)
    {
        m_isPlaying = false;

        AndroidJavaClass unityPlayerClass   = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity          = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		
        AndroidJavaObject assetManager      = activity.Call<AndroidJavaObject>("getAssets");
        AndroidJavaObject afd               = assetManager.Call<AndroidJavaObject>("openFd", fileName);
        AndroidJavaObject fileInput         = afd.Call<AndroidJavaObject>("getFileDescriptor");

        m_mediaPlayer                       = new AndroidJavaObject("android.media.MediaPlayer");
        // openFd returns a descriptor into the packaged file, so the asset's start offset and
        // length are needed to read only that asset's bytes.
        m_mediaPlayer.Call("setDataSource", fileInput, afd.Call<long>("getStartOffset"), afd.Call<long>("getLength"));

        // prepare blocks until the player is ready, and it must finish before start is called.
        m_mediaPlayer.Call("prepare");
        m_mediaPlayer.Call("setLooping", true);

        m_lastStreamName = fileName;
    }
	
	public void Play()
	{
		if(m_mediaPlayer != null)
		{
			m_mediaPlayer.Call("start");
			m_isPlaying 			= true;
		}
	}
	
	
	public void Pause()
	{
		if(m_mediaPlayer != null)
		{
			m_mediaPlayer.Call("pause");
			m_isPlaying 			= false;
		}		
	}
	
	
	public bool IsPlaying()
	{
		return m_isPlaying;
	}
	
	public void OnDestroy()
	{
		m_isPlaying 	= false;
		
		if(m_mediaPlayer != null)
		{
			m_mediaPlayer.Call("stop");
			m_mediaPlayer.Call("release");
			m_mediaPlayer = null;
		}
	}

    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (m_isPlaying && m_mediaPlayer != null)
            {
                OnDestroy();
                // OnDestroy cleared the flag, so it is set again to mark that playback should
                // restart on resume.
                m_isPlaying = true;					
            }
        }
        else
        {
            GL.InvalidateState();           // Hack that fixes android assert from Unity OpenGL util!

            // The null check means the player is rebuilt only if the pause branch released it, not
            // when the player still exists.
            if(m_isPlaying && m_mediaPlayer == null)
            {
                Iniialize(m_lastStreamName);
                Play();
            }
        }
    }
}
