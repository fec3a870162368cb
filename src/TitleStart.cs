/*
 * Pulses a widget's alpha between 0 and 1 until the first click, then fades it out. The sign of
 * m_Alpha is the pulse direction.
 */
using UnityEngine;

public class TitleStart : MonoBehaviour
{

	void Start ()
	{

        m_Alpha = -0.018f;
        m_Widget = gameObject.GetComponent<UIWidget>();
        m_Color = m_Widget.color;
        m_StartFlg = false;
	}
	
	void Update () 
    {

        if (!m_StartFlg)
        {
            m_Color.a += m_Alpha;
            m_Widget.color = m_Color;

            if(m_Color.a <= 0)
            {
                // Alpha can step slightly past 0 or 1 before the sign flips, and the next step
                // brings it back.
                m_Alpha *= -1;
            }

            if(m_Color.a >= 1)
            {
                m_Alpha *= -1;
            }
        }
        else
        {
            // After a click, m_Alpha is 0.01 and is subtracted, so alpha falls from 1 to 0 in
            // about 100 frames and keeps falling.
            m_Color.a -= m_Alpha;
            m_Widget.color = m_Color;
        }
	}

    void OnClick()
    {

        if (!m_StartFlg)
        {
            m_Alpha = 0.01f;
            m_Color.a = 1;
            m_Widget.color = m_Color;
            m_StartFlg = true;
        }
    }

    private UIWidget m_Widget;
    private Color m_Color;
    private float m_Alpha;
    private bool m_StartFlg;
}
