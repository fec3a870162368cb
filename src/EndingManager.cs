/*
 * Plays an ending as text rows from the sheet named "Ending" plus the ending ID, one row per tap.
 * Each step lowers the label's alpha to 0 under isFadeIn, swaps in the next row, then raises the
 * alpha back to 1 under isFadeOut and advances count. The Blinking prompt shows only while the
 * text is at rest. After the last row, one more tap lowers the alpha and leaves for a scene chosen
 * by where the ending was opened from.
 */
using UnityEngine;

public class EndingManager : MonoBehaviour
{
    [SerializeField] private UILabel m_Label;
    [SerializeField] private OtherTexts m_Excel;
    private System.Collections.Generic.List<OtherTexts.Param> m_ExcelData;
    [SerializeField] private UISprite m_EndingStill;
    [SerializeField] private UIAtlas m_StillAtlas;
    [SerializeField] private GameObject m_BackButton;
    [SerializeField] private Blinking m_Bliking;

    //エンディングのテキスト進行カウント
    private int count;

    //テキスト受け取りバッファ
    private string m_StrBuf = string.Empty;

    //フェードインフラグ
    private bool isFadeIn = false;

    //フェードアウトフラグ
    private bool isFadeOut = false;

    //ループ終了フラグ
    private bool isEnd = false;

    //一応上げておいた方がよさそう
    private float fadeSpeed = 2.5f;

    //フォントカラー
    private UIWidget m_LabelWidget;
    private UIWidget m_StillWidget;
    private Color m_Color;

    //初回時のみfadeOutを起こす
    private bool isFirst = true;

	// Use this for initialization
	void Start ()
    {
		if(GameManager.IsSeeFromPicture())
        {
            m_BackButton.SetActive(true);
        }
        m_Label.text = "";

		string sheetName = "Ending" + GameManager.GetEndingId();
		// Find returns null when no sheet has this name, so a missing sheet throws here.
		m_ExcelData = m_Excel.sheets.Find(i => i.name == sheetName).list;

        m_EndingStill.enabled = false;
        m_LabelWidget = m_Label.GetComponent<UIWidget>();
        m_StillWidget = m_EndingStill.GetComponent<UIWidget>();
        // The working colour starts from the label's own, so later alpha changes keep its RGB.
        m_Color = m_LabelWidget.color;
    }
	
	// Update is called once per frame
	void Update ()
    {
	    // On the first frame isFirst acts as a tap, so the first row appears without input. After
	    // that, taps are ignored while either alpha phase is running.
	    if(Input.GetMouseButtonDown(0) || isFirst)
        {
            //フェード終了受付中
            if (!isFadeIn && !isFadeOut)
            {
                //エンディングフェード開始
                if (count < m_ExcelData.Count)
                {
                    isFadeIn = true;
                    if( isFirst)
                    {
                        isFirst = false;
                    }
                }
                //最後まで来たら
                else
                {
                    isEnd = true;
                    isFadeIn = true;
                }
            }
        }
        //フェードイン開始
        if(isFadeIn)
        {
            m_Bliking.SetActive(false);

            // At 2.5 per second, a full change from 1 to 0 takes 0.4 s.
            m_Color.a -= fadeSpeed * Time.deltaTime;
            m_LabelWidget.color = m_Color;
            if (m_EndingStill.enabled)
            {
                m_StillWidget.color = m_Color;
            }

            //文章のフェードイン終了
            if (m_Color.a <= 0)
            {
                m_Color.a = 0;
                //二回目終了ならゲームに戻る
                if (isEnd)
                {
                    // From the picture book it goes back there; ending 1 goes back to the game,
                    // and any other ending goes to the title.
                    if (GameManager.IsSeeFromPicture())
                    {
                        Fade.FadeOut(0.04f, "PictureBook", Color.black);
                    }
                    else if (GameManager.GetEndingId() == 1)
                    {
                        Fade.FadeOut(0.04f, "Game", Color.black);
                    }
                    else
                    {
                        Fade.FadeOut(0.04f, "Title", Color.black);
                    }

                    GameManager.ResetEnvironment();
                }
                //フェードアウトへ移る
                else
                {
                    m_StrBuf = m_ExcelData[count].text;
                    // A row containing "<still>" names a sprite in m_StillAtlas once the tag is
                    // removed. The still is sized to that sprite's outer rect and the label gets
                    // empty text, so only the picture shows.
                    if (m_StrBuf.Contains("<still>"))
                    {
                        m_StrBuf = m_StrBuf.Replace("<still>", string.Empty);
                        m_EndingStill.transform.localScale = new Vector3(m_StillAtlas.GetSprite(m_StrBuf).outer.width,
                                                                        m_StillAtlas.GetSprite(m_StrBuf).outer.height);
                        m_EndingStill.spriteName = m_StrBuf;
                        m_StrBuf = string.Empty;
                        m_EndingStill.enabled = true;
                    }
                    else
                    {
                        m_EndingStill.enabled = false;
                    }
                    m_Label.text = m_StrBuf;
                    isFadeIn = false;
                    isFadeOut = true;
                }
            }
        }
        //フェードアウト開始
        else if(isFadeOut)
        {
            m_Color.a += fadeSpeed * Time.deltaTime;
            m_LabelWidget.color = m_Color;
            if (m_EndingStill.enabled)
            {
                m_StillWidget.color = m_Color;
            }

            //文章のフェードアウト終了
            if (m_Color.a >= 1)
            {
                m_Color.a = 1;
                isFadeOut = false;
                // count moves on only once the row is fully shown, so the next tap reads the
                // following row.
                count++;

                m_Bliking.SetActive(true);
            }
        }
	}
}
