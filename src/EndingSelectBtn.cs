/*
 * Records the ending chosen by this button: "MaskingOK" gives 2 and any other name gives 3. It
 * sends an analytics event, unlocks ending 4 once both are held, then clears the gauge and the
 * character and opens the Ending scene.
 */
using UnityEngine;

public class EndingSelectBtn : MonoBehaviour
{
	void OnClick()
	{
        if (gameObject.name.Equals("MaskingOK"))
        {
            GameManager.SetEndingId(2);
            DBHandler.EndingGet(2);
            NativePlugin.GASendEvent("EndingGet", "ending" + 2);
        }
        else
        {
            GameManager.SetEndingId(3);
            DBHandler.EndingGet(3);
                    NativePlugin.GASendEvent("EndingGet", "ending" + 3);
        }
        DBHandler.AddEndingLookCount();
        if(DBHandler.IsEndingGet(3) && DBHandler.IsEndingGet(2))
        {
            DBHandler.EndingGet(4);
                NativePlugin.GASendEvent("EndingGet", "ending" + 4);
        }

        DBHandler.SetEvolveGauge(0.0f);
        DBHandler.ResetCharaID();

        Fade.FadeOut(0.04f, "Ending", Color.black);
	}
}
