/*
 * Lets other code show or hide m_SelectPanel through the static SetActive, which reaches the
 * scene's instance, stored in Start or found lazily.
 */
using UnityEngine;

//詳細表示パネルコントローラ
public class SelectPanelController : MonoBehaviour
{
    [SerializeField] private UIPanel m_SelectPanel;

    //静的化対象クラス
    private static SelectPanelController mInstance = null;

    //インスタンス
    private static SelectPanelController instance
    {
        get
        {
            //フィールド変数nullチェック
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(SelectPanelController)) as SelectPanelController;
            }
            //インスタンスを返す
            return mInstance;
        }
    }

    void Start()
    {
        mInstance = this;
    }

    public static void SetActive(bool isActive)
    {
        // FindObjectOfType finds only active objects, so this needs Start to have run or the
        // controller to be active.
        instance.m_SelectPanel.gameObject.SetActive(isActive);
    }
}
