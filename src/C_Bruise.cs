/*
 * Base class for a single bruise. It holds the container it belongs to, its collider, an optional
 * ice component, a sparks effect, a progress value and six step flags. Subclasses override start,
 * reset and release to add their treatment, and the container reads the progress value to compute
 * the bar.
 */
using UnityEngine;

public class C_Bruise : MonoBehaviour
{
    #region Variables

    [SerializeField] private C_BruisesContainer mc_BruisesContainer;
    [SerializeField] private Collider2D mh_BruiseCollider;
    [SerializeField] private C_IceBruise mc_IceBruise;
    [SerializeField] private ParticleSystem mh_objSparksparticles;

    private float m_progressValue;

    //STEPS STATES
    private bool[] mm_isCompletedState;

    #endregion

    #region public

    public virtual void f_StartBruise()
    {

    }

    /// <summary>
    /// Allocates the six step flags used by the accessors below and resets the ice if one is
    /// assigned; subclasses call this first.
    /// </summary>
    public virtual void f_ResetBruise()
    {
        mm_isCompletedState = new bool[] { false, false, false, false, false, false };
        m_progressValue = 0;

        if (mc_IceBruise)
        {
            mc_IceBruise.f_Reset();
        }
    }

    public virtual C_BruisesContainer f_GetBruisesContainer()
    {
        return mc_BruisesContainer;
    }

    public virtual Collider2D f_GetCollider()
    {
        return mh_BruiseCollider;
    }

    /// <summary>
    /// Scales a value by this bruise's share of the container: with 4 bruises, a value of 1 gives
    /// 0.25. A container with no bruises gives an infinite result from the float division.
    /// </summary>
    public virtual float f_CalculateProgressValue(float value)
    {
        return (1f / f_GetBruisesContainer().f_GetNumberOfBruises()) * value;
    }

    public virtual float f_GetProgressValue()
    {
        return m_progressValue;
    }

    public virtual void f_SetProgressValue(float value)
    {
        m_progressValue = value;
    }
    #endregion

    public virtual void f_OnRelease(Collider2D coll)
    {

    }

    /// <summary>
    /// Unity's bool test treats an unassigned or destroyed component as false, so either case
    /// returns null. Callers that dereference the result need an ice component assigned.
    /// </summary>
    public C_IceBruise f_GetIce()
    {
        if(mc_IceBruise)
        {
            return mc_IceBruise;
        }
        else
        {
            return null;
        }
    }

    public virtual bool f_GetIsCompletedState(int step)
    {
        return mm_isCompletedState[step];
    }

    public virtual void f_SetIsCompletedState(int step, bool state)
    {
        mm_isCompletedState[step] = state;
    }

    public ParticleSystem f_GetParticles()
    {
        return mh_objSparksparticles;
    }

    public virtual void f_CureEffect()
    {
        f_GetParticles().Play();
        C_Audio.f_PlayFX("Cure");
    }
}
