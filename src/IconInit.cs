/*
 * Keeps one persistent instance. On Android, this instance binds the ad plugin to the current
 * activity, places an icon ad near the top right of a 640x1136 design screen scaled by RectSet,
 * and loads it. Static methods hide, show or move the icon through the handles this instance
 * holds. The pause handler stops the icon on pause and restarts it on resume. On other systems the
 * plugin is never called.
 */
using UnityEngine;

//バナーの制御
public class IconInit : MonoBehaviour
{
   /// <summary>
   /// Java handles shared by Init, the pause handler and the static methods. invisibleIconAd and
   /// ResetIcon use them as they stand, so Init or visibleIconAd must have set them first.
   /// </summary>
   private AndroidJavaClass plugin;
   private AndroidJavaClass unityPlayer;
   private AndroidJavaObject activity;

	private AndroidJavaClass Wplugin;
	private AndroidJavaClass WunityPlayer;
	private AndroidJavaObject Wactivity;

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
	
	void Awake()
	{
	  // Only the first instance registers, survives scene loads and runs Init.
	  if (mInstance == null)
	  {
	    mInstance = this;
	    DontDestroyOnLoad(gameObject);
	    Init();
	  }
	}

    /// <summary>
    /// はじめにアイコンの再生と表示
    /// </summary>
	void Init()
	{
        if (SystemInfo.operatingSystem.Contains("Android"))
        {
		plugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
	    unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    activity=unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        plugin.CallStatic("initIconAd",activity);
		// Sets RectSet's scale and offset for a 640x1136 layout, which needs a RectSet in the
		// scene. Example: on a 768x1024 screen the scale is about 0.901 and the x offset about
		// 95.5 pixels.
		RectSet.Calc(640, 1136, false);
		UnityEngine.Rect designRect = new Rect(500, 30, 128, 128); // 右上

		UnityEngine.Rect screenRect = RectSet.GetRect(designRect);
		// In that example the design rect becomes about x 546, y 27, 115 pixels square, truncated
		// to int here.
		plugin.CallStatic("setIconAd",activity, (int)screenRect.width, (int)screenRect.height, (int)screenRect.x,(int)screenRect.y);
		plugin.CallStatic("loadIconAd",activity);
        }
	}

    /// <summary>
    /// ゲーム復帰時のフラグ
    /// </summary>
    /// <param name="pauseStatus">Pause status.</param>
	void OnApplicationPause(bool pauseStatus)
	{
        if(SystemInfo.operatingSystem.Contains("Android"))
        {
		Debug.Log("Android");
	    if(!pauseStatus)
	    {
			unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity=unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			plugin=new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
			plugin.CallStatic("activateGF",activity,false,true,true);
	    }

		// Pausing uses the handles set by Init or an earlier resume; a copy that had neither
		// leaves the stop to the instance that ran Init.
		if (pauseStatus) {
			if (plugin != null) plugin.CallStatic("stopIconAd",activity);
		} else {
			// On resume the handles are fetched again and activateGF runs a second time, now with
			// its last flag false, before the icon restarts.
			unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity=unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			plugin=new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
			plugin.CallStatic("activateGF",activity,false,true,false);
			plugin.CallStatic("startIconAd",activity);
		}
        }
        else if(SystemInfo.operatingSystem.Contains("iPhone"))
        {
        }
	}

	//薬品投与中は非表示
	public static void invisibleIconAd()
	{
        if(SystemInfo.operatingSystem.Contains("Android"))
        {
		    instance.plugin.CallStatic("invisibleIconAd",instance.activity);
        }
        else if(SystemInfo.operatingSystem.Contains("iPhone"))
        {
        }
	}

	public static void visibleIconAd()
	{
        if(SystemInfo.operatingSystem.Contains("Android"))
        {
            // Rebuilds the handles before use, so this works even when the stored ones were never
            // set.
            instance.plugin= new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		    instance.unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    instance.activity=instance.unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		    instance.plugin.CallStatic("visibleIconAd",instance.activity);
        }
        else if(SystemInfo.operatingSystem.Contains("iPhone"))
        {
        }
	}

	public static void ResetIcon()
	{
		if(SystemInfo.operatingSystem.Contains("Android"))
        {
		    // Raw pixel values not scaled by RectSet; the three calls share size and y and step x
		    // by 135.
		    instance.plugin.CallStatic("setIconAd",instance.activity, 150,  150,  80,  900);
		    instance.plugin.CallStatic("setIconAd",instance.activity, 150,  150,  215,  900);
		    instance.plugin.CallStatic("setIconAd",instance.activity, 150,  150,  350,  900);

		    instance.plugin.CallStatic("visibleIconAd",instance.activity);
        }
        else if(SystemInfo.operatingSystem.Contains("iPhone"))
        {
        }
	}
}
