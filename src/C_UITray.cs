/*
 * Tray element holding patches and one ice object. It plays tray sounds when transitions start and
 * deactivates all of its objects when a hide finishes. It also sends objects toward a given item
 * position, handing out patches in array order by taking the first one that is not active.
 */
using UnityEngine;

using UnityEngine.UI;

public class C_UITray : C_UIElement
{
    [SerializeField]
    C_ObjectOnTray[] mmc_PatchesOnTray;
    [SerializeField]
    C_ObjectOnTray mc_IceOnTray;

    public override void f_ResetElement()
    {
        base.f_ResetElement();

        foreach(C_ObjectOnTray patch in mmc_PatchesOnTray)
        {
            patch.f_Reset();
        }
        mc_IceOnTray.f_Reset();
    }

    public override void f_StartTransitionAnimation(bool show)
    {
        base.f_StartTransitionAnimation(show);

        if (show)
        {
            C_Audio.f_PlayUI("TrayShow");
        }
        else
        {
            C_Audio.f_PlayUI("TrayHide");
        }
    }

    public override void f_EndTransitionAnimation(bool show)
    {
        base.f_EndTransitionAnimation(show);

        if (!show)
        {
            foreach (C_ObjectOnTray patch in mmc_PatchesOnTray)
            {
                patch.f_GetThisObject().SetActive(false);
            }
            mc_IceOnTray.f_GetThisObject().SetActive(false);
        }
    }

    public void f_ActivateOneMorePatch(Vector3 itemPos)
    {
        foreach (C_ObjectOnTray patch in mmc_PatchesOnTray)
        {
            if (!patch.f_GetThisObject().activeInHierarchy)
            {
                patch.f_Move(itemPos);
                // Sends out one patch per call; if every patch is already active, nothing happens.
                return;
            }
        }
    }

    public void f_ActivateIce(Vector3 itemPos)
    {
        mc_IceOnTray.f_Move(itemPos);
    }

    public bool f_CheckPatchesOnTray()
    {
        // Delegates to the wounds container component on the current animal object.
        if (C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().GetComponent<C_WoundsContainer>().f_CheckPatchesOnTray())
        {
            return true;
        }
        return false;
    }
}
