/*
 * Drives one serialized particle system as an instrument effect: triggering with true plays it,
 * while false or a reset stops it.
 */
using UnityEngine;


public class C_EffectFan : C_InstrumentEffect
{
    [SerializeField]
    private ParticleSystem mh_objFanParticles;

    /// <summary>
    /// Fan Effect Methods
    /// </summary>
    public override void f_ResetEffect()
    {
        mh_objFanParticles.Stop();
    }

    public override void f_TriggerEffect(bool state)
    {
        if (state)
        {
            mh_objFanParticles.Play();
        }
        else
        {
            mh_objFanParticles.Stop();
        }
    }
}
