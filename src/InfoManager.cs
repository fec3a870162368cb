/*
 * Gives static access to the info screen: ShowCollider and ExitCollider toggle a collider panel
 * through a lazily found instance, and Start fills the label with the current character's entry
 * from sheet 5 of the text data.
 */
using UnityEngine;

public class InfoManager : MonoBehaviour
{
    static InfoManager mInstance = null;
    static InfoManager instance
    {
        get
        {
            if (mInstance == null)
            {
                // Falls back to a scene search when a static call arrives before Start has stored
                // this object.
                mInstance = FindObjectOfType(typeof(InfoManager)) as InfoManager;
            }

            return mInstance;
        }
    }

    void Start()
    {
  
        if (mInstance == null)
        {
            mInstance = this;
        }

        // The character ID is used directly as the row index, so it must be within the sheet's
        // list.
        m_InfoLabel.text = m_ExcelData.sheets[5].list[CharaManager.GetCharaID()].text;
    }

    public static void ShowCollider()
    {

        if (!instance.m_ColliderPanel.activeSelf)
        {
            instance.m_ColliderPanel.SetActive(true);
        }
    }

    public static void ExitCollider()
    {

        if (instance.m_ColliderPanel.activeSelf)
        {
            instance.m_ColliderPanel.SetActive(false);
        }
    }

    void OnApplicationQuit()
    {

        // Clears the static reference so it does not outlive this object.
        mInstance = null;
    }

    [SerializeField]
    private GameObject m_ColliderPanel;

    [SerializeField]
    private OtherTexts m_ExcelData;

    [SerializeField]
    private UILabel m_InfoLabel;
}
