/*
 * Runs the hippo head's treatment steps by matching each instrument in the trigger against the
 * animal's current instrument step: 2 thermometer, 3 mixture, 4 paper towel, 5 nasal spray. For
 * the thermometer, paper towel and spray, holding the instrument accumulates time, and reaching
 * the timer without a release hands the pointer position to the input controller's f_Return. A
 * release reported through f_OnRelease marks the step complete, fills the progress bar and starts
 * a coroutine that animates the instrument and then returns it to its hide point. The mixture
 * instead fills this head's own progress value continuously while the mouth animator is held open.
 * f_Reset must run first, because it allocates the completion array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_HeadHippo : MonoBehaviour
{
    [SerializeField]
    private Collider2D mh_objthisCollider;
    [SerializeField]
    private Transform mh_objSnotTransf;
    [SerializeField]
    private float m_thermometerTimer;
    [SerializeField]
    private float m_paperTowelTimer;
    [SerializeField]
    private float m_nasalSprayTimer;
    [SerializeField]
    private float m_mixtureTimer;
    [SerializeField]
    private C_MouthHippo mc_MouthHippo;
    [SerializeField]
    private C_ThermometerMouth mc_ThermometerMouth;
    [SerializeField]
    private ParticleSystem mh_objSparksparticles;

    /// <summary>
    /// Handles to running coroutines, kept so a new use can stop the previous one on the same
    /// instrument.
    /// </summary>
    private IEnumerator m_thermometerUse;
    private IEnumerator m_sprayUse;
    private IEnumerator m_paperTowelUse;

    /// <summary>
    /// Once set, these states stop a second release from repeating the step until f_Reset clears
    /// them.
    /// </summary>
    private bool m_thermometerState;
    private bool m_nasalSprayState;
    private bool m_paperTowelState;

    /// <summary>
    /// Hold timers in seconds. Leaving the trigger zeroes all of them except m_holdMixture.
    /// </summary>
    private float m_holdThermometer;
    private float m_holdPaperTowel;
    private float m_holdNasalSpray;
    private float m_holdMixture;

    /// <summary>
    /// Fraction from 0 to 1 used only by the mixture step.
    /// </summary>
    private float m_progressValue;

    private bool[] mm_isCompletedState;

    public void f_Start()
    {
        mc_MouthHippo.f_Start();
    }

    public void f_Reset()
    {
        // Six slots indexed by step number. This class writes steps 2, 4 and 5.
        mm_isCompletedState = new bool[] { false, false, false, false, false, false };
        m_thermometerState = false;
        m_nasalSprayState = false;
        m_paperTowelState = false;
        m_holdThermometer = 0;
        m_holdPaperTowel = 0;
        m_holdNasalSpray = 0;
        m_holdMixture = 0;
        f_SetProgressValue(0);
        // Restores the snot that the paper towel coroutine shrinks to zero.
        mh_objSnotTransf.localScale = new Vector3(1, 1, 1);
        mc_MouthHippo.f_Reset();
        mc_ThermometerMouth.f_Reset();
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            // The step comparison makes the branches mutually exclusive, since only one step can
            // be current.
            if (f_CompareInstruments(coll, C_Enums.Item.Thermometer, 2))
            {
                f_Thermometer(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Mixture, 3))
            {
                f_Mixture(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.PaperTowel, 4))
            {
                f_PaperTowel(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.NasalSpray, 5))
            {
                f_NasalSpray(false, coll.GetComponent<C_Instrument>());
            }
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        // Pulling the mixture away before it is finished closes the mouth again, but its
        // accumulated time is kept.
        if (coll && coll.GetComponent<C_Instrument>() && f_CompareInstruments(coll, C_Enums.Item.Mixture, 3) && f_GetProgressValue() < 1.0f)
        {
            if (mc_MouthHippo.f_GetAnimator().GetBool("isOpened").Equals(true))
            {
                mc_MouthHippo.f_GetAnimator().SetBool("isClosed", true);
                mc_MouthHippo.f_GetAnimator().SetBool("isOpened", false);
            }
        }
        // Any instrument leaving zeroes these hold timers, so those instruments must be held
        // continuously. The mixture timer is left untouched, so its progress resumes on the next
        // contact.
        if (coll && coll.GetComponent<C_Instrument>())
        {
            m_holdThermometer = 0;
            m_holdPaperTowel = 0;
            m_holdNasalSpray = 0;
        }
    }

    public void f_OnRelease(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            if (f_CompareInstruments(coll, C_Enums.Item.Thermometer, 2))
            {
                // The releasing flag is cleared right after handling, so the same release is not
                // processed a second time.
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_Thermometer(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.PaperTowel, 4))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_PaperTowel(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.NasalSpray, 5))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_NasalSpray(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
        }
    }

    private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step)
    {
        // True only when the instrument type matches and the animal is at the given instrument
        // step.
        return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded) && C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);
    }

    // Thermometer
    public void f_Thermometer(bool isReleased, C_Instrument thermometer)
    {
        // A release completes the step only once. Later releases are ignored while the state is
        // true.
        if (isReleased)
        {
            if (!f_GetThermometerState())
            {
				f_SetThermometerState(true, thermometer);
            }
        }
        else
        {
            // Hold path: each frame in contact adds time until the timer is reached.
            if (m_holdThermometer < m_thermometerTimer)
            {
                // Counts seconds against the timer, so with a timer of 2 the hold lasts 2 seconds.
                m_holdThermometer += Time.deltaTime;
            }
            else
            {
                // After the timer, if no release has happened, the pointer's world position goes
                // to the input controller's f_Return on every following frame of contact.
                if (!f_GetThermometerState())
                {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    private void f_SetThermometerState(bool state)
    {
        m_thermometerState = state;
    }

    private void f_SetThermometerState(bool state, C_Instrument thermometer)
    {
        // A false state changes nothing. Only true runs the completion sequence.
        if (state == true)
        {
            m_thermometerState = state;
            f_SetIsCompletedState(2, true);
            thermometer.f_SetIsCompletedState(true);
            // The collider stays off during the coroutine so the instrument cannot trigger again.
            // thermometerUse turns it back on.
            thermometer.f_GetCollider().enabled = false;
            thermometer.f_GetTransform().localPosition = thermometer.f_GetHidePoint().localPosition;
            thermometer.f_GetInstrumentEffect().f_TriggerEffect(true);
            // The bar jumps straight to full for this one-shot step.
            f_GetProgressBar().f_SetValue(1, true);
            f_ThermometerUse(thermometer);
        }
    }

    public bool f_GetThermometerState()
    {
        return m_thermometerState;
    }

    public void f_ThermometerUse(C_Instrument spray)
    {
        // Stopping the earlier run keeps two coroutines from moving the same instrument at once.
        if (m_thermometerUse != null)
        {
            StopCoroutine(m_thermometerUse);
        }
        m_thermometerUse = thermometerUse(spray);
        StartCoroutine(m_thermometerUse);
    }

    private IEnumerator thermometerUse(C_Instrument thermometer)
    {
        mc_ThermometerMouth.f_SetState(true);
        mc_ThermometerMouth.f_GetAnimator().SetTrigger("start");
        // The mouth thermometer animation runs for 2.5 seconds before the cure effect and the
        // instrument's return.
        yield return new WaitForSeconds(2.5f);
        f_CureEffect();
        mc_ThermometerMouth.f_SetState(false);
        thermometer.f_GetTransform().localPosition = thermometer.f_GetHidePoint().localPosition;
        thermometer.f_SetIsCurrentlyUsedState(false);
        thermometer.f_GetCollider().enabled = true;
        // Clearing the handle means the next call has nothing to stop.
        m_thermometerUse = null;
    }

    // Paper Towel
    /// <summary>
    /// Keeping Paper towel on the Hippo Nose but another function will cause effect after the existence on the nose
    /// </summary>
    /// <param name="paperTowel">Paper Towel instrument</param>
    public void f_PaperTowel(bool isReleased, C_Instrument paperTowel)
    {
        if (isReleased)
        {
            if (!f_GetPaperTowelState())
            {
                f_SetPaperTowelState(true, paperTowel);
            }
        }
        else
        {
            if (m_holdPaperTowel < m_paperTowelTimer)
            {
                m_holdPaperTowel += Time.deltaTime;
            }
            else
            {
                if (!f_GetPaperTowelState())
                {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    private void f_SetPaperTowelState(bool state)
    {
        m_paperTowelState = state;
    }

    public bool f_GetPaperTowelState()
    {
        return m_paperTowelState;
    }

    private void f_SetPaperTowelState(bool state, C_Instrument paperTowel)
    {
        if (state == true)
        {
            m_paperTowelState = state;
            f_SetIsCompletedState(4, true);
            paperTowel.f_SetIsCompletedState(true);
            paperTowel.f_GetCollider().enabled = false;
            // Snaps the towel 0.1 units below the center of the head collider's bounds. The
            // coroutine keeps it there each frame.
            paperTowel.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.1f, paperTowel.f_GetTransform().position.z);
            paperTowel.f_GetInstrumentEffect().f_TriggerEffect(true);
            C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar).f_SetValue(1, true);
            f_PaperTowelUse(paperTowel);
        }
    }

    public void f_PaperTowelUse(C_Instrument paperTowel)
    {
        if (m_paperTowelUse != null)
        {
            StopCoroutine(m_paperTowelUse);
        }
        m_paperTowelUse = paperTowelUse(paperTowel);
        StartCoroutine(m_paperTowelUse);
    }

    private IEnumerator paperTowelUse(C_Instrument paperTowel)
    {
        float step = 0;
        C_Audio.f_PlayFX("PaperTowelUse");
        // Each phase takes about 0.5 seconds because step grows at 2 per second. At 60 fps that is
        // about 0.033 per frame, or roughly 15 frames.
        while (step < 1.0f)
        {
            step += Time.deltaTime * 2;
            // Clamped so the final frame lands exactly on 1, which the alpha lerp of the second
            // phase relies on.
            step = step > 1.0f ? 1.0f : step;
            paperTowel.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.1f, paperTowel.f_GetTransform().position.z);
            yield return null;
        }
        // Between the two phases the snot is hidden by scaling x and y to zero.
        mh_objSnotTransf.localScale = new Vector3(0, 0, 1);
        step = 0;
        while (step < 1.0f)
        {
            step += Time.deltaTime * 2;
            step = step > 1.0f ? 1.0f : step;
            paperTowel.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.1f, paperTowel.f_GetTransform().position.z);
            // Second phase fades the towel from opaque to fully transparent while it stays pinned
            // under the nose.
            paperTowel.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), step);
            yield return null;
        }
        f_CureEffect();
        paperTowel.f_GetTransform().localPosition = paperTowel.f_GetHidePoint().localPosition;
        // Alpha is restored after the towel is hidden, so it shows normally on its next use.
        paperTowel.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        paperTowel.f_SetIsCurrentlyUsedState(false);
        paperTowel.f_GetCollider().enabled = true;
        m_paperTowelUse = null;

    }

    // Nasal Spray
    public void f_NasalSpray(bool isReleased, C_Instrument spray)
    {
        if (isReleased)
        {
            if (!f_GetNasalSprayState())
            {
                f_SetNasalSprayState(true, spray);
            }
        }
        else
        {
            if (m_holdNasalSpray < m_nasalSprayTimer)
            {
                m_holdNasalSpray += Time.deltaTime;
            }
            else
            {
                if (!f_GetNasalSprayState())
                {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    private void f_SetNasalSprayState(bool state)
    {
        m_nasalSprayState = state;
    }

    private void f_SetNasalSprayState(bool state, C_Instrument spray)
    {
        if (state == true)
        {
            m_nasalSprayState = state;
            f_SetIsCompletedState(5, true);
            spray.f_SetIsCompletedState(true);
            spray.f_GetCollider().enabled = false;
            // Placed first at the collider's transform position. sprayUse then re-pins it 0.2
            // units below the bounds center every frame.
            spray.f_GetTransform().position = new Vector3(f_GetCollider().transform.position.x, f_GetCollider().transform.position.y, spray.f_GetTransform().position.z);
            spray.f_GetInstrumentEffect().f_TriggerEffect(true);
            C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar).f_SetValue(1, true);
            f_SprayUse(spray);
        }
    }

    public bool f_GetNasalSprayState()
    {
        return m_nasalSprayState;
    }

    public void f_SprayUse(C_Instrument spray)
    {
        if (m_sprayUse != null)
        {
            StopCoroutine(m_sprayUse);
        }
        m_sprayUse = sprayUse(spray);
        StartCoroutine(m_sprayUse);
    }

    private IEnumerator sprayUse(C_Instrument spray)
    {
        float step = 0;
        // Growing by deltaTime / 1.4 makes step reach 1 after about 1.4 seconds.
        float time = 1.0f / 1.4f;
        while (step < 1.0f)
        {
            step += Time.deltaTime * time;
            step = step > 1.0f ? 1.0f : step;
            spray.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.2f, spray.f_GetTransform().position.z);
            yield return null;
        }
        f_CureEffect();
        spray.f_GetTransform().localPosition = spray.f_GetHidePoint().localPosition;
        spray.f_SetIsCurrentlyUsedState(false);
        spray.f_GetCollider().enabled = true;
        // After the spray returns to its hide point, the mouth plays its happy trigger.
        mc_MouthHippo.f_GetAnimator().SetTrigger("happy");
        m_sprayUse = null;
    }

    // Mixture
    public void f_Mixture(bool isReleased, C_Instrument mixture)
    {
        // Runs only while the mixture progress is below 1, opening the mouth if it is not already
        // open.
        if (f_GetProgressValue() < 1.0f)
        {
            if (mc_MouthHippo.f_GetAnimator().GetBool("isOpened").Equals(false))
            {
                mc_MouthHippo.f_GetAnimator().SetBool("isClosed", false);
                mc_MouthHippo.f_GetAnimator().SetBool("isOpened", true);
            }
            m_holdMixture += Time.deltaTime;
            // InverseLerp clamps to the range 0 to 1. With m_mixtureTimer of 3, 1.5 seconds of
            // total contact gives 0.5.
            f_SetProgressValue(Mathf.InverseLerp(0, m_mixtureTimer, m_holdMixture));
            // Writes the absolute fraction to the bar without animation, unlike the additive
            // overload in the dirt and bruise containers.
            f_UpdateProgress(f_GetProgressValue(), false);
            // The guard above stops further calls once progress hits 1, so the cure and mouth
            // closing happen once per reset.
            if (f_GetProgressValue() >= 1.0f)
            {
                f_CureEffect();
                if (mc_MouthHippo.f_GetAnimator().GetBool("isClosed").Equals(false))
                {
                    mc_MouthHippo.f_GetAnimator().SetBool("isOpened", false);
                    mc_MouthHippo.f_GetAnimator().SetBool("isClosed", true);
                }
                if (mixture.f_GetIsCompletedState().Equals(false))
                {
                    mixture.f_SetIsCompletedState(true);
                }
            }
        }
    }

    public Collider2D f_GetCollider()
    {
        return mh_objthisCollider;
    }

	private C_UIProgressBar f_GetProgressBar()
	{
		return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
	}

	public void f_UpdateProgress(float value, bool withAnimation)
	{
		// Once the bar is at 1, later writes from here change nothing.
		if (f_GetProgressBar().f_GetCurrentValue() < 1.0f)
		{
			f_GetProgressBar().f_SetValue(value, withAnimation);
		}
    }

    public void f_SetProgressValue(float value)
    {
        m_progressValue = value;
    }

    public float f_GetProgressValue()
    {
        return m_progressValue;
    }

    public virtual bool f_GetIsCompletedState(int step)
    {
        // Indexes the array that f_Reset allocates. A step outside 0 to 5 throws.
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
        // Shared finishing effect for every step here: sparks particles plus the "Cure" sound.
        f_GetParticles().Play();
        C_Audio.f_PlayFX("Cure");
    }
}
