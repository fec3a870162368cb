/*
 * Shows or hides its own GameObject and keeps m_bActive matching it: Start applies the inspector
 * value, then ChangeActive flips it and ActiveSet sets it.
 */
using UnityEngine;

public class Active : MonoBehaviour {
	public bool				m_bActive;
    private Vector2 m_vBPos;

	// Use this for initialization
	void Start () {
		gameObject.SetActive(m_bActive);
	}

    public void ChangeActive()
    {
		m_bActive = !m_bActive;
		gameObject.SetActive(m_bActive);
    }

    public void ActiveSet(bool set)
    {
		gameObject.SetActive(set);
		m_bActive = set;
    }

    public bool GetActive()
    {
        return m_bActive;
    }
}
