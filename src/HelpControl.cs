/*
 * On the first launch it shows the help: it hides the icon ad, starts the blinking prompt, records
 * the opening as seen, grants character 0 and turns off the UICamera's object. On later launches
 * it only deactivates this object.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour
{
    [SerializeField] private Blinking m_Bliking;
    [SerializeField] private UICamera m_UICamera;

	void Start ()
    {
        if (!DBHandler.IsOpeningLooked())
        {
            IconInit.invisibleIconAd();

            m_Bliking.SetActive(true);
            DBHandler.OpeningLooked();
            DBHandler.CharaGet(0);
            
            m_UICamera.gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

    void Update ()
    {
	   
	}
}
