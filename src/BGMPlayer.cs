/*
 * Gives static pause and resume control of the BGM AudioSource found in the scene. Start pauses it
 * at once when SoundPlayer's flag is off, so that later toggles keep the music and the flag in
 * step.
 */
using UnityEngine;

public class BGMPlayer : MonoBehaviour 
{
    private AudioSource m_Audio;
    private bool m_PauseFlg;

    private static BGMPlayer mInstance = null;
    private static BGMPlayer instance
    {
        get
        {
            if (mInstance == null)
                {

                // Looked up on first use; static calls need a BGMPlayer whose Start has already
                // set m_Audio.
                mInstance = FindObjectOfType(typeof(BGMPlayer)) as BGMPlayer;
                }
            return mInstance;
        }
    }
	// Use this for initialization
	void Start ()
	{
	    m_PauseFlg = false;
        m_Audio = GetComponent<AudioSource>();
	    if (!Singleton<SoundPlayer>.instance.GetSoundPlay())
	    {
            BGMPause();
	    }
	}

    public static void BGMPause()
    {
		if (instance.m_PauseFlg)
		{
		    instance.m_PauseFlg = false;
		    instance.m_Audio.Play();
			    
		}
		else
		{
		    instance.m_PauseFlg = true;
            instance.m_Audio.Pause();
		}
    }
}
