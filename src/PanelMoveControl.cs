/*
 * Animates a panel's x and y scale each frame once SetScaleMove starts a move, with m_ScaleFlg
 * marking a move in progress. Opening grows at m_MoveSpeed until x reaches the goal, then
 * continues at a speed reduced by m_DownSpeed every frame until x falls back to the goal. Closing
 * shrinks at m_MoveSpeed until x reaches the goal, then restores the scale recorded in Start and
 * hides the info collider.
 */
using UnityEngine;

public class PanelMoveControl : MonoBehaviour
{

    void Start()
    {

        m_ActiveFlg = false;
        m_Goal = 0;
        m_BaseScale = transform.localScale;
        // Mode 2 is the fast growing phase and mode 8 the slowing overshoot phase.
        m_MoveMode = 2;
    }

    void Update()
    {

        if (m_ScaleFlg)
        {
            Scale(m_Goal);
        }
    }
    
    private void Scale(float goalScale)
    {

        if (m_ActiveFlg)
        {

            switch(m_MoveMode)
            {
                case 2://高速

                    transform.localScale += new Vector3(m_MoveSpeed * Time.deltaTime, m_MoveSpeed * Time.deltaTime);
                    if (transform.localScale.x >= goalScale)
                    {
                        m_MoveMode = 8;
                        m_BaseSpeed = m_MoveSpeed;
                    }
                    break;
                case 8://低速

                    transform.localScale += new Vector3(m_BaseSpeed * Time.deltaTime, m_BaseSpeed * Time.deltaTime);
                    // The decrement is per frame, not per second; with speed 4 and m_DownSpeed
                    // 0.5, the speed turns negative after eight frames and the scale shrinks back
                    // to the goal.
                    m_BaseSpeed -= m_DownSpeed;

                    if (transform.localScale.x <= goalScale)
                    {
                        m_MoveMode = 2;
                        m_ScaleFlg = false;
                    }
                    break;
            }
            
        }
        else
        {

            transform.localScale -= new Vector3(m_MoveSpeed * Time.deltaTime, m_MoveSpeed * Time.deltaTime);

            if (transform.localScale.x <= goalScale)
            {

                // m_BaseScale is a Vector2, so z is set explicitly to 1.
                transform.localScale = new Vector3(m_BaseScale.x, m_BaseScale.y, 1);
                m_ScaleFlg = false;
                InfoManager.ExitCollider();
            }
        }
    }

    public void SetScaleMove(bool activeFlg, float moveScale)
    {

        m_ScaleFlg = true;
        m_ActiveFlg = activeFlg;
        m_Goal = moveScale;
    }

    public void SetSpeed(float moveSpeed, float downSpeed)
    {
        m_MoveSpeed = moveSpeed;
        m_DownSpeed = downSpeed;
    }

    public bool GetScaleFlg()
    {
        return m_ScaleFlg;
    }

    public bool GetActiveFlg()
    {
        return m_ActiveFlg;
    }

    [SerializeField]
    private float m_MoveSpeed;

    [SerializeField]
    private float m_DownSpeed;

    private float m_Goal;
    private float m_BasePos;
    private float m_BaseSpeed;
    private bool m_ActiveFlg;
    private int m_MoveMode;
    private Vector2 m_BaseScale;
    private bool m_ScaleFlg;
}
