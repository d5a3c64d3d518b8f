/*
 * Runs the crocodile wound's treatment with tweezers, syringe, spray and patch. Each tool is
 * accepted only when its type matches and the current animal's instrument step equals that tool's
 * index (0, 2, 3 or 4). While a tool stays over the wound, OnTriggerStay2D calls its handler with
 * isReleased false; that counts hold time and, past the tool's timer, passes the pointer's world
 * position to the input controller's f_Return. A drop goes through f_OnRelease with isReleased
 * true, which marks the step completed, adds to the wounds container's progress and, for the three
 * tools, starts a coroutine that animates and then hides or returns the instrument.
 */
using UnityEngine;
using System.Collections;

public class C_WoundCrocodile : C_Wound {
    [SerializeField] private GameObject mh_objSting;
    [SerializeField] private Transform mh_objStingTransf;
    [SerializeField] private C_SyringeWound mc_SyringeWound;
    [SerializeField] private C_TweezersWound mc_TweezersWound;
    [SerializeField] private SpriteRenderer mh_objStingSpriteRend;
    [SerializeField] private SpriteRenderer mh_objDotSprRend;
    [SerializeField] private float m_patchTimer;
    [SerializeField] private float m_tweezersTimer;
    [SerializeField] private float m_syringeTimer;
    [SerializeField] private float m_sprayTimer;
    /// <summary>
    /// Handles of the running coroutines, kept so a new use can stop the previous one; each
    /// coroutine sets its own handle back to null as its last step.
    /// </summary>
    IEnumerator m_tweezersUse, m_syringeUse, m_sprayUse;
    /// <summary>
    /// Seconds an instrument has stayed over the wound in the current contact, compared with the
    /// matching serialized timer and zeroed whenever any instrument leaves the trigger.
    /// </summary>
    private float m_holdPatch;
    private float m_holdTweezers;
    private float m_holdSyringe;
    private float m_holdSpray;
    private bool m_patchState;
    /// <summary>
    /// Set when a drop of that tool is accepted; while true, later drops of the same tool are
    /// ignored and its hold timeout no longer calls f_Return.
    /// </summary>
    private bool m_tweezersState;
    private bool m_syringeState;
    private bool m_sprayState;

    public override void f_StartWound() {
        base.f_StartWound();
    }

    /// <summary>
    /// Returns the wound to its untreated look so it can be treated again; the sting's alpha is set
    /// back to 1 because the tweezers coroutine fades it to 0.
    /// </summary>
    public override void f_ResetWound() {
        base.f_ResetWound();

        m_tweezersUse = null;
        m_syringeUse = null;
        m_sprayUse = null;

        m_holdPatch = 0.0f;
        m_holdTweezers = 0.0f;
        m_holdSyringe = 0.0f;
        m_holdSpray = 0.0f;
        m_patchState = false;
        m_tweezersState = false;
        m_syringeState = false;
        m_sprayState = false;

        mc_SyringeWound.f_Reset();
        mc_TweezersWound.f_Reset();

        f_GetPatch().f_Reset();
        mh_objSting.SetActive(true);
        mh_objStingSpriteRend.color = new Color(1.0f,1f,1f,1f);
        mh_objDotSprRend.enabled = true;
        mh_objDotSprRend.color = new Color(1f,1f,1f,1f);
    }

