/*
 * Drives the mixture instrument's animator: an idle clip on start, and "open" or "close" triggers
 * from f_TriggerEffect.
 */
using UnityEngine;

public class C_MixtureEffect : C_InstrumentEffect
{
    [SerializeField]
    private Animator mh_objThisAnimator;

    public override void f_StartEffect()
    {
        mh_objThisAnimator.Play("MixtureIdle");
    }

    public override void f_ResetEffect()
    {
        mh_objThisAnimator.StopPlayback();
    }

    /// <summary>
    /// True fires "open", and false fires "close".
    /// </summary>
    public override void f_TriggerEffect(bool state)
    {
        if (state == false)
        {
            mh_objThisAnimator.SetTrigger("close");
        }
        else if (state == true)
        {
            mh_objThisAnimator.SetTrigger("open");
        }
    }
}
