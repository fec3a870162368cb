/*
 * Gives a clicked object a short pulse: each frame Tremor grows its x and y scale by 4 for five
 * frames, then shrinks it, and snaps it back to the base scale.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour {

    Vector3 m_BaseScale;
    Vector3 m_Move;
    bool m_TremorFlg = false;
    int m_Count = 0;
    float m_FirstScale;

    void Awake()
    {
        m_TremorFlg = false;
        m_Count = 0;
        m_BaseScale = this.transform.localScale;
        // (y + 20 - y) / 5 comes to 4 whatever y is, so each Tremor step moves the scale by 4.
        m_FirstScale = (this.transform.localScale.y + 20f - this.transform.localScale.y) / 5f;
    }

	// Update is called once per frame
	void Update () 
    {
        if (m_TremorFlg == true)
        {
            Tremor();
        }
	}
    void OnClick()
    {
        m_TremorFlg = true;
        // A click during a pulse restarts it from the base scale.
        this.transform.localScale = m_BaseScale;
        m_FirstScale = (this.transform.localScale.y + 20f - this.transform.localScale.y) / 5f;
        m_Count = 0;
    }
    void Tremor()
    {
        m_Count++;
        this.transform.localScale += new Vector3(m_FirstScale, m_FirstScale);
        // Steps 1 to 5 reach base + 20, then the sign flips and steps 6 to 10 come back down. At
        // step 10, y is back at base, so the pulse ends.
        if (m_Count >= 5)
        {           
            m_Count = 0;
            m_FirstScale *= -1f;
        }

        if (this.transform.localScale.y <= m_BaseScale.y)
        {
            m_TremorFlg = false;
            this.transform.localScale = m_BaseScale;
        }
    }
}
