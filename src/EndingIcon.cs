/*
 * Sets up one ending button in the book from the digit ending its object name. An unlocked ending
 * shows "book_endbutton_" plus its ID and, on click, opens the Ending scene marked as seen from
 * the book.
 */
using UnityEngine;

//図鑑のアイコン管理クラス
public class EndingIcon : MonoBehaviour
{
    //自分のidと件数取得
    private int m_EndingID;

    //クリック可能か
    private bool m_Clickable;

	// Use this for initialization
	void Start ()
    {
        //自分の名前の最後に番号を入れておく（assetsでつける）
        m_EndingID = int.Parse(name.Substring(name.Length - 1));
        // Only the last character of the name is parsed, so IDs run 0 to 9.
        UISprite icon = GetComponent<UISprite>();
        string sprite;

        //つけた番号のIDが獲得されていなかったら
        //取得済みならシーン遷移ができるようにする
        if (DBHandler.IsEndingGet(m_EndingID))
        {
            sprite = "book_endbutton_" + m_EndingID;

            //表示を変更する
            icon.spriteName = sprite;
            m_Clickable = true;
        }
        else if(m_EndingID == 4)
        {
            // Ending 4 stays hidden until it is unlocked, while any other locked ending shows the
            // locked sprite with its ButtonAction off.
            icon.enabled = false;
        }
        else
        {
            sprite = "book_endbutton1";

            //表示を変更する
            icon.spriteName = sprite;

            //ボタンアクションをOFF
            ButtonAction action = GetComponent<ButtonAction>();
            action.enabled = false;
        }
    }

    void OnClick()
    {
        if (m_Clickable)
        {
            //取得済みのキャラの場合はキャラ情報を表示
            //スタートにキャラIDを送る
            GameManager.SetEndingId(m_EndingID);
            GameManager.SetIsSeeFromPicture();

            //画面遷移
            Fade.FadeOut(0.04f, "Ending", Color.black);
            Singleton<SoundPlayer>.instance.PlaySE("SE_Btn");
        }
    }
}
