/*
 * Treats a crocodile bruise with ice at instrument step 5. f_StartBruise shows the bruise and
 * starts its ice, and f_ResetBruise hides both bruise and blush and resets the ice. Holding the
 * ice over the bruise counts toward m_iceTimer. A release marks step 5, fades the blush in, plays
 * the cure effect, hides the bruise and adds 0.5 to the progress bar. When the container reports
 * ice on every bruise, the tool is parked and the container starts making the ice removable.
 */
using System.Collections;
using UnityEngine;

public class C_BruiseCrocodile : C_Bruise
{
    #region Variables

    [SerializeField] private SpriteRenderer mh_objBruiseSprRend;
    /// <summary>
    /// Seconds the ice must overlap before f_Return is called while no ice has been placed.
    /// </summary>
    [SerializeField] private float m_iceTimer;
    /// <summary>
    /// Blush sprites that fade from transparent to opaque white once the ice is placed.
    /// </summary>
    [SerializeField] private SpriteRenderer[] mmh_objBlushSprRend;

    #region Instruments holds
    private float m_holdIce;
    #endregion
    //SENSORS
    private bool m_IceState;

    /// <summary>
    /// Handle of the blush fade, so a new fade can stop the one still running.
    /// </summary>
    private IEnumerator m_blushCheeks;
    #endregion

    #region public

    /// <summary>
    /// f_GetIce must return a component here; with no ice assigned, this call throws
    /// NullReferenceException.
    /// </summary>
    public override void f_StartBruise()
    {
        base.f_StartBruise();
        m_holdIce = 0;
        f_GetIce().f_Start();
        mh_objBruiseSprRend.color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// After the base reset, the blush sprites go fully transparent and the bruise sprite is
    /// hidden.
    /// </summary>
    public override void f_ResetBruise()
    {
        base.f_ResetBruise();
        m_holdIce = 0;
        m_blushCheeks = null;
        m_IceState = false;

        foreach (SpriteRenderer spriteRend in mmh_objBlushSprRend)
        {
            spriteRend.color = new Color(1, 1, 1, 0);
        }

        f_GetIce().f_Reset();
        mh_objBruiseSprRend.color = new Color(1, 1, 1, 0);
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            // Only ice counts, and only while the current animal's step is 5.
            if (f_CompareInstruments(coll, C_Enums.Item.Ice, 5))
            {
                //ICE
                f_Ice(false, coll.GetComponent<C_Instrument>());
            }
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            m_holdIce = 0;
        }
    }

    public override void f_OnRelease(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            if (f_CompareInstruments(coll, C_Enums.Item.Ice, 5))
            {
                //ICE
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_Ice(true, coll.GetComponent<C_Instrument>());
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
        return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded) && C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);
    }

    #region Ice

    public void f_Ice(bool isReleased, C_Instrument ice)
    {
        if (isReleased)
        {
            // The ice component's state decides whether this bruise already has ice. Once it is
            // set, later releases do nothing.
            if (!f_GetIce().f_GetState())
            {
                f_SetIsCompletedState(5, true);
                f_SetBlushActive();
                f_CureEffect();
                f_GetIce().f_SetState(true);
                mh_objBruiseSprRend.color = new Color(1, 1, 1, 0);
                // Progress grows by 0.5 through the container, which skips the update once the bar
                // is at 1 or more; from 0.5, the bar goes to 1.
                f_GetBruisesContainer().f_UpdateProgress(0.5f, true);

                // This is true only once every bruise in the container has ice, so the last bruise
                // to be iced parks the tool and starts ice removal.
                if (f_GetBruisesContainer().f_CheckIce())
                {
                    ice.f_GetTransform().localPosition = ice.f_GetHidePoint().localPosition;
                    ice.f_SetIsCompletedState(true);
                    f_GetBruisesContainer().f_SetIceRemovable();
                }
                else
                {
                    // While other bruises still lack ice, the tool goes to its local origin and is
                    // not marked complete.
                    ice.f_GetTransform().localPosition = Vector3.zero;
                }
            }
        }
        else
        {
            // The counter gains deltaTime per frame and is compared to m_iceTimer, so it takes
            // m_iceTimer seconds.
            if (m_holdIce < m_iceTimer)
            {
                m_holdIce += Time.deltaTime;
            }
            else
            {
                // Past the threshold, f_Return runs on every stay callback while this bruise has
                // no ice.
                if (!f_GetIce().f_GetState())
                {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    private void f_SetBlushActive()
    {
        if (m_blushCheeks != null)
        {
            StopCoroutine(m_blushCheeks);
        }

        m_blushCheeks = setBlushActive();
        StartCoroutine(m_blushCheeks);
    }

    /// <summary>
    /// Lerps alpha from 0 to 1 by the accumulated deltaTime, clamped at 1, so the fade takes about
    /// one second. The handle is cleared when the fade ends.
    /// </summary>
    IEnumerator setBlushActive()
    {
        float step = 0;

        while (step < 1)
        {
            step += Time.deltaTime;
            step = step > 1 ? 1 : step;
            
            foreach(SpriteRenderer spriteRend in mmh_objBlushSprRend)
            {
                spriteRend.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), step);
            }
            yield return null;
        }
        m_blushCheeks = null;
    }
    #endregion
    #endregion


    private C_UIProgressBar f_GetProgressBar()
    {
        return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
    }
}
