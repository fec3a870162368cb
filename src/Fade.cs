/*
 * Fades a full-screen UIWidget's alpha one step per frame and loads the chosen scene when a
 * fade-out reaches full opacity. The static FadeIn and FadeOut calls set the colour, speed and a
 * flag on one cached Fade, found by FindObjectOfType on first use, and Update advances whichever
 * flag is set.
 */
using UnityEngine;

public class Fade : MonoBehaviour 
{
    float m_Alpha = 0f;
    bool m_FadeInFlg = false;
    bool m_FadeOutFlg = false;
    string m_FadeScene;
    float m_FadeSpeed = 0.02f;

    GameObject m_FadeObj;
    UIWidget m_Widget;
    Color m_Color;

    //フェードコンポーネントを持ったゲームオブジェクトをキャッシュ
    static Fade mInstance = null;

    //フェードコンポーネントを持ったゲームオブジェクトをゲットするメソッド
    static Fade instance
    {
        get
        {
            // The lookup happens lazily and gives null when no Fade is in the scene, so the static
            // calls below would then throw.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(Fade)) as Fade;
            }

            return mInstance;
        }
    }

    void Awake()
    {
        // Only the first Fade to wake sets up its widget. m_Alpha is 0 here, so the overlay starts
        // transparent.
        if (mInstance == null)
        {
            mInstance = this;
            m_Widget = gameObject.GetComponent<UIWidget>();
            m_Color = m_Widget.color;
            m_Widget.color = new Color(m_Color.r, m_Color.g, m_Color.b, m_Alpha);
            transform.localScale = new Vector3(740, 1236);
        }
    }
	// Update is called once per frame
    void Update() 
    {
        if (m_FadeOutFlg == true)
        {
            // Alpha rises by m_FadeSpeed per frame without clamping. At the 0.04 that Button uses,
            // about 25 frames reach 1 and trigger the load.
            m_Alpha += m_FadeSpeed;
            m_Widget.color = new Color(m_Color.r, m_Color.g, m_Color.b, m_Alpha);
            if (m_Alpha >= 1f)
            {
                m_FadeOutFlg = false;
                Application.LoadLevel(m_FadeScene);
            }

        }
        if (m_FadeInFlg == true)
        {
            // A fade-in counts down from the 1 set by FadeIn, and the flag clears once alpha
            // reaches 0 or below.
            m_Alpha -= m_FadeSpeed;
            m_Widget.color = new Color(m_Color.r, m_Color.g, m_Color.b, m_Alpha);
            if (m_Alpha <= 0f)
            {
                m_FadeInFlg = false;
            }
        }
    }
    public static void FadeIn(float fadeSpeed, Color setColor)
    {
        // Unlike FadeOut, this call is not guarded, so it restarts from full opacity even
        // mid-fade.
        instance.m_Alpha = 1f;
        instance.m_FadeSpeed = fadeSpeed;
        instance.m_Color = setColor;
        instance.m_FadeInFlg = true;
    }
    public static void FadeOut(float fadeSpeed, string fadeScene, Color setColor)
    {
        // A FadeOut is ignored while one is running, so repeated taps can't restart it or switch
        // the target scene.
        if (instance.m_FadeOutFlg == false)
        {
            IconInit.invisibleIconAd();
            instance.m_Alpha = 0f;
            instance.m_FadeSpeed = fadeSpeed;
            instance.m_FadeScene = fadeScene;
            instance.m_Color = setColor;
            instance.m_FadeOutFlg = true;
        }

    }
}
