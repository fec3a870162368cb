/*
 * Shows the stored syringe count in this object's UILabel. The label is set in Start and refreshed
 * through the static LabelUpdate, which the timers and the injection call after changing the
 * count.
 */
using UnityEngine;

//素材の個数表示クラス
public class DrugNumView : MonoBehaviour
{
    private UILabel m_Label;

    //静的化対象クラス
    private static DrugNumView mInstance = null;

    //インスタンス
    private static DrugNumView instance
    {
        get
        {
            //フィールド変数nullチェック
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(DrugNumView)) as DrugNumView;
            }
            //インスタンスを返す
            return mInstance;
        }
    }

    void Start()
    {
        mInstance = this;
        m_Label = GetComponent<UILabel>();
        m_Label.text = "" + DBHandler.GetDrugNum();
    }

    public static void LabelUpdate()
    {
        // LabelUpdate can run before Start, so the label is fetched here when it is missing.
        if (instance.m_Label == null)
        {
            instance.m_Label = instance.GetComponent<UILabel>();
        }

        instance.m_Label.text = "" + DBHandler.GetDrugNum();
    }
}
