/*
 * Keeps one GameManager alive across scene loads and offers static getters and setters for values
 * handed between scenes: ending id, detail character id, event id, and the picture and evolve
 * flags. Update watches the loaded scene name so that leaving the Game scene stamps the drug time.
 * On Android it turns a held Escape into a single quit request. WaitAction runs a callback after a
 * delay on this persistent object's coroutines.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    UICamera mainCamera;
    private int m_EndingId = 1;
    private int m_DetailCharaId;
    private bool m_IsSeeFromPicture;
    private int m_EventId;
    private bool m_IsEvolveOn;
    string m_SceneName = string.Empty;
    private bool m_IsAppQuit = false;

    //ゲームマネージャーコンポーネントを持ったゲームオブジェクトをキャッシュ
    static GameManager mInstance = null;

    //ゲームマネージャーコンポーネントを持ったゲームオブジェクトをゲットするメソッド
    static GameManager instance
    {
        get
        {
            // The lookup happens lazily, like Fade's; with no GameManager present it gives null,
            // and every static accessor would throw.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }

            return mInstance;
        }
    }

    void Awake()
    {
        // Only the first instance registers itself and is kept across loads; a later copy does not
        // replace mInstance.
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(mInstance);

            Application.targetFrameRate = 60;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // m_SceneName starts empty, so the first frame only records the scene. Leaving a scene
        // named Game stamps the drug time with passTime 0.
        if (m_SceneName != Application.loadedLevelName)
        {
            if (m_SceneName == "Game")
            {
                DBHandler.SetDrugTime();
            }
            m_SceneName = Application.loadedLevelName;

        }
        if (SystemInfo.operatingSystem.Contains("Android"))
        {
            if (Input.GetKey(KeyCode.Escape) == true)
            {
                // m_IsAppQuit stays set while Escape is held, so ApplicationQuit is called once
                // per press; releasing the key rearms it.
                if (m_IsAppQuit == false)
                {
                    NativePlugin.ApplicationQuit();
                    m_IsAppQuit = true;
                }
            }
            else
            {
                if (m_IsAppQuit == true)
                {
                    m_IsAppQuit = false;
                }
            }

        }
    }
    public static void WaitAction(float waitTime, System.Action act)
    {
        // The coroutine runs on the persistent instance, so the delay carries on across scene
        // loads.
        instance.StartCoroutine(WaitTime(waitTime, act));
    }
    private static IEnumerator WaitTime(float waitTime, System.Action act)
    {
        yield return new WaitForSeconds(waitTime);
        act();
    }
    public static void SetDetailCharaId(int charaID)
    {
        instance.m_DetailCharaId = charaID;
    }
    public static void SetEndingId(int endingId)
    {
        instance.m_EndingId = endingId;
    }
    public static void SetIsSeeFromPicture()
    {
        instance.m_IsSeeFromPicture = true;
    }
    public static void SetEventId(int eventId)
    {
        instance.m_EventId = eventId;
    }
    public static void SetIsEvolveOn(bool evolveFlag)
    {
        instance.m_IsEvolveOn = evolveFlag;
    }
    public static int GetDetailCharaId()
    {
        return instance.m_DetailCharaId;
    }
    public static int GetEndingId()
    {
        return instance.m_EndingId;
    }
    public static bool IsSeeFromPicture()
    {
        return instance.m_IsSeeFromPicture;
    }
    public static int GetEventId()
    {
        return instance.m_EventId;
    }
    public static bool IsEvolveOn()
    {
        return instance.m_IsEvolveOn;
    }
    public static void ResetEnvironment()
    {
        // m_IsEvolveOn is left as it is, and m_EndingId returns to its starting value of 1.
        instance.m_DetailCharaId = 0;
        instance.m_EndingId = 1;
        instance.m_IsSeeFromPicture = false;
        instance.m_EventId = 0;
    }
    void Die()
    {
        // mInstance is cleared first, so the instance getter searches again instead of returning
        // the object being destroyed.
        mInstance = null;

        //ゲームオブジェクトごと破壊
        Destroy(this.gameObject);
    }
    void OnApplicationQuit()
    {
        Die();
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {

        }
    }

}
