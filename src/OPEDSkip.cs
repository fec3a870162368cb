/*
 * A click fades to the Game scene and plays the button sound.
 */
using UnityEngine;

public class OPEDSkip : MonoBehaviour
{
    void OnClick()
    {
        Fade.FadeOut(0.04f, "Game", Color.black);

        Singleton<SoundPlayer>.instance.PlaySE("SE_Btn");
    }
}
