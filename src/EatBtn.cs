/*
 * Feeds the character on click. In the PictureDetail scene only the eat pose and sound play.
 * Elsewhere it needs a feed item, a gauge below 1 and no running event; it then spends one feed,
 * refreshes the feed label and calls CharaManager.AddEvolve(false).
 */
using UnityEngine;

//給餌クラス
public class EatBtn : MonoBehaviour
{
    void OnClick()
    {
        //図鑑から見ている時
        if (Application.loadedLevelName.Equals("PictureDetail"))
        {
            CharaManager.SetCharaMode("Eat");
            CharaEat.SpriteChange();
            Singleton<SoundPlayer>.instance.PlaySE("SE_Eat");
        }
        //フィード数の確認（フィード可能なとき）
        else if (DBHandler.GetFeedNum() > 0 &&
		         DBHandler.GetEvolveGauge() < 1.0f &&
		         !CharaManager.IsDuringEvent() &&
		         DBHandler.GetEvolveGauge() < 1.0f)
        {
            CharaManager.SetCharaMode("Eat");
            CharaEat.SpriteChange(); //画像に直で変更
            DBHandler.SubFeedNum();
            FeedNumView.LabelUpdate();
            CharaManager.AddEvolve(false);
            Singleton<SoundPlayer>.instance.PlaySE("SE_Eat");
        }
    }
}
