/*
 * Base component for animals. It holds each animal's type, object, transform, collider and
 * animator, together with an instrument step counter and a cured flag that subclasses read and
 * write. The mouse and instrument hooks are empty virtuals that return defaults (false, a new
 * C_Tip) until a subclass overrides them. f_MoveToOffice glides the transform to the world origin
 * over about one second with eased motion, and restarts any glide already in progress.
 * f_ResetAnimal deactivates the object and clears the step counter and the cured flag.
 */
using UnityEngine;

/// <summary>
/// All animals implement this class
/// </summary>

public abstract class C_Animal : MonoBehaviour
{
    [SerializeField] private C_Enums.Animal me_animal;
    [SerializeField] private GameObject mh_objThis;
    [SerializeField] private Transform mh_objThisTransf;
    [SerializeField] private Collider2D mh_collider;
    [SerializeField] private Animator mh_objThisAnimator;
    /// <summary>
    /// Instrument step counter; it is set to 0 by f_ResetAnimal, and subclasses may override its
    /// accessors.
    /// </summary>
    private int m_currentInstrumentStep;
    private System.Collections.IEnumerator m_moveToOffice;
    private bool m_isCured;

    #region Main 

    public Collider2D f_GetCollider()
    {
        return mh_collider;
    }

    public Transform f_GetTransform()
    {
        return mh_objThisTransf;
    }

    //Start The Character
    public virtual void f_StartAnimal()
    {

    }

    public virtual void f_ResetAnimal()
    {
        m_moveToOffice = null;
        f_GetAnimal().SetActive(false);
        m_currentInstrumentStep = 0;
        f_SetIsCuredState(false);
    }

    public GameObject f_GetAnimal()
    {
        return mh_objThis;
    }

    public C_Enums.Animal f_GetAnimalType()
    {
        return me_animal;
    }
    #endregion

    #region Mouse Control
    public virtual void f_PickItem()
    {

    }

    public virtual void f_CarryingItem(Collider2D coll, Vector3 mousePosition)
    {

    }

    public virtual void f_ReleaseItem(bool isWithCollider)
    {

    }
    #endregion

    public virtual int f_GetCurrentInstrumentStep()
    {
        return m_currentInstrumentStep;
    }

    public virtual void f_SetCurrentInstrumentStep(int step)
    {
        m_currentInstrumentStep = step;
    }

    /// <summary>
    /// The base class rejects every instrument at every step; only an override can accept one.
    /// </summary>
    public virtual bool f_CheckInstrumentStep(C_Enums.Item instrument, int step)
    {
        return false;
    }

    public virtual void f_MoveToOffice()
    {
        // Any earlier glide is stopped first, so two coroutines never write the position at once.
        if (m_moveToOffice != null)
        {
            StopCoroutine(m_moveToOffice);
        }

        m_moveToOffice = moveToOffice();
        StartCoroutine(m_moveToOffice);
    }

    private System.Collections.IEnumerator moveToOffice()
    {
        float step = 0f;
        Vector3 startPosition = f_GetTransform().position;
        Vector3 endPosition = new Vector3(0, 0, 0);

        while (step < 1)
        {
            // Step grows by elapsed seconds, so the glide lasts about one second, and the clamp
            // makes the last frame land exactly on the origin.
            step += Time.deltaTime;
            step = step > 1 ? 1 : step;

            // SmoothStep eases the motion at both ends; for example, step 0.25 puts the animal
            // 0.15625 of the way from its start to the origin.
            f_GetTransform().position = Vector3.Lerp(startPosition, endPosition, Mathf.SmoothStep(0, 1, step));
            yield return null;
        }
    }

    public bool f_GetIsCuredState()
    {
        return m_isCured;
    }

    public void f_SetIsCuredState(bool state)
    {
        m_isCured = state;
    }

    public Animator f_GetAnimator()
    {
        return mh_objThisAnimator;
    }
    
    public void f_SetAnimator(Animator animator)
    {
        mh_objThisAnimator = animator;
    }

    /// <summary>
    /// The base class returns a fresh, empty C_Tip; subclasses return their own.
    /// </summary>
    public virtual C_Tip f_GetTip(C_Enums.Item tip)
    {
        return new C_Tip();
    }
}
