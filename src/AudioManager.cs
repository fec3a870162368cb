/*
 * Looks up an AudioListener when the component wakes and only writes a debug log if none exists;
 * nothing is created.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    [SerializeField]
	private bool m_AudioFlg = false;
    // Use this for initialization
    void Awake()
    {
        AudioListener audiolistener = (AudioListener)FindObjectOfType(typeof(AudioListener));

        if (audiolistener == null)
        {
            Debug.Log("生成");
        }
    }
    void Start () {
    }
}
