/*
 * Title-scene helper that, on Android, fetches the current activity and activates the ad plugin on
 * wake and again on every resume from pause. Pausing does nothing, and other systems skip it all.
 */
using UnityEngine;

//タイトルのバナー制御
public class StageInit : MonoBehaviour
{
    private AndroidJavaClass plugin;
    private AndroidJavaClass unityPlayer;
    private AndroidJavaObject activity;
	// Use this for initialization
	void Awake ()
	{
        if(SystemInfo.operatingSystem.Contains("Android"))
        {
	    unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    activity=unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	    plugin=new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
	    plugin.CallStatic("activateGF",activity,false,true,true);
        }
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
        if(SystemInfo.operatingSystem.Contains("Android"))
        {
	        if(!pauseStatus)
	    {
			// Handles are fetched again rather than reused from Awake.
			unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity=unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			plugin=new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
			plugin.CallStatic("activateGF",activity,false,true,true);
	    }
        }
	}
}
