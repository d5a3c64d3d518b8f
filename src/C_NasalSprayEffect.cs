/*
 * Plays the nasal spray's idle animation and fires its "Spray" trigger. Its particles are stopped
 * on reset.
 */
using UnityEngine;

public class C_NasalSprayEffect : C_InstrumentEffect
{
    [SerializeField]
    private Animator mh_objThisAnimator;
    [SerializeField]
    private ParticleSystem mh_objThisParticles;

    public override void f_StartEffect()
    {
        mh_objThisAnimator.Play("NasalSprayIdle");
    }

    public override void f_ResetEffect()
    {
        mh_objThisAnimator.StopPlayback();
        mh_objThisParticles.Stop();
    }

    public override void f_TriggerEffect(bool state)
    {
        // A false state does nothing, so the spray has no closing animation.
        if (state == true)
        {
            mh_objThisAnimator.SetTrigger("Spray");
        }
    }
}
