/*
 * Drives the nasal spray's animator. Start plays the "NasalSprayIdle" state, a true trigger fires
 * the "Spray" trigger while false does nothing, and reset stops playback and the particles.
 */
using UnityEngine;

public class C_SprayEffect : C_InstrumentEffect
{
    [SerializeField] private Animator mh_objThisAnimator = default;
    [SerializeField] private ParticleSystem mh_objThisParticles = default;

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
        if (state)
        {
            mh_objThisAnimator.SetTrigger("Spray");
        }
    }
}
