/*
 * Sets up one picture-book icon from the digit at the end of its object name. A collected
 * character gets its own sprite and opens the PictureDetail scene on click; any other character
 * shows the secret sprite and has its ButtonAction turned off.
 */
using UnityEngine;

//図鑑のアイコン管理クラス
public class BookIcon : MonoBehaviour
{
    //自分のidと件数取得
    private int m_CharaID;

    //クリック可能か
    private bool m_Clickable;

	// Use this for initialization
	void Start ()
    {
        //自分の名前の最後に番号を入れておく（assetsでつける）
        m_CharaID = int.Parse(name.Substring(name.Length - 1));
        // Only the last character of the name is parsed, so IDs run 0 to 9, and a name that
        // doesn't end in a digit throws.
        UISprite icon = GetComponent<UISprite>();
        string sprite;

        //つけた番号のIDが獲得されていなかったら
        //取得済みならシーン遷移ができるようにする
        if (DBHandler.IsCharaGet(m_CharaID))
        {
            //真クリ後、模したような表示にする
            if(m_CharaID == 0 && DBHandler.IsEndingGet(1))
            {
                // Once ending 1 is unlocked, character 0 is shown with the alternate sprite and
                // carried as ID 9.
                m_CharaID = 9;
                sprite = "diary_chara01_2";
            }
            else
            {
                // For example, ID 2 gives "diary_chara03".
                sprite = "diary_chara0" + (m_CharaID + 1);
            }

            //表示を変更する
            icon.spriteName = sprite;
            m_Clickable = true;
        }
        else
        {
            sprite = "diary_secret";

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
            if (m_CharaID == 9)
            {
                // Random.Range with ints leaves out 99, so the result is 0 to 98. Only 48 and 49
                // pass, a 2 in 99 chance of sending 0 instead of 9, and the field then keeps 0 for
                // later clicks.
                int rndNum = Random.Range(0, 99);
                if (48 <= rndNum && 50 > rndNum)
                {
                    m_CharaID = 0;
                }
            }
            GameManager.SetDetailCharaId(m_CharaID);

            //画面遷移
            Fade.FadeOut(0.04f, "PictureDetail", Color.black);
            Singleton<SoundPlayer>.instance.PlaySE("SE_Btn");
        }
    }
}
