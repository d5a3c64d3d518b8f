/*
 * Abstract base for wounds. Each wound keeps six progress values and six completion flags indexed
 * by step, plus links to the wounds container, a collider, an optional patch and sparks.
 * f_ResetWound allocates both arrays, so it must run before any getter or setter uses them.
 */
using UnityEngine;

public abstract class C_Wound : MonoBehaviour
{
    [SerializeField] private C_WoundsContainer mc_WoundsContainer = default;
    [SerializeField] private Collider2D mh_WoundCollider = default;
    [SerializeField] private C_PatchWound mc_PatchWound = default;
    [SerializeField] private ParticleSystem mh_objSparksparticles = default;
    private float[] mm_progressValues = default;
    private bool[] mm_isCompletedState = default;

    public virtual void f_StartWound()
    {
        
    }

    public virtual void f_ResetWound()
    {
        f_GetParticles().Stop();
        // Fresh arrays on each reset, so all progress values return to zero and all flags to
        // false.
        mm_progressValues = new float[6] { 0, 0, 0, 0, 0, 0 };
        mm_isCompletedState = new bool[6] { false, false, false, false, false, false };

        if (mc_PatchWound)
        {
            mc_PatchWound.f_Reset();
        }
    }

    public virtual C_WoundsContainer f_GetWoundsContainer()
    {
        return mc_WoundsContainer;
    }

    public virtual Collider2D f_GetCollider()
    {
        return mh_WoundCollider;
    }

    public virtual float f_CalculateProgressValue(float value)
    {
        // Scales a value by one wound's share: with 4 wounds and a value of 0.5, the result is
        // 0.125.
        return 1F / f_GetWoundsContainer().f_GetNumberOfWounds() * value;
    }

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

    /// <summary>
    /// Does nothing here; it is virtual, so a derived wound can supply its own release handling.
    /// </summary>
    public virtual void f_OnRelease(Collider2D coll)
    {
      
    }

    public C_PatchWound f_GetPatch()
    {
        // Unity's bool check treats a destroyed patch as false, so such a patch is returned as
        // null.
        if (mc_PatchWound)
        {
            return mc_PatchWound;
        }

        return null;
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
