/*
 * Handles a click: leaving the Ending scene clears GameManager's shared values, then the button
 * fades to its set scene and plays its set sound effect.
 */
using UnityEngine;

public class Button : MonoBehaviour {

    [SerializeField]
    string m_SceneName = string.Empty;
    [SerializeField]
    string m_SEName;
    
    void OnClick()
    {
        //リトライならリセットする
        if(Application.loadedLevelName.Equals("Ending"))
        {
            GameManager.ResetEnvironment();
        }

        // An empty m_SceneName skips the fade, but only a null m_SEName skips the sound, so an
        // empty one still reaches PlaySE.
        if(m_SceneName != string.Empty)
        {
            Fade.FadeOut(0.04f, m_SceneName, Color.black);
        }
        if (m_SEName != null)
        {
            Singleton<SoundPlayer>.instance.PlaySE(m_SEName);
        }
    }
}
