/*
 * Shows the evolve gauge on a UISlider, loaded from DBHandler in Start.
 */
using UnityEngine;

//孵化スライダー
public class EvolveSlider : MonoBehaviour
{
    private UISlider m_Slider;

    //静的化対象クラス
    private static EvolveSlider mInstance = null;

    //インスタンス
    private static EvolveSlider instance
    {
        get
        {
            //フィールド変数nullチェック
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(EvolveSlider)) as EvolveSlider;
            }
            //インスタンスを返す
            return mInstance;
        }
    }

    void Start()
    {
        mInstance = this;
        m_Slider = GetComponent<UISlider>();
        m_Slider.sliderValue = DBHandler.GetEvolveGauge();
    }

    //孵化ゲージの変化
    public static void AddEvolve(float evolve)
    {
        // Sets the slider to the value passed, so the caller gives the whole gauge value rather
        // than an amount to add.
        instance.m_Slider.sliderValue = evolve;
    }
}
