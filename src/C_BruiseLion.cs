/*
 * Treats a lion bruise with ice at instrument step 0, using the same hold-and-release flow as the
 * crocodile bruise but without the blush. Start shows the bruise sprite and starts the ice, and
 * reset hides the sprite and resets the ice. A release marks step 0, records the ice, hides the
 * bruise, adds 0.5 to progress and plays the cure effect. The tool is then either parked or sent
 * to its local origin, depending on whether every bruise has ice.
 */
using UnityEngine;

public class C_BruiseLion : C_Bruise
{
    #region Variables

    [SerializeField] private SpriteRenderer mh_objBruiseSprRend;
    [SerializeField] private float m_iceTimer;

    #region Instruments holds
    private float m_holdIce;
    #endregion
    //SENSORS
    private bool m_IceState;
    #endregion

    #region public

    public override void f_StartBruise()
    {
        base.f_StartBruise();
        m_holdIce = 0;
        f_GetIce().f_Start();
        mh_objBruiseSprRend.color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// The hold counter is not zeroed here; f_StartBruise does that.
    /// </summary>
    public override void f_ResetBruise()
    {
        base.f_ResetBruise();
        f_GetIce().f_Reset();
        mh_objBruiseSprRend.color = new Color(1, 1, 1, 0);
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            // Ice counts here only at step 0.
            if (f_CompareInstruments(coll, C_Enums.Item.Ice, 0))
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
            if (f_CompareInstruments(coll, C_Enums.Item.Ice, 0))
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
            // Guarded by the ice component's state, so each bruise accepts ice once until it is
            // reset.
            if (!f_GetIce().f_GetState())
            {
                f_SetIsCompletedState(0, true);
                f_GetIce().f_SetState(true);
                mh_objBruiseSprRend.color = new Color(1, 1, 1, 0);
                // Adds half to the bar. For example, two lion bruises each adding 0.5 take it from
                // 0 to 1, and once it reaches 1 the container skips further adds.
                f_GetBruisesContainer().f_UpdateProgress(0.5f, true);
                f_CureEffect();

                // When this was the last bruise without ice, the tool is hidden and marked
                // complete, and the container starts ice removal.
                if (f_GetBruisesContainer().f_CheckIce())
                {
                    ice.f_GetTransform().localPosition = ice.f_GetHidePoint().localPosition;
                    ice.f_SetIsCompletedState(true);
                    f_GetBruisesContainer().f_SetIceRemovable();
                }
                else
                {
                    // Otherwise the tool goes to its local origin and stays incomplete.
                    ice.f_GetTransform().localPosition = Vector3.zero;
                }
            }
        }
        else
        {
            // The hold threshold is reached after m_iceTimer seconds of continuous
            // overlap. Leaving the trigger resets it.
            if (m_holdIce < m_iceTimer)
            {
                m_holdIce += Time.deltaTime;
            }
            else
            {
                // f_Return is called on each stay callback past the threshold while this bruise
                // has no ice.
                if (!f_GetIce().f_GetState())
                {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }
    #endregion
    #endregion

    private C_UIProgressBar f_GetProgressBar()
    {
        return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
    }

    /// <summary>
    /// Casts the panel's Instuments element; the cast throws if that element is not a
    /// C_UIInstruments.
    /// </summary>
    private C_UIInstruments f_GetInstruments()
    {
        return (C_UIInstruments)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Instuments);
    }
}
