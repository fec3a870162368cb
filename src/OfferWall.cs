/*
 * Button that, when clicked on Android, creates a controller from the ad SDK and asks it to show
 * the offer wall over the current activity. On iOS it only logs, and Awake does nothing on any
 * system.
 */
using UnityEngine;

//EGクラス
public class OfferWall : MonoBehaviour {

    void Awake()
    {
        if(SystemInfo.operatingSystem.Contains("Android"))
        {
        }
        else if (SystemInfo.operatingSystem.Contains("iPhone"))
        {
        }
    }

    void OnClick()
    {
        if(SystemInfo.operatingSystem.Contains("Android"))
        {
            Debug.Log("Android");
		// A new controller and new handles are made on each click; nothing is cached.
		AndroidJavaObject _gfAppController = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity=unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		_gfAppController.Call("show", activity);
        }
        else if (SystemInfo.operatingSystem.Contains("iPhone"))
        {
            Debug.Log("iOS");
            //《Android SDKのみ公開（iOS SDKは非公開）》
        }
    }
}
