/*
 * Sound toggle button: a click flips the shared sound flag in SoundPlayer, swaps the UISprite
 * between its starting sprite and m_OffSoundSprite, and toggles the BGM pause.
 */
using UnityEngine;

public class AudioButton : MonoBehaviour
{
    [SerializeField]
    private string m_OffSoundSprite;
    private string m_OnSoundSprite;

    private UISprite m_Sprite;
	// Use this for initialization
	void Start ()
	{
	    m_Sprite = GetComponent<UISprite>();
        // The sprite set in the scene counts as the on image, so it is read before the off image
        // can replace it.
        m_OnSoundSprite = m_Sprite.spriteName;

	    if (!Singleton<SoundPlayer>.instance.GetSoundPlay())
	    {
            m_Sprite.spriteName = m_OffSoundSprite;
	    }
    
	}

    void OnClick()
    {
        Singleton<SoundPlayer>.instance.SoundPlayChange();

        if (Singleton<SoundPlayer>.instance.GetSoundPlay())
        {
            m_Sprite.spriteName = m_OnSoundSprite;
            BGMPlayer.BGMPause();
        }
        else
        {
            m_Sprite.spriteName = m_OffSoundSprite;
            BGMPlayer.BGMPause();
        }
    }
}
