/*
 * Places a shadow sprite under the character, with the width and drop for each character set in
 * ShadowInit. setCharaID stores the ID in static fields and raises s_InitFlag so that the next
 * Update reruns ShadowInit. Update then keeps the shadow under the character for IDs 1 to 8 and
 * flips its side for IDs 1 and 5. For ID 7 it hides the shadow while the drug sprite shows.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    //初期化フラグ
    private static bool s_InitFlag = false;

    /// <summary>
    /// This is static so setShadowActive can reach it; it holds the sprite from the last Start.
    /// </summary>
    private static UISprite s_ShadowSprite;
    [SerializeField] private GameObject m_CharaObj;
    private int m_ShadowPosX;
    private int m_ShadowPosY;
    private int m_ShadowMoveSize;
    private UISprite m_Sprite;  //キャラのSprite

    /// <summary>
    /// The width carries over between inits: cases 4, 5, 7, 8 and 9 keep whatever width the
    /// previous init set, 136 the first time.
    /// </summary>
    private int m_ScaleValueX = 136;
    private int m_ScaleValueY = 76;

    private static int s_CharaID = 0;

    void Start()
    {
        s_ShadowSprite = GetComponent<UISprite>();
        ShadowInit();
    }

    void Update()
    {
        if (s_InitFlag)
        {
            ShadowInit();
        }

        if (s_CharaID == 7)
        {
            if (m_Sprite.spriteName.Contains("chara08_drug"))
            {
                if (s_ShadowSprite.enabled)
                {
                    s_ShadowSprite.enabled = false;
                }
            }
            else
            {
                if (!s_ShadowSprite.enabled)
                {
                    s_ShadowSprite.enabled = true;
                }
            }
        }

        //鼠かモルモットの場合
        if (s_CharaID == 1 || s_CharaID == 5)
        {
            // Compares the quaternion's y part, which is 0 when the character isn't turned about
            // Y; a turned character gets the shadow on the other side by the same amount.
            if (m_CharaObj.transform.localRotation.y == 0)
            {
                m_ShadowPosX = m_ShadowMoveSize;
            }
            else
            {
                m_ShadowPosX = -m_ShadowMoveSize;
            }
        }

        //キャラの動きと連動
        if (s_CharaID>= 1 && s_CharaID<=8)
        {
            // IDs 0 and 9 keep the position ShadowInit gave them.
            transform.localPosition = new Vector3(m_CharaObj.transform.localPosition.x + m_ShadowPosX, m_CharaObj.transform.localPosition.y - m_ShadowPosY);
        }
    }

    public void ShadowInit()
    {
        m_ShadowPosX = 0;

        switch (s_CharaID)
        {
            case 0:
                m_ScaleValueX = 200;
                m_ShadowPosY = 140;
                break;

            case 1:
                m_ScaleValueX = 250;
                m_ShadowMoveSize = 50;
                m_ShadowPosY = 100;
                break;

            case 2:
                m_ScaleValueX = 200;
                m_ShadowPosY = 120;
                break;

            case 3:
                m_ScaleValueX = 250;
                m_ShadowPosY = 120;
                break;

            case 4:
                m_ShadowPosY = 120;
                break;

            case 5:
                m_ShadowMoveSize = 30;
                m_ShadowPosY = 140;
                break;

            case 6:
                m_ScaleValueX = 200;
                m_ShadowPosY = 150;
                break;

            case 7:
                m_ShadowPosY = 170;
                // Only ID 7 needs the character sprite, which Update reads for the drug check.
                m_Sprite = m_CharaObj.GetComponent<UISprite>();
                break;

            case 8:
                m_ShadowPosY = 190;
                break;

            case 9:
                m_ShadowPosY = 140;
                break;
        }

        transform.localScale = new Vector3(m_ScaleValueX, m_ScaleValueY);
        // For example, ID 1 gives a 250 by 76 shadow 100 units below the character.
        transform.localPosition = new Vector3(m_CharaObj.transform.localPosition.x, m_CharaObj.transform.localPosition.y - m_ShadowPosY);

        s_InitFlag = false;
    }

    public static void setCharaID(int id)
    {
        s_CharaID = id;
        s_InitFlag = true;
    }

    public static void setShadowActive(bool flag)
    {
        s_ShadowSprite.enabled = flag;
    }
}
