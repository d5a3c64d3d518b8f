/*
 * Abstract base for one dirt spot. It keeps six per-step progress values and six per-step
 * completion flags, plus its container, collider and sparks effect. Both arrays exist only after
 * f_ResetDirt has run.
 */
using UnityEngine;

public abstract class C_Dirt : MonoBehaviour
{
    #region Variables

    [SerializeField] private C_DirtContainer mc_DirtContainer;
    [SerializeField] private Collider2D mh_DirtCollider;
    [SerializeField] private ParticleSystem mh_objSparksparticles;

    private float[] mm_progressValues;

    //STEPS STATES
    private bool[] mm_isCompletedState;

    #endregion

    protected C_Dirt()
    {

    }

    #region public

    public virtual void f_StartDirt()
    {

    }

    public virtual void f_ResetDirt()
    {
        mm_progressValues = new float[] { 0, 0, 0, 0, 0, 0 };
        mm_isCompletedState = new bool[] { false, false, false, false, false, false };
    }

    public virtual C_DirtContainer f_GetDirtContainer()
    {
        return mc_DirtContainer;
    }

    public virtual void f_OnRelease(Collider2D coll)
    {

    }

    public virtual Collider2D f_GetCollider()
    {
        return mh_DirtCollider;
    }

    /// <summary>
    /// Scales a value by this spot's share of the container: with 3 dirt spots, 0.6 gives 0.2.
    /// </summary>
    public virtual float f_CalculateProgressValue(float value)
    {
        return (1f / f_GetDirtContainer().f_GetAmountOfDirt()) * value;
    }

    /// <summary>
    /// Steps 0 to 5 are valid after f_ResetDirt; other indices throw IndexOutOfRangeException.
    /// </summary>
    public virtual float f_GetProgressValue(int step)
    {
        return mm_progressValues[step];
    }

    public virtual void f_SetProgressValue(int step, float value)
    {
        mm_progressValues[step] = value;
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

    /// <summary>
    /// Plays the sparks and the cure sound; subclasses may override it.
    /// </summary>
    public virtual void f_CureEffect()
    {
        f_GetParticles().Play();
        C_Audio.f_PlayFX("Cure");
    }
    #endregion
}
