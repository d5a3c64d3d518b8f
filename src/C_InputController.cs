/*
 * Turns left mouse button input into game actions each frame. On the press frame, and only when no
 * scene change is running, it finds the collider under the cursor. It hands the press to the first
 * match in priority order: IClick, IPickable, C_Microbe, IWalk. A picked IPickable is remembered,
 * dragged while the button is held and released on button-up.
 */
using UnityEngine;

public class C_InputController : MonoBehaviour
{
    private C_InputController mc_This;

    private RaycastHit2D m_raycastHit;
    private RaycastHit2D[] mm_raycastHit;

    private bool m_isClicked = false;

    private IPickable m_TempObjCarry = null;

    public void f_Init()
    {
        mc_This = this;
    }

    public void f_Click(Vector3 mousePosition)
    {
        // The mouse position has already been converted to world space by Update before it arrives
        // here.
        m_raycastHit = Physics2D.Raycast(mousePosition, Vector3.forward);

        if (m_raycastHit.collider)
        {
            // Clickable
            if ((m_raycastHit.collider.GetComponent<IClick>() != null))
            {
                // Jos scene ei vaihda
                if (C_Core.f_GetGameScenes().f_GetIsChangingSceneState() == false)
                {
                    // Jos scene on main menu
                    if (C_Core.f_GetGameScenes().f_GetScene(C_Core.f_GetGameScenes().f_GetCurrentMainScene()).f_GetSceneType().Equals(C_Enums.SceneType.MainMenu))
                    {
                        // Ja on idle stagella
                        if ((C_Core.f_GetGameScenes().f_GetScene(C_Enums.SceneType.MainMenu).f_GetStep()).Equals(C_Enums.MainSceneStage.Idle))
                            m_raycastHit.collider.GetComponent<IClick>().f_Click();

                    }
                    // Jos mikä tahansa muu scene
                    else
                        m_raycastHit.collider.GetComponent<IClick>().f_Click();
                }
            }
            // Carriable
            else if(m_raycastHit.collider.GetComponent<IPickable>() != null)
            {
                // Kept so later held frames and the release can reach the same object.
                m_TempObjCarry = m_raycastHit.collider.GetComponent<IPickable>();
                m_TempObjCarry.f_Pick(mousePosition);
            }
            // Microbe Clickable
            else if ((m_raycastHit.collider.GetComponent<C_Microbe>() != null))
            {
                m_raycastHit.collider.GetComponent<C_Microbe>().f_BlowUp();
            }
            // Walkable
            else if((m_raycastHit.collider.GetComponent<IWalk>() != null))
            {
                m_raycastHit.collider.GetComponent<IWalk>().f_Move();
            }
        }
    }

    public void f_Move(Vector3 mousePosition)
    {
        if(m_TempObjCarry != null)
            m_TempObjCarry.f_Carry(mousePosition);
    }

    public void f_Return(Vector3 mousePosition)
    {
        if (m_TempObjCarry != null)
        {
            m_TempObjCarry.f_Release(mm_raycastHit);
            // Cleared so that holding the button on a later press without a pick drags nothing.
            m_TempObjCarry = null;
        }
    }

    public void f_SetClickedState(bool state) { m_isClicked = state; }
    public bool f_GetClickedState() { return m_isClicked; }

    public void Update()
    {
        // The else-if order means the press frame runs only f_Click, not f_Move. Drag and release
        // are not gated by the scene-changing flag, so a carried object is still moved and dropped
        // during a transition.
        if (Input.GetMouseButtonDown(0))
        {
            if (C_Core.f_GetGameScenes().f_GetIsChangingSceneState() == false)
            {
                f_Click(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
        else if (Input.GetMouseButton(0))
        {
            f_Move(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }
        else if (Input.GetMouseButtonUp(0))
        {
            f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }
    }
}
