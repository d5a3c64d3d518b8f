/*
 * Handles the lion's bones check with the x-ray at instrument step 5. f_Start arms m_bonesState,
 * and f_Reset disarms it and clears the six step flags and the hold counter. While a matching
 * x-ray overlaps, the stay callback adds to the hold time. A release passed in through f_OnRelease
 * uses up the armed state, parks the tool and moves the x-ray and inventory UI elements, so each
 * arming lets one release take effect.
 */
using UnityEngine;

public class C_BonesLion : MonoBehaviour
{
    #region Variables

    [SerializeField] private Collider2D mh_objThisCollider;

    [Header("Cure")]
    [SerializeField] private float m_bonesTimer;
    [SerializeField] private ParticleSystem mh_objSparksparticles;

    /// <summary>
    /// Seconds of overlap so far, compared with m_bonesTimer and zeroed when any instrument leaves
    /// the trigger.
    /// </summary>
    private float m_holdBones;

    //SENSORS
    private bool m_bonesState;

    //STEPS STATES
    private bool[] mm_isCompletedState;
    #endregion

    #region public

    /// <summary>
    /// Arms the bones state. Without it, a release does nothing and the hold branch never calls
    /// f_Return.
    /// </summary>
    public void f_Start()
    {
        f_SetBonesState(true);
    }

    /// <summary>
    /// Allocates the step flags read by the accessors below and disarms the bones state, so it must
    /// run before those accessors are used.
    /// </summary>
    public void f_Reset()
    {
        mm_isCompletedState = new bool[] { false, false, false, false, false, false };
        m_holdBones = 0;
        f_SetBonesState(false);
    }

    public void OnTriggerStay2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            // Only an x-ray counts, and only while the current animal's step is 5.
            if (f_CompareInstruments(coll, C_Enums.Item.XRay, 5))
            {
                //XRAY
                f_Bones(false, coll.GetComponent<C_Instrument>());
            }
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            m_holdBones = 0;
        }
    }

    public void f_OnRelease(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            if (f_CompareInstruments(coll, C_Enums.Item.XRay, 5))
            {
                //XRAY
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_Bones(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
        }
    }

    private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step)
    {
        return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded) && C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);
    }

    #region Bones

    /// <summary>
    /// On release, it clears the bones state, hides the tool, moves the x-ray panel in and moves
    /// the inventory to the current step. While held, the counter gains deltaTime per frame
    /// until it reaches m_bonesTimer.
    /// </summary>
    public void f_Bones(bool isReleased, C_Instrument xrays)
    {
        if (isReleased)
        {
            // The armed state is cleared first, so a repeated release has no effect until f_Start
            // runs again.
            if (f_GetBonesState())
            {
                f_SetBonesState(false);
                xrays.f_SetIsCompletedState(true);
                xrays.f_GetTransform().localPosition = xrays.f_GetHidePoint().localPosition;
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.XRay).f_Move(Vector3.zero, true);
                // The inventory element is given the current step number rather than a position.
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory).f_Move(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep(), false);
            }
        }
        else
        {
            if (m_holdBones < m_bonesTimer)
            {
                m_holdBones += Time.deltaTime;
            }
            else
            {
                // f_Return fires only while the state is still armed, and it fires on every
                // further stay callback because the counter stops growing.
                if (f_GetBonesState())
                {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    public bool f_GetBonesState()
    {
        return m_bonesState;
    }

    public void f_SetBonesState(bool state)
    {
        m_bonesState = state;
    }
    #endregion


    /// <summary>
    /// Indices 0 to 5 are valid after f_Reset, and earlier calls throw NullReferenceException.
    /// </summary>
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
    #endregion


}
