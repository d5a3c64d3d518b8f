/*
 * Drives the giraffe's two treatment steps: an x-ray at instrument step 4 and a splint at step 5.
 * While a matching instrument overlaps the body, the trigger callbacks add to a hold time, and
 * leaving the trigger zeroes it. Once the hold time reaches the configured timer and the step is
 * still not applied, the input controller's f_Return is called with the mouse's world position. A
 * release passed in through f_OnRelease applies the step, shows its visuals and fills the progress
 * bar. The six step flags are allocated only by f_ResetBody, so it must run before any step is
 * applied.
 */
using System.Collections;
using UnityEngine;

public class C_BodyGiraffe : MonoBehaviour
{
    #region Variables

    [SerializeField] private Collider2D mh_objThisCollider;

    [Header("Cure")]
    [SerializeField] private GameObject mh_objSplint;
    [SerializeField] private GameObject mh_objXRaysBody;
    [SerializeField] private SpriteRenderer mh_objSmileSprRend;
    /// <summary>
    /// Seconds of continuous overlap with the splint before f_Return is invoked; m_xraysTimer below
    /// does the same for the x-ray.
    /// </summary>
    [SerializeField] private float m_splintTimer;
    [SerializeField] private float m_xraysTimer;
    [SerializeField] private ParticleSystem mh_objSparksparticles;

    //INSTRUMENTS HOLDS
    private float m_holdSplint;
    /// <summary>
    /// Hold counters in seconds, grown in the stay callback and zeroed when any instrument exits or
    /// the body is reset.
    /// </summary>
    private float m_holdXRays;

    //SENSORS
    private bool m_xraysState;
    private bool m_splintState;

    //STEPS STATES
    private bool[] mm_isCompletedState;

    /// <summary>
    /// Handle kept so that a restart or f_ResetBody can stop the running x-ray coroutine.
    /// </summary>
    private IEnumerator m_xrays;
    private IEnumerator m_smile;
    #endregion

    #region public

    public void f_StartBody()
    {

    }

    /// <summary>
    /// Call this before reusing the body. It stops the x-ray coroutine, clears both coroutine
    /// handles, hides the splint and x-ray views, and allocates six step flags (indices 0 to 5).
    /// </summary>
    public void f_ResetBody()
    {
        // A pending coroutine that is not stopped would, after its two-second wait, set step 4 in
        // the newly allocated flags and hide the x-ray view again.
        if (m_xrays != null)
        {
            StopCoroutine(m_xrays);
        }
        m_xrays = null;
        m_smile = null;
        f_SetXRaysState(false);
        f_SetSplintState(false, null);
        mm_isCompletedState = new bool[] { false, false, false, false, false, false };
        mh_objSmileSprRend.enabled = false;
        m_holdSplint = 0;
        m_holdXRays = 0;
        mh_objSplint.SetActive(false);
        mh_objXRaysBody.SetActive(false);
    }