    /// <summary>
    /// Runs each physics step while a collider overlaps; only the first branch whose instrument
    /// type and step both match is taken, so a tool offered at the wrong step does nothing here.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll) {
        if (coll && coll.GetComponent<C_Instrument>()) {
            if (f_CompareInstruments(coll, C_Enums.Item.Tweezers, 0)) {                
                f_Tweezers(false, coll.GetComponent<C_Instrument>());
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Syringe, 2)) {
                f_Syringe(false, coll.GetComponent<C_Instrument>());
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Spray, 3)) {                
                f_Spray(false, coll.GetComponent<C_Instrument>());
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Patch, 4)) {                
                f_Patch(false, coll.GetComponent<C_Instrument>());
            }
        }
    }

    /// <summary>
    /// Any instrument leaving zeroes all four hold timers, so a tool that comes back starts its
    /// timeout from zero.
    /// </summary>
    private void OnTriggerExit2D(Collider2D coll) {
        if(coll && coll.GetComponent<C_Instrument>()) {            
            m_holdPatch = 0.0f;
            m_holdTweezers = 0.0f;
            m_holdSyringe = 0.0f;
            m_holdSpray = 0.0f;
        }
    }

    /// <summary>
    /// Acts only on an instrument whose releasing flag is set and clears that flag after handling
    /// it, so one drop is processed once.
    /// </summary>
    public override void f_OnRelease(Collider2D coll) {
        if (coll && coll.GetComponent<C_Instrument>()) {
            if (f_CompareInstruments(coll, C_Enums.Item.Tweezers, 0) && coll.GetComponent<C_Instrument>().f_GetReleasingState()) {                
                f_Tweezers(true, coll.GetComponent<C_Instrument>());
                coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Syringe, 2) && coll.GetComponent<C_Instrument>().f_GetReleasingState()) {                
                f_Syringe(true, coll.GetComponent<C_Instrument>());
                coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Spray, 3) && coll.GetComponent<C_Instrument>().f_GetReleasingState()) {                
                f_Spray(true, coll.GetComponent<C_Instrument>());
                coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Patch, 4) && coll.GetComponent<C_Instrument>().f_GetReleasingState()) {                
                f_Patch(true, coll.GetComponent<C_Instrument>());
                coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
            }
        }
    }

    /// <summary>
    /// True only when the instrument is of the needed type and the current animal's step equals
    /// step; for example, tweezers while the step is 2 give false.
    /// </summary>
    private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step) {
        return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded) && C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);    
    }

    // Trigger event for patch.
    public void f_Patch(bool isReleased, C_Instrument patch) {
        if(isReleased) {
            // The base completed state for index 4 guards the patch, so a second drop after the
            // patch is on does nothing.
            if(f_GetIsCompletedState(4).Equals(false)) {
                f_SetIsCompletedState(4, true);
                C_Audio.f_PlayFX("PatchPutOn");
                f_CureEffect();
                f_GetPatch().f_SetState(true);
                mh_objDotSprRend.enabled = false;        
                f_GetWoundsContainer().f_UpdateProgress(0.125f, true);

                // When the container reports true, this patch is hidden and marked completed and
                // all patches become removable; otherwise it goes back to its local origin for
                // another use.
                if(f_GetWoundsContainer().f_CheckPatches()) {
                    patch.f_GetTransform().localPosition = patch.f_GetHidePoint().localPosition;
                    patch.f_SetIsCompletedState(true);
                    f_GetWoundsContainer().f_SetPatchesRemovable();
                }
                else {                    
                    patch.f_GetTransform().localPosition = Vector3.zero;
                }
            }
        }
        else {
            if(m_holdPatch < m_patchTimer) {
                // Adding deltaTime against the limit "timer" means the wait is timer seconds.
                m_holdPatch += Time.deltaTime;
            }
            else {
                // Once the hold time is used up, the pointer's world position goes to f_Return,
                // but only while the patch step is unfinished.
                if(f_GetIsCompletedState(4).Equals(false)) {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    public void f_Tweezers(bool isReleased, C_Instrument tweezers) {
        if(isReleased) {
            if(f_GetTweezersState() == false) {
                f_SetTweezersState(true, tweezers);
            }
        }
        else {
            if(m_holdTweezers < m_tweezersTimer) {
                m_holdTweezers += Time.deltaTime;
            }
            else {
                if(f_GetTweezersState() == false) {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    private void f_SetTweezersState(bool state) {
        m_tweezersState = state;
    }

    /// <summary>
    /// Only state true does anything: it marks step 0 completed and disables the tweezers'
    /// collider, so they raise no trigger events during the animation. It then adds 0.25 to
    /// progress and starts the pull.
    /// </summary>
    private void f_SetTweezersState(bool state, C_Instrument tweezers) {
        if(state) {
            f_SetIsCompletedState(0, true);
            m_tweezersState = state;
            tweezers.f_GetCollider().enabled = false;
            f_GetWoundsContainer().f_UpdateProgress(0.25f, true);
            f_TweezersUse(tweezers);
        }
    }

    public bool f_GetTweezersState() {
        return m_tweezersState;
    }

    /// <summary>
    /// Stops a pull that is still running before starting a new one, so two coroutines never move
    /// the same tweezers at once.
    /// </summary>
    public void f_TweezersUse(C_Instrument tweezers) {
        if(m_tweezersUse != null) {
            StopCoroutine(m_tweezersUse);
        }
        m_tweezersUse = tweezersUse(tweezers);
        StartCoroutine(m_tweezersUse);
    }

    private IEnumerator tweezersUse(C_Instrument tweezers) {
        mc_TweezersWound.f_SetState(true);
        mc_TweezersWound.f_GetAnimator().SetTrigger("use");
        float step = 0.0f;
        // Step grows by deltaTime * 0.5, so the loop lasts about 2 seconds. The sting fades while
        // step goes from 0.5 to 0.75, that is from second 1 to 1.5, and stays clear after that
        // because InverseLerp clamps to 1.
        float time = 0.5f;
        while(step < 1.0f) {
            step += Time.deltaTime * time;
            // Clamping puts step at exactly 1 on the last frame, which ends the loop with the fade
            // at its final value.
            if(step > 1.0f) {
                step = 1.0f;
            }

            if(step > 0.5f) {
                mh_objStingSpriteRend.color = Color.Lerp(new Color(1,1,1,1), new Color(1,1,1,0), Mathf.InverseLerp(0.5f, 0.75f, step));
            }

            // Applied again every frame to keep the tweezers parked at their hide point for the
            // whole animation.
            tweezers.f_GetTransform().localPosition = tweezers.f_GetHidePoint().localPosition;
            yield return null;
        }

        mc_TweezersWound.f_SetState(false);

        // With exactly one completed task on the tablet, the tweezers stay hidden and are marked
        // completed; any other count returns them to their local origin.
        if(((C_UITablet)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet)).f_GetNumberOfCompletedTasks() == 1) {
            tweezers.f_SetIsCompletedState(true);
            tweezers.f_GetTransform().localPosition = tweezers.f_GetHidePoint().localPosition;
        }
        else {
            tweezers.f_GetTransform().localPosition = Vector3.zero;
        }    

        // The collider is enabled again only after the tweezers are placed, and the handle is
        // cleared last so f_TweezersUse sees no running pull.
        f_CureEffect();
        tweezers.f_SetIsCurrentlyUsedState(false);
        tweezers.f_GetCollider().enabled = true;
        m_tweezersUse = null;
    }

    public void f_Syringe(bool isReleased, C_Instrument syringe) {
        if(isReleased) {
            if(f_GetSyringeState() == false) {
                f_SetSyringeState(true, syringe);
            }
        }
        else {
            if(m_holdSyringe < m_syringeTimer) {
                m_holdSyringe += Time.deltaTime;
            }
            else {
                if(f_GetSyringeState() == false) {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    private void f_SetSyringeState(bool state) {
        m_syringeState = state;
    }

    /// <summary>
    /// Marks step 2 and disables the collider. It then sets the syringe's world position, not its
    /// localPosition, to the origin before adding 0.25 progress and starting the injection.
    /// </summary>
    private void f_SetSyringeState(bool state, C_Instrument syringe) {
        if(state) {
            f_SetIsCompletedState(2, true);
            m_syringeState = state;
            syringe.f_GetCollider().enabled = false;
            syringe.f_GetTransform().position = Vector3.zero;
            f_GetWoundsContainer().f_UpdateProgress(0.25f, true);
            f_SyringeUse(syringe);
        }
        
    }

    public bool f_GetSyringeState() {
        return m_syringeState;
    }

    /// <summary>
    /// Uses the same stop-then-start pattern as f_TweezersUse, keyed on m_syringeUse.
    /// </summary>
    public void f_SyringeUse(C_Instrument spray) {
        if(m_syringeUse != null) {
            StopCoroutine(m_syringeUse);
        }
        m_syringeUse = syringeUse(spray);
        StartCoroutine(m_syringeUse);
    }

    private IEnumerator syringeUse(C_Instrument syringe) {
        mc_SyringeWound.f_SetState(true);
        mc_SyringeWound.f_GetAnimator().SetTrigger("use");
        
        // A fixed 1.465 s wait while the syringe sub-object's "use" trigger plays, after which
        // that sub-object is switched off.
        yield return new WaitForSeconds(1.465f);
        mc_SyringeWound.f_SetState(false);

        // The completed-task count checked here is 3; on any other count the syringe returns to
        // its local origin.
        if(((C_UITablet)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet)).f_GetNumberOfCompletedTasks() == 3) {
            syringe.f_SetIsCompletedState(true);
            syringe.f_GetTransform().localPosition = syringe.f_GetHidePoint().localPosition;
        }
        else {
            syringe.f_GetTransform().localPosition = Vector3.zero;
        }
        
        f_CureEffect();
        syringe.f_SetIsCurrentlyUsedState(false);
        syringe.f_GetCollider().enabled = true;
        m_syringeUse = null;
    }

    public void f_Spray(bool isReleased, C_Instrument spray) {
        if(isReleased) {
            if(f_GetSprayState() == false) {
                f_SetSprayState(true, spray);
            }
        }
        else {
            if(m_holdSpray < m_sprayTimer) {
                m_holdSpray += Time.deltaTime;
            }
            else {
                if(f_GetSprayState() == false) {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    private void f_SetSprayState(bool state) {
        m_sprayState = state;
    }

    /// <summary>
    /// Marks step 3, disables the spray's collider and snaps it 0.2 units below the centre of this
    /// wound's collider bounds, keeping its own z. It then starts its instrument effect and adds
    /// 0.25 progress.
    /// </summary>
    private void f_SetSprayState(bool state, C_Instrument spray) {
        if(state) {
            f_SetIsCompletedState(3, true);
            m_sprayState = state;
            spray.f_GetCollider().enabled = false;
            spray.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.2f, spray.f_GetTransform().position.z);
            spray.f_GetInstrumentEffect().f_TriggerEffect(true);
            f_GetWoundsContainer().f_UpdateProgress(0.25f, true);
            f_SprayUse(spray);
        }
    }

    public bool f_GetSprayState() {
        return m_sprayState;
    }

    public void f_SprayUse(C_Instrument spray) {
        if(m_sprayUse != null) {
            StopCoroutine(m_sprayUse);
        }
        m_sprayUse = sprayUse(spray);
        StartCoroutine(m_sprayUse);
    }

    private IEnumerator sprayUse(C_Instrument spray) {
        float step = 0.0f;
        // A rate of 0.7142857 per second makes the loop last about 1.4 seconds, since 1 /
        // 0.7142857 ≈ 1.4.
        float time = 0.7142857f;
        while(step < 1.0f) {
            step += Time.deltaTime * time;
            if(step > 1.0f) {
                step = 1.0f;
            }
            // Pins the spray under the wound again every frame, so it follows the wound collider
            // if that moves.
            spray.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.2f, spray.f_GetTransform().position.z);
            yield return null;
        }
        
        // The count checked here is 4; otherwise the spray returns to its local origin before the
        // cure effect and collider re-enable.
        if(((C_UITablet)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet)).f_GetNumberOfCompletedTasks() == 4) {
            spray.f_SetIsCompletedState(true);
            spray.f_GetTransform().localPosition = spray.f_GetHidePoint().localPosition;
        }
        else {
            spray.f_GetTransform().localPosition = Vector3.zero;
        }
        
        f_CureEffect();
        spray.f_SetIsCurrentlyUsedState(false);
        spray.f_GetCollider().enabled = true;
        m_sprayUse = null;
    }
}
