/*
 * Scrolls one event text, row GetEventId of the fifth sheet, upward from below the screen at 50
 * units per second. Once it passes 568 it resets the environment and fades back to the game.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    [SerializeField] private UILabel m_Label;
    [SerializeField] private OtherTexts m_Excel;
    private System.Collections.Generic.List<OtherTexts.Param> m_ExcelData;

    private float m_X;
    private float m_Y;
    private float m_EndY;
    private float m_ScrollSpeed = 50.0f;

	// Use this for initialization
	void Start ()
    {
        float height = 568;
        float underTransform = 100;
        float fixedValue = 125;

        m_ExcelData = m_Excel.sheets[4].list;
        m_Label.text = m_ExcelData[GameManager.GetEventId()].text;

        m_X = 0;
        // The start is -568 + 100 + 125 minus the label height (scale times relative size). So a
        // label 200 high starts at -543 and must travel 1111 units, about 22 s.
        m_Y = -height + underTransform + fixedValue - (m_Label.transform.localScale.y * m_Label.relativeSize.y);
        m_EndY = height;

        m_Label.transform.localPosition = new Vector3(m_X, m_Y, 0);
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(m_Y <= m_EndY)
        {
            m_Y += m_ScrollSpeed * Time.deltaTime;
            m_Label.transform.localPosition = new Vector3(m_X, m_Y, 0);
        }
        else
        {
            GameManager.ResetEnvironment();
            Fade.FadeOut(0.04f, "Game", Color.black);
        }
	}
}
