/*
 * Does the ad setup for each scene. On wake it loads the ad prefab if no IconInit exists yet. It
 * then shows the icon ad in Game, PictureDetail and Feed, or hides it and shows the wall in Title.
 * Each time the app resumes from pause, it shows the wall again in the listed scenes. Other scenes
 * leave the ads as they were.
 */
using UnityEngine;

//バナーの制御
public class AdvertisementInit : MonoBehaviour
{

	void Awake()
	{
		if(FindObjectOfType( typeof (IconInit)) == null)
	    {
			Instantiate(Resources.Load("Prefabs/Common/Advertisement"));
	    }

        string name = Application.loadedLevelName;

        switch (name)
        {
            case "Game":
			case "PictureDetail":
			case "Feed":
                IconInit.visibleIconAd();
                break;
            case "Title":
                IconInit.invisibleIconAd();
                WallInit.visibleWall();
                break;
        }
	}

	/// <summary>
	/// ゲーム復帰時のフラグ
	/// </summary>
	/// <param name="pauseStatus">Pause status.</param>
	void OnApplicationPause(bool pauseStatus)
	{
        if (!pauseStatus)
        {
            //復帰ごとにループ表示する必要がある単一サイズサーバーはここでwall側呼び出し
            //ただし復帰のたび表示すると毎回onDisplayMovieするんで
            //特定状態に絞ってwallを出す
            string name = Application.loadedLevelName;

            switch (name)
            {
                case "Game":
                case "PictureDetail":
                case "Title":
				case"PictureBook":
				case"Feed":
                    WallInit.visibleWall();
                    break;
            }
        }
	}

}
