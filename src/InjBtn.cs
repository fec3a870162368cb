/*
 * Starts the syringe effect and the character's injection pose on click.
 */
using UnityEngine;

//注射クラス
public class InjBtn : MonoBehaviour
{
    //注射エフェグト発火ボタンOnに
    [SerializeField] Active m_InjActive;

	void OnClick()
    {
        // && binds tighter than ||, so being in the PictureDetail scene is enough on its own;
        // elsewhere a syringe, a gauge below 1 and no event are needed.
        if (Application.loadedLevelName.Equals("PictureDetail") ||
            DBHandler.GetDrugNum() > 0 &&
		   DBHandler.GetEvolveGauge() < 1.0f && 
			!CharaManager.IsDuringEvent() &&
			DBHandler.GetEvolveGauge() < 1.0f)
        {
            //注射のエフェクト
            if (CharaManager.GetCharaMode() != "Injection")
            {
                // This runs only when the mode isn't "Injection" yet, so taps during the animation
                // don't restart it.
                m_InjActive.ActiveSet(true);
                Injection.InjectionStart();
                CharaManager.SetCharaMode("Injection");
                CharaInjection.SpriteChange();
            }
        }
    }
}
