/*
 * Scrolls a background transform each frame along one axis and wraps it back by a tile size so it
 * appears endless. f_StartLevel resets the position, sets the direction to forward and turns the
 * serialized direction into a unit vector. f_SetDirection then switches between forward (1),
 * stopped (0) and backward (-1). Update checks either the world or the local x position, depending
 * on m_isLocal, before translating by speed times frame time.
 */
using UnityEngine;

public class C_ScrollBg : MonoBehaviour
{

    /// <summary>
    /// Background Scroll Components
    /// </summary>
    [SerializeField]
    private Transform mh_objBgTrans;

    /// <summary>
    /// Distance along x at which the background wraps; it serves as both the jump target and the
    /// threshold.
    /// </summary>
    [SerializeField]
    private float m_tileSize;
    [SerializeField]
    private C_Enums.Direction me_direction;
    [SerializeField]
    private float m_speed;
    /// <summary>
    /// Chooses whether Update tests and sets position or localPosition; the movement itself always
    /// goes through Translate.
    /// </summary>
    [SerializeField]
    private bool m_isLocal;

    /// <summary>
    /// Private Attributes
    /// </summary>
    private int m_movingDirection;
    private Vector3 m_scrollDirection;
    private Vector3 m_zeroPosition=Vector3.zero;

    /// <summary>
    /// Background Scroll Methods
    /// </summary>
    public void f_ResetLevel()
    {
        // This moves the component's own transform, which is not necessarily mh_objBgTrans.
        transform.localPosition = m_zeroPosition;
    }

    public void f_StartLevel()
    {
        f_ResetLevel();
        m_movingDirection = 1;
        // Directions without a case leave m_scrollDirection unchanged, and it is zero until one is
        // set, so nothing moves.
        switch (me_direction)
        {
            case C_Enums.Direction.down:
                m_scrollDirection = Vector3.down;
                break;
            case C_Enums.Direction.left:
                m_scrollDirection = Vector3.left;
                break;
            case C_Enums.Direction.right:
                m_scrollDirection = Vector3.right;
                break;
            case C_Enums.Direction.up:
                m_scrollDirection = Vector3.up;
                break;
        }

    }

    public void f_SetDirection(int _dir)
    {
        m_movingDirection = _dir;
    }

    public int f_GetDirection()
    {
        return m_movingDirection;
    }

    private void Update()
    {
        if (!m_isLocal)
            switch (m_movingDirection)
            {
                case -1:
                    // A right background scrolling backward moves left and jumps back to tile size
                    // at 0; any other jumps to -tile size whenever x is at least 0.
                    if (m_scrollDirection == Vector3.right)
                    {
                        if (mh_objBgTrans.position.x <= 0)
                        {
                            mh_objBgTrans.position = new Vector3(m_tileSize, mh_objBgTrans.position.y, mh_objBgTrans.position.z);
                        }
                    }
                    else if (mh_objBgTrans.position.x >= 0)
                    {
                        mh_objBgTrans.position = new Vector3(-m_tileSize, mh_objBgTrans.position.y, mh_objBgTrans.position.z);
                    }
                    // Translate uses local space by default, so the motion follows the
                    // background's own axes.
                    mh_objBgTrans.Translate(-m_scrollDirection * m_speed * Time.deltaTime);
                    break;
                case 0:
                    break;
                case 1:
                    if (m_scrollDirection == Vector3.left)
                    {
                        // Example: with tileSize 10 and speed 2 moving left, x falls from 0 to -10
                        // in 5 s, then the whole position, y and z included, resets to zero.
                        if (mh_objBgTrans.position.x <= -m_tileSize)
                        {
                            mh_objBgTrans.position = Vector3.zero;
                        }
                    }
                    else if (m_scrollDirection == Vector3.right)
                    {
                        if (mh_objBgTrans.position.x >= m_tileSize)
                        {
                            mh_objBgTrans.position = Vector3.zero;
                        }
                        else if (mh_objBgTrans.position.x <= 0)
                        {
                            mh_objBgTrans.position = new Vector3(m_tileSize, mh_objBgTrans.position.y, mh_objBgTrans.position.z);
                        }
                    }
                    // Up and down get no wrap check and translate without limit.
                    mh_objBgTrans.Translate(m_scrollDirection * m_speed * Time.deltaTime);
                    break;
            }
        else if (m_isLocal==true)
            switch (m_movingDirection)
            {
                case -1:
                    if (m_scrollDirection == Vector3.right)
                    {
                        if (mh_objBgTrans.localPosition.x <= 0)
                        {
                            mh_objBgTrans.localPosition = new Vector3(m_tileSize, mh_objBgTrans.localPosition.y, mh_objBgTrans.localPosition.z);
                        }
                    }
                    else if (mh_objBgTrans.localPosition.x >= 0)
                    {
                        mh_objBgTrans.localPosition = new Vector3(-m_tileSize, mh_objBgTrans.localPosition.y, mh_objBgTrans.localPosition.z);
                    }
                    mh_objBgTrans.Translate(-m_scrollDirection * m_speed * Time.deltaTime);
                    break;
                case 0:
                    break;
                case 1:
                    if (m_scrollDirection == Vector3.left)
                    {
                        if (mh_objBgTrans.localPosition.x <= -m_tileSize)
                        {
                            mh_objBgTrans.localPosition = Vector3.zero;
                        }
                    }
                    else if (m_scrollDirection == Vector3.right)
                    {
                        // The local-space branch wraps right at tile size but, unlike the world
                        // branch, has no check for x at or below 0.
                        if (mh_objBgTrans.localPosition.x >= m_tileSize)
                        {
                            mh_objBgTrans.localPosition = Vector3.zero;
                        }
                    }
                    mh_objBgTrans.Translate(m_scrollDirection * m_speed * Time.deltaTime);
                    break;
            }
    }

    
}
