/*
 * Shows the talk percentage from DBHandler for the current character on a static label set in
 * Start, so ChangePercent can be called from elsewhere once Start has run.
 */
using UnityEngine;

public class TalkPercent : MonoBehaviour
{
    private static UILabel s_TalkPercentLabel = null;

	// Use this for initialization
	void Start ()
    {
        s_TalkPercentLabel = GetComponent<UILabel>();
        ChangePercent();
	}

    //皿に甘えるトークが出た回数÷トーク全体数（40％以上表示しないように）
    public static void ChangePercent()
    {
        //現在のキャラの番地
        int id = CharaManager.GetCharaID();

        //キャラ毎のトークの総数（マグ用に一文追加）
        int size = 0;

        //マグ孵化前は固定
        if (!DBHandler.IsEndingGet(1) || !DBHandler.IsCharaGet(id + 100))
        {
            // The total stays 25 unless ending 1 is unlocked and the character ID plus 100 is
            // held; in that case TalkManager gives the size.
            size = 25;
        }
        else
        {
            size = TalkManager.getTalkSize(id);
        }
        
        // The cast truncates, so 39.9 shows as "39%".
        s_TalkPercentLabel.text = (int)DBHandler.GetTalkPercent(id , size) + "%";
    }
}
