/*
 * Handles a click on the info button. It ignores clicks while the panel is still scaling, shrinks
 * an open panel, or shows the collider and grows a closed panel toward m_GoalPos.
 */
using UnityEngine;

public class InfoBtn : MonoBehaviour
{

    private void OnClick()
    {

        if (m_PanelObj.GetScaleFlg())
        {
            return;
        }

        Singleton<SoundPlayer>.instance.PlaySE("SE_Btn");

        if (m_PanelObj.GetActiveFlg())
        {

            m_PanelObj.SetScaleMove(false, 0);
        }
        else
        {

            InfoManager.ShowCollider();
            m_PanelObj.SetScaleMove(true, m_GoalPos);
        }
    }

    [SerializeField]
    private PanelMoveControl m_PanelObj;

    [SerializeField]
    private float m_GoalPos;
}
