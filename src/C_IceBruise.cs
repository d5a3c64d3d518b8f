/*
 * Ice piece that is picked up, carried with the pointer and released onto the UI tray. On release
 * it hides itself, asks the tray to show ice at its last position and adds a share of the bruise
 * progress.
 */
using UnityEngine;

public class C_IceBruise : MonoBehaviour, IPickable
{
    [SerializeField]
    private GameObject mh_objThis;
    [SerializeField]
    private Transform mh_objThisTransform;
    [SerializeField]
    private Collider2D mh_objThisCollider;
    [SerializeField]
    private C_BruisesContainer mc_BruisesContainer;
    private bool m_isOnTray;

    public void f_Start()
    {

    }

    public void f_Reset()
    {
        // Starts hidden, centered on its parent and with its collider off. The collider is enabled
        // elsewhere.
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
        // activeInHierarchy is false also when a parent is inactive, not only after
        // f_SetState(false).
        return mh_objThis.activeInHierarchy;
    }

    public void f_Carry(Vector3 mouseposition)
    {
        // Held 0.25 units above the pointer at a fixed z of -14.
        mh_objThisTransform.position = new Vector3(mouseposition.x, mouseposition.y + 0.25f, -14);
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
        C_Audio.f_PlayFX("IcePickUp");
    }

    public void f_Release(Vector3 mouseposition)
    {

    }

    public void f_Release(RaycastHit2D[] raycastHit)
    {
        // The tray flag stays true until f_Reset.
        m_isOnTray = true;
        mh_objThis.SetActive(false);
        f_GetTray().f_ActivateIce(f_GetTransform().position);
        // Each ice piece adds half of one bruise's share. With 4 bruises that is 0.5 / 4 = 0.125,
        // so all ice together fills 0.5 of the bar.
        mc_BruisesContainer.f_UpdateProgress(0.5f / mc_BruisesContainer.f_GetNumberOfBruises(), true);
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
