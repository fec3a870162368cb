/*
 * Keeps a UILabel showing DBHandler's feed count: Start fills it and records the instance, and the
 * static LabelUpdate refreshes it, finding the object by search and fetching its label if Start
 * has not run yet.
 */
using UnityEngine;

//フィード数表示クラス
public class FeedNumView : MonoBehaviour
{
    private UILabel m_Label;

    //静的化対象クラス
    private static FeedNumView mInstance = null;

    //インスタンス
    private static FeedNumView instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(FeedNumView)) as FeedNumView;
            }
            return mInstance;
        }
    }

    void Start()
    {
        mInstance = this;
        m_Label = GetComponent<UILabel>();
        m_Label.text = "" + DBHandler.GetFeedNum();
    }

    public static void LabelUpdate()
    {
        if (instance.m_Label == null)
        {
            instance.m_Label = instance.GetComponent<UILabel>();
        }

        instance.m_Label.text = "" + DBHandler.GetFeedNum();
    }
}
