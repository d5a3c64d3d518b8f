/*
 * X-ray puzzle element made of bone parts and fragments. When a show starts, the fragments get a
 * fresh random numbering and become visible, but their colliders turn on only once the show
 * finishes. When a hide starts, the colliders turn off at once. Each progress update moves the
 * shared progress bar on by one fragment's share and hides the element once the bar would be full.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class C_UIXRay : C_UIElement
{
    //  VARIABLES TO THIS CLASS
    [SerializeField]
    SpriteRenderer mh_objBoneCompletedSprRend;
    [SerializeField]
    C_XRayBonePart[] mmc_BoneParts;
    [SerializeField]
    C_XRayFragment[] mmc_Fragments;

    public override void f_StartElement()
    {
        foreach (C_XRayBonePart bonePart in mmc_BoneParts)
        {
            bonePart.f_Start();
        }

        foreach (C_XRayFragment fragment in mmc_Fragments)
        {
            fragment.f_Start();
        }
    }

    public override void f_ResetElement()
    {
        base.f_ResetElement();

        mh_objBoneCompletedSprRend.enabled = false;

        foreach (C_XRayBonePart bonePart in mmc_BoneParts)
        {
            bonePart.f_Reset();
        }

        foreach (C_XRayFragment fragment in mmc_Fragments)
        {
            fragment.f_Reset();
        }
    }

    public override void f_EndTransitionAnimation(bool show)
    {
        base.f_EndTransitionAnimation(show);
        if (show)
        {
            foreach (C_XRayBonePart bonePart in mmc_BoneParts)
            {
                bonePart.f_GetCollider().enabled = true;
            }
            foreach (C_XRayFragment fragment in mmc_Fragments)
            {
                fragment.f_GetCollider().enabled = true;
            }
        }
    }

    public override void f_StartTransitionAnimation(bool show)
    {
        base.f_StartTransitionAnimation(show);

        if (show)
        {
            f_GenerateFragments();

            foreach (C_XRayFragment fragment in mmc_Fragments)
            {
                fragment.f_GetSpriteRenderer().enabled = true;
            }

            C_Audio.f_PlayUI("XRaysShow");
        }
        else
        {
            foreach (C_XRayBonePart bonePart in mmc_BoneParts)
            {
                bonePart.f_GetCollider().enabled = false;
            }
            foreach (C_XRayFragment fragment in mmc_Fragments)
            {
                fragment.f_GetCollider().enabled = false;
            }

            C_Audio.f_PlayUI("XRaysHide");
        }
    }

    public void f_GenerateFragments()
    {
        List<int> takenNumbers = new List<int>();
        int randomNumber;
        // Gives each fragment a distinct number from 0 to length - 1, forming a random
        // permutation, by redrawing until an untaken number comes up.
        for (int i = 0; i < mmc_Fragments.Length; i++)
        {
            do
            {
                // With int arguments, Random.Range leaves out the upper bound.
                randomNumber = Random.Range(0, mmc_Fragments.Length);
            }
            while (takenNumbers.Contains(randomNumber));

            takenNumbers.Add(randomNumber);
            mmc_Fragments[i].f_SetFragmentNumber(randomNumber);
        }
    }

    C_UIProgressBar f_GetProgressBar()
    {
        return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
    }

    public void f_UpdateProgress()
    {
        // Example: with 4 fragments, each call adds 0.25 to the bar's current reading.
        f_GetProgressBar().f_SetValue(f_GetProgressBar().f_GetCurrentValue() + 1 / (float)mmc_Fragments.Length, true);

        // Adds one fragment's share to the bar's current reading; with 4 fragments, hiding starts
        // once that sum reaches 1.
        if (f_GetProgressBar().f_GetCurrentValue() + 1 / (float)mmc_Fragments.Length >= 1)
        {
            C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.XRay).f_Move(C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.XRay).f_GetHidePoint().position, false);
        }
    }
}
