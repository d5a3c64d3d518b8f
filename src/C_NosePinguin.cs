/*
 * Runs the nose treatment's three instrument steps: paper towel at step 3, nasal spray at step 4
 * and cream at step 5. Each step acts only when the current animal reports that step. While a
 * matching instrument stays in the trigger, its hold counter grows; once the counter reaches its
 * timer and the step is not done, the input controller's f_Return is called with the cursor's
 * world point. A release through f_OnRelease instead completes the step: the instrument is pinned
 * under the nose, the progress bar is set, and a coroutine plays the use, then the cure effect,
 * and sends the instrument back to its hide point. f_ResetNose must run before any completion flag
 * is read or set, since it allocates that array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class C_NosePinguin : MonoBehaviour
{
    [SerializeField] private ParticleSystem mh_objSparksparticles = default;
    [SerializeField] private Collider2D mh_objThisCollider = default;
    [SerializeField] private Transform mh_objSnotTransf = default;
    [SerializeField] private SpriteRenderer[] mmh_objIllParts = default;
    [SerializeField] private SpriteRenderer[] mmh_objCuredParts = default;
    [SerializeField] private float m_creamSpeed = default;
    [SerializeField] private float m_paperTowelTimer = default;
    [SerializeField] private float m_nasalSprayTimer = default;
    [SerializeField] private float m_creamTimer = default;
    /// <summary>
    /// Completion flags indexed by instrument step number; this class writes only slots 3, 4 and 5
    /// of the six. The array is null until f_ResetNose runs.
    /// </summary>
    private bool[] mm_isCompletedState = default;
    /// <summary>
    /// Handles of the running use coroutines, kept so that a new use can stop the previous run;
    /// each coroutine sets its own handle to null when it finishes.
    /// </summary>
    private IEnumerator m_sprayUse = default;
    private IEnumerator m_creamUse = default;
    private IEnumerator m_paperTowelUse = default;
    /// <summary>
    /// Hold counters in seconds, compared with the serialized timers; all three are zeroed whenever
    /// any instrument leaves the trigger.
    /// </summary>
    private float m_holdPaperTowel = 0;
    private float m_holdNasalSpray = 0;
    private float m_holdCream = 0;
    /// <summary>
    /// Per-step done flags; once one is true, a further release or hold for that step does nothing
    /// until f_ResetNose.
    /// </summary>
    private bool m_nasalSprayState = default;
    private bool m_creamState = default;
    private bool m_paperTowelState = default;


    public void f_StartNose()
    {

    }


    public void f_ResetNose()
    {
        // Six slots, so step indices up to 5 are valid.
        mm_isCompletedState = new bool[6] { false, false, false, false, false, false };
        m_holdPaperTowel = 0;
        m_holdNasalSpray = 0;
        m_holdCream = 0;
        // The one-argument setters only clear the flags, so a reset triggers none of the
        // instrument side effects of the two-argument versions.
        f_SetNasalSprayState(false);
        f_SetCreamState(false);
        f_SetPaperTowelState(false);
        f_ResetCuredAndIllParts();
        // Restores mh_objSnotTransf to full scale; the paper towel coroutine shrinks it to zero.
        mh_objSnotTransf.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Called by the physics engine on each step while a collider overlaps this trigger. Only the
    /// first branch whose instrument type and current step both match runs, so one call advances at
    /// most one hold counter.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        // Unity's bool conversion of a collider is false when it is null or destroyed, so
        // GetComponent is not reached for a missing collider.
        if (coll && coll.GetComponent<C_Instrument>())
        {
            if (f_CompareInstruments(coll, C_Enums.Item.PaperTowel, 3))
            {
                f_PaperTowel(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.NasalSpray, 4))
            {
                f_NasalSpray(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Cream, 5))
            {
                f_Cream(false, coll.GetComponent<C_Instrument>());
            }
        }
    }

    /// <summary>
    /// Clears all three counters, not just the one for the leaving instrument, so a hold broken by
    /// leaving the trigger starts again from zero.
    /// </summary>
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            m_holdPaperTowel = 0;
            m_holdNasalSpray = 0;
            m_holdCream = 0;
        }
    }

    /// <summary>
    /// Called from outside with the released collider. The instrument's releasing flag is set back
    /// to false after use, so one release completes a step at most once.
    /// </summary>
    public void f_OnRelease(Collider2D coll)
    {
        if (coll && coll.GetComponent<C_Instrument>())
        {
            if (f_CompareInstruments(coll, C_Enums.Item.PaperTowel, 3))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_PaperTowel(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.NasalSpray, 4))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_NasalSpray(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Cream, 5))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_Cream(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
        }
    }

    /// <summary>
    /// True only when both the instrument type and the current animal's instrument step match. For
    /// example, a paper towel (which needs 3) while the step is 4 returns false, and
    /// OnTriggerStay2D ignores it.
    /// </summary>
    private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step)
    {
        return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded) && C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);
    }

    /// <summary>
    /// With isReleased true it completes the step unless it is already done; with false, as called
    /// from OnTriggerStay2D, it advances the hold counter.
    /// </summary>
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
            // The hold value counts seconds against the timer: timer 2 takes 2 seconds.
            if (m_holdPaperTowel < m_paperTowelTimer)
            {
                // Inside a physics callback Time.deltaTime returns the fixed timestep. With a 0.02
                // s step and a timer of 1, the counter is full after about 50 calls.
                m_holdPaperTowel += Time.deltaTime;
            }
            else if (!f_GetPaperTowelState())
            {
                // Once the counter is full, this call repeats on every further stay call until the
                // step is done.
                C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }

    /// <summary>
    /// Sets only the flag; f_ResetNose uses this overload.
    /// </summary>
    private void f_SetPaperTowelState(bool state)
    {
        m_paperTowelState = state;
    }

    public bool f_GetPaperTowelState()
    {
        return m_paperTowelState;
    }

    /// <summary>
    /// Acts only for true: it marks step 3 and the instrument complete and disables the
    /// instrument's collider until the coroutine re-enables it. It then pins the instrument, fires
    /// its effect and starts the use coroutine.
    /// </summary>
    private void f_SetPaperTowelState(bool state, C_Instrument paperTowel)
    {
        if (state)
        {
            f_SetIsCompletedState(3, true);
            m_paperTowelState = state;
            paperTowel.f_SetIsCompletedState(true);
            paperTowel.f_GetCollider().enabled = false;
            // Places the towel 0.025 right of and 0.15 below the centre of this collider's bounds,
            // keeping the towel's own z.
            paperTowel.f_GetTransform().position = new Vector3(mh_objThisCollider.bounds.center.x + 0.025F, mh_objThisCollider.bounds.center.y - 0.15F, paperTowel.f_GetTransform().position.z);
            paperTowel.f_GetInstrumentEffect().f_TriggerEffect(true);
            C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar).f_SetValue(1, true);
            f_PaperTowelUse(paperTowel);
        }
    }

    /// <summary>
    /// Stops a still-running use coroutine before starting a new one, so a second call does not
    /// leave two runs moving the towel.
    /// </summary>
    public void f_PaperTowelUse(C_Instrument paperTowel)
    {
        if (m_paperTowelUse != null)
        {
            StopCoroutine(m_paperTowelUse);
        }
        m_paperTowelUse = paperTowelUse(paperTowel);
        StartCoroutine(m_paperTowelUse);
    }

    /// <summary>
    /// Two phases of half a second each, since step grows by twice deltaTime; at 60 frames per
    /// second that is about 30 frames per phase. The first phase holds the towel in place and the
    /// second fades it out, and the snot scale drops to zero between them.
    /// </summary>
    IEnumerator paperTowelUse(C_Instrument paperTowel)
    {
        float step = 0;
        C_Audio.f_PlayFX("PaperTowelUse");

        while (step < 1)
        {
            step += Time.deltaTime * 2F;
            // Clamps step to 1 so that the last fade frame reaches full transparency exactly.
            step = step > 1 ? 1 : step;
            // The towel is re-pinned every frame, so it follows the collider if the collider
            // moves.
            paperTowel.f_GetTransform().position = new Vector3(mh_objThisCollider.bounds.center.x + 0.025F, mh_objThisCollider.bounds.center.y - 0.15F, paperTowel.f_GetTransform().position.z);
            yield return null;
        }

        mh_objSnotTransf.localScale = new Vector3(0, 0, 1);

        step = 0;

        while (step < 1)
        {
            step += Time.deltaTime * 2F;
            step = step > 1 ? 1 : step;
            paperTowel.f_GetTransform().position = new Vector3(mh_objThisCollider.bounds.center.x + 0.025F, mh_objThisCollider.bounds.center.y - 0.15F, paperTowel.f_GetTransform().position.z);
            paperTowel.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), step);
            yield return null;
        }

        // Afterwards the towel's colour and collider are restored, but m_paperTowelState stays
        // true, so a release cannot run this step again until f_ResetNose.
        f_CureEffect();
        paperTowel.f_GetTransform().localPosition = paperTowel.f_GetHidePoint().localPosition;
        paperTowel.f_SetIsCurrentlyUsedState(false);
        paperTowel.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        paperTowel.f_GetCollider().enabled = true;
        m_paperTowelUse = null;
    }

    /// <summary>
    /// Same hold and release handling as f_PaperTowel, using the cream counter, timer and flag for
    /// step 5.
    /// </summary>
    public void f_Cream(bool isReleased, C_Instrument cream)
    {
        if (isReleased)
        {
            if (!f_GetCreamState())
            {
                f_SetCreamState(true, cream);
            }
        }
        else
        {
            if (m_holdCream < m_creamTimer)
            {
                m_holdCream += Time.deltaTime;
            }           
            else if (!f_GetCreamState())
            {
                C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }

    private void f_SetCreamState(bool state)
    {
        m_creamState = state;
    }

    /// <summary>
    /// Same completion steps as the paper towel setter, for step 5, pinning the cream 0.1 below the
    /// collider centre.
    /// </summary>
    private void f_SetCreamState(bool state, C_Instrument cream)
    {
        if (state)
        {
            m_creamState = state;
            f_SetIsCompletedState(5, true);            
            cream.f_SetIsCompletedState(true);
            cream.f_GetCollider().enabled = false;
            cream.f_GetTransform().position = new Vector3(mh_objThisCollider.bounds.center.x, mh_objThisCollider.bounds.center.y - 0.1F, cream.f_GetTransform().position.z);
            cream.f_GetInstrumentEffect().f_TriggerEffect(true);
            C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar).f_SetValue(1, true);
            f_CreamUse(cream);
        }
    }

    public bool f_GetCreamState()
    {
        return m_creamState;
    }

    public void f_CreamUse(C_Instrument cream)
    {
        if (m_creamUse != null)
        {
            StopCoroutine(m_creamUse);
        }
        m_creamUse = creamUse(cream);
        StartCoroutine(m_creamUse);
    }

    /// <summary>
    /// Two phases of one second each, as step grows by plain deltaTime. In the second phase the
    /// same step fades the cream and crossfades the ill and cured parts: at step 0.25 the ill parts
    /// have alpha 0.75 and the cured parts 0.25.
    /// </summary>
    IEnumerator creamUse(C_Instrument cream)
    {
        float step = 0;
        C_Audio.f_PlayFX("CreamUse");

        while (step < 1)
        {
            step += Time.deltaTime;
            step = step > 1 ? 1 : step;
            cream.f_GetTransform().position = new Vector3(mh_objThisCollider.bounds.center.x, mh_objThisCollider.bounds.center.y - 0.1F, cream.f_GetTransform().position.z);
            yield return null;
        }

        step = 0;

        while (step < 1)
        {
            step += Time.deltaTime;
            step = step > 1 ? 1 : step;
            cream.f_GetTransform().position = new Vector3(mh_objThisCollider.bounds.center.x, mh_objThisCollider.bounds.center.y - 0.1F, cream.f_GetTransform().position.z);
            cream.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), step);
            f_SetCuredAndIllParts(step);
            yield return null;
        }


        f_CureEffect();
        cream.f_GetTransform().localPosition = cream.f_GetHidePoint().localPosition;
        cream.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        // Unlike the other two coroutines, this one switches the instrument effect off before
        // handing the cream back.
        cream.f_GetInstrumentEffect().f_TriggerEffect(false);
        cream.f_SetIsCurrentlyUsedState(false);
        cream.f_GetCollider().enabled = true;
        m_creamUse = null;
    }

    /// <summary>
    /// Same hold and release handling for the nasal spray at step 4.
    /// </summary>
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
            else if (!f_GetNasalSprayState())
            {
                C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }

    private void f_SetNasalSprayState(bool state)
    {
        m_nasalSprayState = state;
    }

    public bool f_GetNasalSprayState()
    {
        return m_nasalSprayState;
    }

    /// <summary>
    /// Same completion steps for step 4, pinning the spray 0.3 below the collider centre.
    /// </summary>
    private void f_SetNasalSprayState(bool state, C_Instrument spray)
    {
        if (state)
        {
            f_SetIsCompletedState(4, true);            
            spray.f_SetIsCompletedState(true);
            m_nasalSprayState = state;
            spray.f_GetCollider().enabled = false;
            spray.f_GetTransform().position = new Vector3(mh_objThisCollider.bounds.center.x, mh_objThisCollider.bounds.center.y - 0.3F, spray.f_GetTransform().position.z);
            spray.f_GetInstrumentEffect().f_TriggerEffect(true);
            C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar).f_SetValue(1, true);
            f_SprayUse(spray);
        }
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

    /// <summary>
    /// Only one phase: step grows by 0.8 times deltaTime, so the spray stays pinned for 1.25
    /// seconds. It has no fade and no sound of its own before the cure effect.
    /// </summary>
    IEnumerator sprayUse(C_Instrument spray)
    {
        float step = 0;
        float time = 0.8F;       

        while (step < 1)
        {
            step += Time.deltaTime * time;
            step = step > 1 ? 1 : step;          
            spray.f_GetTransform().position = new Vector3(mh_objThisCollider.bounds.center.x, mh_objThisCollider.bounds.center.y - 0.3F, spray.f_GetTransform().position.z);           
            yield return null;
        }    
        f_CureEffect();
        spray.f_GetTransform().localPosition = spray.f_GetHidePoint().localPosition;
        spray.f_SetIsCurrentlyUsedState(false);
        spray.f_GetCollider().enabled = true;
        m_sprayUse = null;
    }

    /// <summary>
    /// Explicit cast of the UI element; it throws InvalidCastException if the ProgressBar element
    /// is of another type.
    /// </summary>
    private C_UIProgressBar f_GetProgressBar()
    {
        return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
    }

    /// <summary>
    /// Starting point of the cream crossfade: ill parts opaque white, cured parts fully
    /// transparent.
    /// </summary>
    private void f_ResetCuredAndIllParts()
    {
        foreach (SpriteRenderer spriteRenderer in mmh_objIllParts)
        {
            spriteRenderer.color = new Color(1, 1, 1, 1);
        }

        foreach (SpriteRenderer spriteRenderer in mmh_objCuredParts)
        {
            spriteRenderer.color = new Color(1, 1, 1, 0);
        }
    }

    /// <summary>
    /// value runs from 0 to 1. Ill parts get alpha 1 - value and cured parts get alpha value, with
    /// RGB always white.
    /// </summary>
    private void f_SetCuredAndIllParts(float value)
    {
        foreach (SpriteRenderer spriteRenderer in mmh_objIllParts)
        {
            spriteRenderer.color = new Color(1, 1, 1, 1 - value);
        }

        foreach (SpriteRenderer spriteRenderer in mmh_objCuredParts)
        {
            spriteRenderer.color = new Color(1, 1, 1, value);
        }
    }

    /// <summary>
    /// step indexes the six-slot array. It is null before f_ResetNose, and any index outside 0 to 5
    /// throws IndexOutOfRangeException.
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
    /// Plays the sparks particles and the "Cure" sound; each use coroutine calls it once at its
    /// end.
    /// </summary>
    public virtual void f_CureEffect()
    {
        f_GetParticles().Play();
        C_Audio.f_PlayFX("Cure");
    }
}
