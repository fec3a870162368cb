/*
 * Handles a title-screen click. If the opening has been seen, it fades to the Game scene;
 * otherwise it adds three drug counts, sets the drug time and event 0, then fades to Event.
 * Afterward it plays m_SEName if not null.
 */
using UnityEngine;

public class TitleSceneChange : MonoBehaviour
{

    void OnClick()
    {

        if(DBHandler.IsOpeningLooked())
        {
            Fade.FadeOut(0.04f, "Game", Color.black);
        }
        else
        {
            DBHandler.AddDrugNum();
            DBHandler.AddDrugNum();
            DBHandler.AddDrugNum();
            DBHandler.SetDrugTime();
            GameManager.SetEventId(0);
            Fade.FadeOut(0.04f, "Event", Color.black);
        }

        if (m_SEName != null)
        {
            Singleton<SoundPlayer>.instance.PlaySE(m_SEName);
        }
    }

    [SerializeField]
    private string m_SEName;
}
