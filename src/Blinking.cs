/*
 * Flashes a UISprite by flipping its enabled state each time more than m_IntervalTime seconds
 * pass, but only while m_BlinkingOn is set. SetActive switches the flag and leaves the sprite
 * hidden.
 */
using UnityEngine;

public class Blinking : MonoBehaviour
{
    [SerializeField] private float m_IntervalTime = 0.5f;
    private float m_NowTime;
    private float m_PreTime;
    /// <summary>
    /// The flag and sprite are static, so every Blinking shares them, and the sprite is the one
    /// from the last Awake.
    /// </summary>
    public static bool m_BlinkingOn = false;
    public static UISprite m_Sprite = null;

    void Awake()
    {
        m_Sprite = GetComponent<UISprite>();
    }

	void Update ()
    {
        if(!m_BlinkingOn)
        {
            return;
        }

        m_NowTime = Time.time;

	    if(m_NowTime - m_PreTime > m_IntervalTime)
        {
            if(m_Sprite.enabled)
            {
                m_Sprite.enabled = false;
            }
            else
            {
                m_Sprite.enabled = true;
            }
            m_PreTime = Time.time;
        }
	}

    public void Init()
    {
        if(m_Sprite == null)
        {
            m_Sprite = GetComponent<UISprite>();
        }
    }

    public void SetActive(bool active)
    {
        m_BlinkingOn = active;
        m_Sprite.enabled = false;
    }
}
