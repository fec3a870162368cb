/*
 * Closes the info panel on click. The click is ignored while the panel's scale animation runs and
 * acts only while the panel is active.
 */
using UnityEngine;

public class InfoBack : MonoBehaviour
{
    [SerializeField] private PanelMoveControl m_PanelObj;

    void OnClick()
    {
        //フラグがONだったら
        if (m_PanelObj.GetScaleFlg())
        {
            return;
        }

        if (m_PanelObj.GetActiveFlg())
        {
            Singleton<SoundPlayer>.instance.PlaySE("SE_Btn");
            m_PanelObj.SetScaleMove(false, 0);
        }
    }
}
