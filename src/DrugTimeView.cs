/*
 * Counts down to the next syringe while fewer than three are held. m_NextCreateTime holds the
 * seconds already spent in the current hour (0 to 3599). Start or Init loads it from DBHandler and
 * adds the time away that SetCreateTime stored, which InjectionManager's Awake sets before any
 * Start runs. Update adds one for each real second, grants a syringe at 3600 and saves the count.
 * The quit and pause handlers save it as well. At three syringes the label is blanked.
 */
using UnityEngine;

//材料個数タイム表示クラス
public class DrugTimeView : MonoBehaviour
{
    //時間ラベル
    private UILabel m_Label;

    //DrugManager側からセットされるサボってた時間（分）
    private int m_PassageTime;

    //次の材料生成時間　再起動しても持続させる必要があるため、これを保存しておく
    //分秒で計算する
    //→（分＊60）＋秒　で経過秒数になる
    private int m_NextCreateTime;

    //１秒に一回時間更新
    private float m_CountTime;

    //静的化対象クラス
    private static DrugTimeView mInstance = null;

    //インスタンス
    private static DrugTimeView instance
    {
        get
        {
            //フィールド変数nullチェック
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(DrugTimeView)) as DrugTimeView;
            }
            //インスタンスを返す
            return mInstance;
        }
    }

    void Start()
    {
        mInstance = this;
        m_Label = GetComponent<UILabel>();
		m_CountTime = 0;
        //注射器の数
        int num = DBHandler.GetDrugNum();

        // The cap is 3: below it the timer runs, and at the cap only the label is cleared.
        if (num < 3)
        {
            //現在設定されているランド消去時間を取得し、今回の経過時間をプラス
            m_NextCreateTime = DBHandler.GetNextDrugTime();    //生成まで残り秒数記録
            // For example, 3000 saved plus 1200 seconds away gives 4200. The loop leaves 600, and
            // one syringe is added however many hours were wrapped.
            m_NextCreateTime += m_PassageTime;

            //一時間を超えた場合、終了
            if (m_NextCreateTime >= 3600)
            {
                while (m_NextCreateTime >= 3600)
                {
                    m_NextCreateTime -= 3600;   //次の生成時間をセットする
                }
                DBHandler.AddDrugNum();   //ここで１増えていないといけない
                DrugNumView.LabelUpdate();
            }
            LabelUpdate();
        }
        else //満タンだった場合表示消去
        {
            m_Label.text = "";
        }
    }

    void Update()
    {
        // Counts once per real second while below the cap, and saves progress each tick so a
        // restart, and InjectionManager's hour, go on from it.
        if (DBHandler.GetDrugNum() != 3)
        {
            m_CountTime += Time.deltaTime;
            if (m_CountTime >= 1.0f)
            {
                m_CountTime = 0;
                m_NextCreateTime++;
                if (m_NextCreateTime >= 3600)
                {
                    // Per-second counting reaches exactly 3600, so the count resets to 0.
                    m_NextCreateTime = 0;
                    DBHandler.AddDrugNum();
                    DrugNumView.LabelUpdate();
                }
                LabelUpdate();

                DBHandler.SetNextDrugTime(m_NextCreateTime);
                DBHandler.SetDrugTime(m_NextCreateTime);
            }
        }
        else //満タンだった場合表示消去
        {
            m_Label.text = "";
        }
    }

    private void LabelUpdate()
    {
        // The label shows the time left: 59 - min minutes and 59 - sec seconds, zero-padded below
        // 10. For example, 125 seconds spent gives min 2, sec 5 and "57:54", and 3000 gives
        // "09:59".
        int min = m_NextCreateTime / 60;
        string str_min;

        if (min > 49)
        {
            str_min = "0" + (59 - min);
        }
        else
        {
            str_min = "" + (59 - min);
        }

        int sec = m_NextCreateTime - (min * 60);
        string str_sec;

        if (sec > 49)
        {
            str_sec = "0" + (59 - sec);
        }
        else
        {
            str_sec = "" + (59 - sec);
        }

        m_Label.text = str_min + ":" + str_sec;
    }

    //サボってた時間をセット（注射器ム）
    public static void SetCreateTime(int time)
    {
        instance.m_PassageTime = time;
    }

    /// <summary>
    /// Repeats Start's load on the existing instance; InjectionManager calls it after it resets or
    /// resumes the timer.
    /// </summary>
    public static void Init()
    {
        int num = DBHandler.GetDrugNum();
        instance.m_Label = instance.GetComponent<UILabel>();

        if (num < 3)
        {
            //現在設定されているランド消去時間を取得し、今回の経過時間をプラス
            instance.m_NextCreateTime = DBHandler.GetNextDrugTime();    //生成まで残り秒数記録
            instance.m_NextCreateTime += instance.m_PassageTime;

            //一時間を超えた場合、終了
            if (instance.m_NextCreateTime >= 3600)
            {
                while (instance.m_NextCreateTime >= 3600)
                {
                    instance.m_NextCreateTime -= 3600;   //次の生成時間をセットする
                }
                DBHandler.AddDrugNum();   //ここで１増えていないといけない
                DrugNumView.LabelUpdate();
            }
            instance.LabelUpdate();
        }
        else //満タンだった場合表示消去
        {
            instance.m_Label.text = "";
        }
    }

    void OnApplicationQuit()
    {
        // Only the seconds into the hour are saved here; InjectionManager saves the timestamp.
        DBHandler.SetNextDrugTime(m_NextCreateTime);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            DBHandler.SetNextDrugTime(m_NextCreateTime);
        }
    }
}
