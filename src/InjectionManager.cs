/*
 * Grants syringes by wall-clock time. A timestamp saved through DBHandler as DateTime ticks is
 * compared with now. On launch and on resume, each full hour away adds a syringe, up to three, and
 * the leftover seconds go to DrugTimeView through SetCreateTime. Update adds one more once an hour
 * has passed since the stored time, and the quit and pause handlers save the timestamp.
 */
using UnityEngine;

//時限式注射器管理クラス
public class InjectionManager : MonoBehaviour
{

    private System.TimeSpan m_TimeSpan;

    void Awake()
    {
        //タップしたことがある場合灰をセットする
        int sub = GetTimeSub();

        //今回の記録と合わせて１時間を超えている場合継続
        int num = sub / 3600;
        // The count is capped at 3, and reaching the cap also resets the saved seconds into the
        // hour to 0.
        if (num >= 3)
        {
            num = 3;
            DBHandler.SetNextDrugTime(0);
        }

        if (sub < 3600)
        {
            DrugTimeView.SetCreateTime(GetTimeSub());
        }
        else
        {
            // For example, 9000 s away gives num 2 and leaves 1800, which DrugTimeView adds to its
            // saved seconds.
            while (sub > 3600)
            {
                sub -= 3600;
            }

            DrugTimeView.SetCreateTime(sub);
        }

        for (var i = 0; i < num; i++)
        {
            DBHandler.AddDrugNum();
        }

        //今回のアプリ起動時間を保存する
        // Set back by the part of the hour that DrugTimeView goes on from, so Update's hour ends
        // with its own.
        DBHandler.SetDrugTime((DBHandler.GetNextDrugTime() + sub) % 3600);
    }

    void Update()
    {
        //1時間経過、注射器が増える
        if (GetTimeSub() >= 3600)
        {
            // DrugTimeView counts the same hour: it starts again from this syringe and adds none of
            // its own.
            DBHandler.SetNextDrugTime(0);
            DrugTimeView.SetCreateTime(0);
            DrugTimeView.Init();
            DBHandler.AddDrugNum();
            DBHandler.SetDrugTime();
            DrugNumView.LabelUpdate();
        }
    }

    //2つの時間差を返す
    private int GetTimeSub()
    {
        string drugTime = DBHandler.GetDrugTime();
        long ticks = System.Convert.ToInt64(drugTime);
        System.DateTime drugDateTime = new System.DateTime(ticks);

        //今の時間
        m_TimeSpan = System.DateTime.Now.Subtract(drugDateTime);

        // Sums the TimeSpan parts into whole seconds and drops the milliseconds; a stored string
        // that is not a number makes Convert.ToInt64 throw.
        return m_TimeSpan.Seconds + (m_TimeSpan.Minutes * 60) + (m_TimeSpan.Hours * 3600) + (m_TimeSpan.Days * 86400); 
    }

    void OnApplicationQuit()
    {
        DBHandler.SetDrugTime();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Pausing saves the timestamp. Resuming repeats Awake's steps and then calls
        // DrugTimeView.Init so the running view reloads.
        if (pauseStatus)
        {
            DBHandler.SetDrugTime();
        }
        else
        {
            //タップしたことがある場合灰をセットする
            int sub = GetTimeSub();

            //今回の記録と合わせて１時間を超えている場合継続
            int num = sub / 3600;
            if (num >= 3)
            {
                num = 3;
                DBHandler.SetNextDrugTime(0);
            }

            if (sub < 3600)
            {
                DrugTimeView.SetCreateTime(GetTimeSub());
            }
            else
            {
                while (sub > 3600)
                {
                    sub -= 3600;
                }

                DrugTimeView.SetCreateTime(sub);
            }

            for (var i = 0; i < num; i++)
            {
                DBHandler.AddDrugNum();
            }

            //今回のアプリ起動時間を保存する
            DBHandler.SetDrugTime((DBHandler.GetNextDrugTime() + sub) % 3600);
            DrugTimeView.Init();
        }
    }
}
