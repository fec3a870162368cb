/*
 * Animates the character's sitting pose. Init, given the character table, stores the two wait
 * sprites and scales the object. Update swaps the frames every 0.2 s while CharaManager is in
 * "Wait" mode, and the static SpriteChange jumps straight to the first frame. Init has to run
 * before either reads the list.
 */
using UnityEngine;
using System.Collections.Generic;   //リスト用

//「おすわり」用スクリプト
public class CharaWait : MonoBehaviour
{
    //画像管理（スクリプトが付いているゲームオブジェクトにUISpriteを適用する）
    private UISprite m_Sprite;
    //リストを使ってスプライトを管理する
    private List<string> m_SpriteList;
    private float m_Count;

    private static CharaWait mInstance = null;
    private static CharaWait instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(CharaWait)) as CharaWait;
            }
            return mInstance;
        }
    }

    void Start()
    {
        // An instance the instance property has already found is kept.
        if(mInstance == null)
        {
            mInstance = this;
        }
    }

    void Update()
    {
        if(CharaManager.GetCharaMode() == "Wait")
        {
            SpriteAnimation();
        }
    }

    /// <summary>
    /// Builds the two-frame list and scales the object to the table's SizeX and SizeY; the
    /// two-argument Vector3 leaves z at 0.
    /// </summary>
    public static void Init(List<CharaData.Param> charaData, int charaID)
    {
        //取得
        instance.m_Sprite = instance.GetComponent<UISprite>();
        //のちの処理がしやすいようにリストへ格納
        instance.m_SpriteList = new List<string>();
        instance.m_SpriteList.Add(charaData[charaID].Wait_Sprite01);
        instance.m_SpriteList.Add(charaData[charaID].Wait_Sprite02);

        instance.m_Count = 0;
        //キャラはみ出し防止
        instance.transform.localScale = new Vector3(charaData[charaID].SizeX, charaData[charaID].SizeY);
    }

    //画像を強制的に変更
    public static void SpriteChange()
    {
        // Shows the first frame at once, and Update animates on from it only while the mode is
        // "Wait".
        instance.m_Sprite.spriteName = instance.m_SpriteList[0];
    }

    private void SpriteAnimation()
    {
        m_Count += Time.deltaTime;
        if (m_Count>=0.2f)  //0.2秒ごとに画像変更
        {
            if (m_Sprite.spriteName == m_SpriteList[0])
            {
                m_Sprite.spriteName = m_SpriteList[1];
            }
            else
            {
                m_Sprite.spriteName = m_SpriteList[0];
            }

            m_Count = 0;
        }
    }
}