    /// <summary>
    /// Unity calls this once per physics step for each collider still overlapping the trigger.
    /// Time.deltaTime read here gives the fixed timestep, so the hold counters advance by that
    /// amount per call.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            // The x-ray branch is tested first and needs step 4, while the splint needs step 5.
            // Any other instrument or step leaves the counters untouched.
            if (f_CompareInstruments(coll, C_Enums.Item.XRay, 4))
            {
                //XRAY
                f_XRays(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Splint, 5))
            {
                //SPLINT
                f_Splint(false, coll.GetComponent<C_Instrument>());
            }
        }
    }

    /// <summary>
    /// Any instrument leaving zeroes both counters, whichever one was being held.
    /// </summary>
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            m_holdSplint = 0;
            m_holdXRays = 0;
        }
    }

    /// <summary>
    /// Acts only when the instrument reports its releasing flag. Clearing that flag afterwards
    /// makes each release count once, even if this is called again for the same collider.
    /// </summary>
    public void f_OnRelease(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            if (f_CompareInstruments(coll, C_Enums.Item.XRay, 4))
            {
                //XRAY
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_XRays(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Splint, 5))
            {
                //SPLINT
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_Splint(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
        }
    }

    /// <summary>
    /// Algorithm for checking whether the selected Item and step is required to continue animal's treatment
    /// </summary>
    /// <param name="coll">Tool that was selected</param>
    /// <param name="instrumentNeeded">Type of the Item that is required</param>
    /// <param name="step">Current treatment step for the selected animal</param>
    /// <returns>Returns whether it is required or not</returns>
    private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step)
    {
        // Both the instrument type and the current animal's instrument step must match, and the
        // step is read from the game scenes on each call.
        return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded) && C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);
    }

    #region XRay

    /// <summary>
    /// On release, applies the x-ray once and parks the tool at its hide point. While held, the
    /// counter grows by deltaTime against m_xraysTimer. With a timer of 2 it reaches 2 after 2 s.
    /// </summary>
    public void f_XRays(bool isReleased, C_Instrument xrays)
    {
        if (isReleased)
        {
            // Once the x-ray state is set, later releases change nothing until f_ResetBody clears
            // it.
            if (!f_GetXRaysState())
            {
                xrays.f_SetIsCompletedState(true);
                // The tool is marked complete and parked at its hide point before the body state
                // changes.
                xrays.f_GetTransform().localPosition = xrays.f_GetHidePoint().localPosition;
                f_SetXRaysState(true, xrays);
            }
        }
        else
        {
            if (m_holdXRays < m_xraysTimer)
            {
                m_holdXRays += Time.deltaTime;
            }
            else
            {
                if (!f_GetXRaysState())
                {
                    // Because the counter stops growing at the threshold, f_Return is called on
                    // every further stay callback until the x-ray is applied or the tool leaves
                    // the trigger.
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    /// <summary>
    /// With false it only hides the x-ray body and clears the flag. With true it also marks step 4,
    /// starts the x-ray coroutine and sets the progress bar to 1 with animation. A true call made
    /// before f_ResetBody has allocated the flags throws NullReferenceException.
    /// </summary>
    private void f_SetXRaysState(bool state, C_Instrument xrays = null)
    {
        mh_objXRaysBody.SetActive(state);
        m_xraysState = state;

        if (state)
        {
            f_SetIsCompletedState(4, true);
            f_UseXRays(xrays);
            f_GetProgressBar().f_SetValue(1, true);
        }
    }

    private bool f_GetXRaysState()
    {
        return m_xraysState;
    }

    private void f_UseXRays(C_Instrument xrays)
    {
        // Stopping the running coroutine first keeps only one x-ray timer alive at a time.
        if (m_xrays != null)
        {
            StopCoroutine(m_xrays);
        }

        m_xrays = useXRays(xrays);
        StartCoroutine(m_xrays);
    }

    /// <summary>
    /// Plays the signal sound, then after two seconds marks step 4 and hides the x-ray view.
    /// </summary>
    IEnumerator useXRays(C_Instrument xrays)
    {
        C_Audio.f_PlayFX("XRaysSignal");
        yield return new WaitForSeconds(2f);
        f_SetIsCompletedState(4, true);
        mh_objXRaysBody.SetActive(false);
    }
    #endregion

    #region Splints

    /// <summary>
    /// Same hold-and-release flow as f_XRays, applied to the splint at step 5 with m_splintTimer as
    /// the hold limit.
    /// </summary>
    public void f_Splint(bool isReleased, C_Instrument splint)
    {
        if (isReleased)
        {
            if (!f_GetSplintState())
            {
                splint.f_SetIsCompletedState(true);
                splint.f_GetTransform().localPosition = splint.f_GetHidePoint().localPosition;
                f_SetSplintState(true, splint);
            }
        }
        else
        {
            if (m_holdSplint < m_splintTimer)
            {
                m_holdSplint += Time.deltaTime;
            }
            else
            {
                if (!f_GetSplintState())
                {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    /// <summary>
    /// False only deactivates the splint object. True marks step 5, shows the smile, plays the
    /// splint sound and the cure effect, and fills the progress bar.
    /// </summary>
    private void f_SetSplintState(bool state, C_Instrument splint)
    {
        mh_objSplint.SetActive(state);

        if (state)
        {
            f_SetIsCompletedState(5, true);
            mh_objSmileSprRend.enabled = true;
            C_Audio.f_PlayFX("SplintPutOn");
            f_CureEffect();
            f_GetProgressBar().f_SetValue(1, true);
        }
    }

    /// <summary>
    /// The splint state is the splint object's activeInHierarchy rather than a stored flag, so it
    /// also reads false while a parent object is inactive.
    /// </summary>
    private bool f_GetSplintState()
    {
        return mh_objSplint.activeInHierarchy;
    }


    #endregion

    private C_UIProgressBar f_GetProgressBar()
    {
        // The explicit cast throws InvalidCastException if the panel's ProgressBar element is not
        // a C_UIProgressBar.
        return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
    }

    /// <summary>
    /// Valid steps are 0 to 5 once f_ResetBody has run. Other indices throw
    /// IndexOutOfRangeException, and any call before the reset throws NullReferenceException.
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

    /// <summary>
    /// Plays the sparks particle system and the cure sound; f_SetSplintState calls it when the
    /// splint goes on.
    /// </summary>
    public virtual void f_CureEffect()
    {
        f_GetParticles().Play();
        C_Audio.f_PlayFX("Cure");
    }

    #endregion


}
