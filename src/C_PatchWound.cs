/*
 * A patch that the player picks up and carries with the cursor. On release over raycast hits, it
 * marks itself as on the tray, hides itself, activates one more patch on the tray at its position,
 * and adds half of one wound's share to the wounds container's progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class C_PatchWound : MonoBehaviour, IPickable
{
    [SerializeField] private GameObject mh_objThis = default;
    [SerializeField] private Transform mh_objThisTransform = default;
    [SerializeField] private Collider2D mh_objThisCollider = default;
    [SerializeField] private C_WoundsContainer mc_WoundsContainer = default;
    private bool m_isOnTray;

    public void f_Start()
    {

    }

    /// <summary>
    /// Leaves the patch inactive at its parent's origin with its collider disabled.
    /// </summary>
    public void f_Reset()
    {
        mh_objThis.SetActive(false);
        mh_objThisTransform.localPosition = Vector3.zero;
        mh_objThisCollider.enabled = false;
        m_isOnTray = false;
    }

    public void f_SetState(bool state)
    {
        mh_objThis.SetActive(state);
    }

    public bool f_GetState()
    {
        return mh_objThis.activeInHierarchy;
    }

    public void f_Carry(Vector3 mouseposition)
    {
        // Follows the cursor 0.25 above it at a fixed z of -14.
        mh_objThisTransform.position = new Vector3(mouseposition.x, mouseposition.y + 0.25F, -14F);
    }

    public Transform f_GetChild()
    {
        return mh_objThisTransform;
    }

    public Collider2D f_GetCollider()
    {
        return mh_objThisCollider;
    }

    public Transform f_GetTransform()
    {
        return mh_objThisTransform;
    }

    public void f_Pick(Vector3 mouseposition)
    {
        C_Audio.f_PlayFX("PatchRemove");
    }

    public void f_Release(Vector3 mouseposition)
    {
        
    }

    public void f_Release(RaycastHit2D[] raycastHit)
    {
        m_isOnTray = true;
        mh_objThis.SetActive(false);
        f_GetTray().f_ActivateOneMorePatch(f_GetTransform().position);
        // Adds 0.5 divided by the wound count, so with 4 wounds each patch adds 0.125; a count of
        // zero gives infinity in float division.
        mc_WoundsContainer.f_UpdateProgress(0.5F / mc_WoundsContainer.f_GetNumberOfWounds(), true);
    }

    public bool f_GetOnTrayState()
    {
        return m_isOnTray;
    }

    private C_UITray f_GetTray()
    {
        return (C_UITray)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tray);
    }

    private C_UIProgressBar f_GetProgressBar()
    {
        return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
    }
}
