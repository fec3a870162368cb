/*
 * Static entry point that, on Android, creates fresh Java handles on each call, sets the popup
 * probability and loads a popup ad. AdvertisementInit calls it when Title wakes and on resume in
 * several scenes.
 */
using UnityEngine;

//バナーの制御
public class WallInit : MonoBehaviour
{

    public static IconInit mInstance = null;
    static IconInit instance
    {
        get
        {
            if (mInstance == null)
            {

                mInstance = FindObjectOfType(typeof(IconInit)) as IconInit;
            }
            return mInstance;
        }
    }

	public static void visibleWall()
	{
        if (SystemInfo.operatingSystem.Contains("Android"))
        {
		    AndroidJavaClass plugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject activity=unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		    plugin.CallStatic("setPopupProbability",3); // ポップアップ広告が呼ばれる確率を変えたい場合は数字を変更する
		    // No stored state is used, so this works without a WallInit object in the scene.
		    plugin.CallStatic("loadPopupAd",activity,"Main Camera");
        }
	}
}
