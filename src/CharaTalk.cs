/*
 * Animates the character's talk pose. A tap, when no event is running, moves TalkManager to its
 * next talk, sets the "Talk" mode and shows the first frame. Update then swaps between the two
 * talk sprites every 0.2 s for as long as CharaManager stays in that mode. Init must be called
 * first with the character table, since both paths read the sprite list it builds.
 */
using UnityEngine;
using System.Collections.Generic;  //リスト用

//「はなしかける」用スクリプト
public class CharaTalk : MonoBehaviour
{
    //画像管理
    private UISprite m_Sprite;
    //リストを使ってスプライトを管理する
    private List<string> m_SpriteList;
    private float m_Count;

    private static CharaTalk mInstance = null;
    /// <summary>
    /// FindObjectOfType is only needed when the static Init runs before Start has stored this
    /// instance.
    /// </summary>
    private static CharaTalk instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(CharaTalk)) as CharaTalk;
            }
            return mInstance;
        }
    }

    void Start()
    {
        mInstance = this;
    }

    void Update()
    {
        if (CharaManager.GetCharaMode() == "Talk")
        {
            SpriteAnimation();
        }
    }

    //タップしたらトークに入る
	//キャラをタップしてね！
	void OnClick()
    {
        if (CharaManager.IsDuringEvent())
        {
            return;
        }
        TalkManager.NextTalkSet();
        //トーキングモードにする
        CharaManager.SetCharaMode("Talk");
        SpriteChange();
        // Resetting the timer holds the first frame for a full 0.2 s.
        m_Count = 0;
    }

    public static void Init(List<CharaData.Param> charaData, int charaID)
    {
        //取得
        instance.m_Sprite = instance.GetComponent<UISprite>();
        //のちの処理がしやすいようにリストへ格納
        instance.m_SpriteList = new List<string>();
        instance.m_SpriteList.Add(charaData[charaID].Talk_Sprite01);
        instance.m_SpriteList.Add(charaData[charaID].Talk_Sprite02);

        instance.m_Count = 0;
    }

    private void SpriteChange()
    {
        m_Sprite.spriteName = m_SpriteList[0];
    }

    private void SpriteAnimation()
    {
        m_Count += Time.deltaTime;
        if (m_Count >= 0.2f)  //0.2秒ごとに画像変更
        {
            if (m_Sprite.spriteName == m_SpriteList[0])
            {
                m_Sprite.spriteName = m_SpriteList[1];
            }
            else
            {
                m_Sprite.spriteName = m_SpriteList[0];
            }

            // The timer goes back to 0 rather than having 0.2 subtracted, which drops the
            // overshoot, so each frame lasts at least 0.2 s.
            m_Count = 0;
        }
    }
}
