/*
 * Runs the giraffe wound's treatment by step: syringe at 0, cotton at 1, needle at 2 and patch at
 * 3, each handled only when the overlapping instrument's type and the current animal's step both
 * match. Cotton and needle work continuously: their progress fills while the tool stays over the
 * wound, and no drop is needed. Syringe and patch act on a drop through f_OnRelease, and their
 * hold timers pass the pointer position to f_Return after a timeout. Applying the patch clears the
 * threads and the iodine tint and hides the wound sprite.
 */
using UnityEngine;
using System.Collections;

public class C_WoundGiraffe : C_Wound {
    [SerializeField] private GameObject[] mmh_Threads;
    [SerializeField] private SpriteRenderer mh_objThisSprRend;
    [SerializeField] private SpriteRenderer mh_objIodineSprRend;
    [SerializeField] private C_SyringeWound mc_SyringeWound;
    [SerializeField] private float m_needleTimer;
    [SerializeField] private float m_patchTimer;
    [SerializeField] private float m_iodineTimer;
    [SerializeField] private float m_syringeTimer;
    /// <summary>
    /// m_holdNeedle and m_holdIodine are not zeroed when an instrument leaves, so sewing and
    /// cleaning resume where they stopped; only f_ResetWound clears them.
    /// </summary>
    private float m_holdNeedle;
    private float m_holdPatch;
    private float m_holdIodine;
    private float m_holdSyringe;
    private bool m_needleState;
    private bool m_patchState;
    private bool m_syringeState;
    /// <summary>
    /// Handle of the running injection coroutine, set to null when the coroutine ends.
    /// </summary>
    IEnumerator m_syringeUse;

    public override void f_StartWound() {
        base.f_StartWound();
    }

    /// <summary>
    /// Restores the untreated look: threads hidden, wound sprite shown, iodine tint fully
    /// transparent and the syringe sub-object reset.
    /// </summary>
    public override void f_ResetWound() {
        base.f_ResetWound();

        m_holdNeedle = 0.0f;
        m_holdPatch = 0.0f;
        m_holdIodine = 0.0f;
        m_holdSyringe = 0.0f;
        m_needleState = false;
        m_patchState = false;
        m_syringeState = false;

        for(int i = 0; i < mmh_Threads.Length; i++) {
            mmh_Threads[i].SetActive(false);
        }
        
        mh_objThisSprRend.enabled = true;

        mc_SyringeWound.f_Reset();
        mh_objIodineSprRend.color = new Color(1f,1f,1f,0f);
    }

    /// <summary>
    /// Each physics step of overlap feeds one handler; f_Clean and f_Sew advance by Time.deltaTime
    /// on every call.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll) {
        if (coll && coll.GetComponent<C_Instrument>()) {
            if (f_CompareInstruments(coll, C_Enums.Item.Syringe, 0)) {                
                f_Syringe(false, coll.GetComponent<C_Instrument>());
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Cotton, 1)) {
                f_Clean(coll.GetComponent<C_Instrument>());
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Needle, 2)) {
                f_Sew(false, coll.GetComponent<C_Instrument>());
            }
            else if(f_CompareInstruments(coll, C_Enums.Item.Patch, 3)) {
                f_Patch(false, coll.GetComponent<C_Instrument>());
            }
        }
    }

    /// <summary>
    /// Only the patch and syringe timers are cleared here.
    /// </summary>
    private void OnTriggerExit2D(Collider2D coll) {
        if(coll && coll.GetComponent<C_Instrument>()) {
            m_holdPatch = 0.0f;
            m_holdSyringe = 0.0f;
        }
    }

    /// <summary>
    /// Only syringe and patch react to a drop; the releasing flag is cleared after handling so the
    /// drop counts once.
    /// </summary>
    public override void f_OnRelease(Collider2D coll) {
        if (coll && coll.GetComponent<C_Instrument>()) {
            if(f_CompareInstruments(coll, C_Enums.Item.Syringe, 0) && coll.GetComponent<C_Instrument>().f_GetReleasingState()) {                
                f_Syringe(true, coll.GetComponent<C_Instrument>());
                coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
            }            

            if(f_CompareInstruments(coll, C_Enums.Item.Patch, 3) && coll.GetComponent<C_Instrument>().f_GetReleasingState()) {                
                f_Patch(true, coll.GetComponent<C_Instrument>());
                coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
            }
        }
    }

    private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step) {
        return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded) && C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);    
    }

    // Trigger event for needle.
    public void f_Sew(bool isReleased, C_Instrument needle) {
        // Progress is InverseLerp(0, timer, held time), so filling takes timer seconds.
        if(f_GetProgressValue(2) < 1.0f) {
            m_holdNeedle += Time.deltaTime;
            // For example, with m_needleTimer set to 3, about 1 s of contact passes 0.33 and shows
            // the first thread, 2 s shows the second, and nearly 3 s shows the third.
            f_SetProgressValue(2, Mathf.InverseLerp(0, m_needleTimer, m_holdNeedle));
            f_GetWoundsContainer().f_UpdateProgress(2);

            // Each threshold is checked on its own, so a large jump in progress shows every thread
            // it passes in the same frame.
            if(f_GetProgressValue(2) > 0.33 && !mmh_Threads[0].activeInHierarchy) {
                mmh_Threads[0].SetActive(true);
                C_Audio.f_PlayFX("NeedleThread");
            }
            if(f_GetProgressValue(2) > 0.66 && !mmh_Threads[1].activeInHierarchy) {
                mmh_Threads[1].SetActive(true);
                C_Audio.f_PlayFX("NeedleThread");
            }
            // The activeInHierarchy guard makes the cure effect and the third sound fire once;
            // when progress reaches 1, the outer check stops this method entirely.
            if(f_GetProgressValue(2) > 0.99 && !mmh_Threads[2].activeInHierarchy) {
                f_CureEffect();
                mmh_Threads[2].SetActive(true);
                C_Audio.f_PlayFX("NeedleThread");
            }
            // The needle is marked completed once the container reports step 2 done.
            if(f_GetWoundsContainer().f_GetStepState(2)) {
                if(needle.f_GetIsCompletedState().Equals(false)) {
                    needle.f_SetIsCompletedState(true);
                }
            }
        }
    }

    public void f_Patch(bool isReleased, C_Instrument patch) {
        if(isReleased) {
            // The base completed state for step 3 guards this, so only the first accepted drop
            // applies the patch.
            if(f_GetIsCompletedState(3).Equals(false)) {
                f_SetIsCompletedState(3, true);
                f_GetPatch().f_SetState(true);
                C_Audio.f_PlayFX("PatchPutOn");
                f_CureEffect();

                // Threads and iodine tint are cleared and the wound sprite is hidden, leaving only
                // the patch visible.
                for(int i = 0; i < mmh_Threads.Length; i++) {
                    mmh_Threads[i].SetActive(false);
                }

                mh_objThisSprRend.enabled = false;
                mh_objIodineSprRend.color = new Color(1f,1f,1f,0f);
                // Adds 0.167 to progress. If f_CheckPatches reports true, the patch is hidden,
                // marked completed and all patches are made removable; otherwise it returns to its
                // local origin.
                f_GetWoundsContainer().f_UpdateProgress(0.167f, true);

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
                m_holdPatch += Time.deltaTime;
            }
            else {
                // On timeout the pointer's world position goes to f_Return, but only while step 3
                // is unfinished.
                if(f_GetIsCompletedState(3).Equals(false)) {
                    C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
        }
    }

    // Trigger event for iodine.
    public void f_Clean(C_Instrument cotton) {        
        if(f_GetProgressValue(1) < 1.0f) {
            m_holdIodine += Time.deltaTime;
            f_SetProgressValue(1, Mathf.InverseLerp(0f, m_iodineTimer, m_holdIodine));
            f_GetWoundsContainer().f_UpdateProgress(1);
            // The iodine tint's alpha equals the progress, so it fades in over m_iodineTimer
            // seconds of contact.
            mh_objIodineSprRend.color = new Color(1f,1f,1f,f_GetProgressValue(1));
            
            // InverseLerp clamps to exactly 1 once the held time reaches the timer, so this test
            // can pass; the outer check then stops further calls, so the cure effect fires once.
            // Until then the cotton's audio plays if it has a source that is not already playing.
            if(mh_objIodineSprRend.color.a == 1f) {
                f_CureEffect();
            }
            else {
                if(cotton.f_GetAudioSource()) {
                    if(!cotton.f_GetAudioSource().isPlaying) {
                        cotton.f_GetAudioSource().Play();
                    }
                }
            }
            
            // The cotton is marked completed when the container reports step 1 done.
            if(f_GetWoundsContainer().f_GetStepState(1)) {
                if(cotton.f_GetIsCompletedState().Equals(false)) {
                    cotton.f_SetIsCompletedState(true);
                }
            }
        }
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
    /// Marks step 0, disables the collider, moves the syringe to the world origin, adds 0.334 to
    /// progress and starts the injection.
    /// </summary>
    private void f_SetSyringeState(bool state, C_Instrument syringe) {
        if(state) {
            m_syringeState = state;
            f_SetIsCompletedState(0, true);
            syringe.f_GetCollider().enabled = false;
            syringe.f_GetTransform().position = Vector3.zero;    
            f_GetWoundsContainer().f_UpdateProgress(0.334f, true);
            f_SyringeUse(syringe);
        }
        
    }

    public bool f_GetSyringeState() {
        return m_syringeState;
    }

    /// <summary>
    /// Stops any running injection before starting a new one.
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
        
        // A fixed 1.465 s wait while the syringe sub-object's "use" trigger plays.
        yield return new WaitForSeconds(1.465f);
        mc_SyringeWound.f_SetState(false);
        
        // With exactly one completed task, the syringe is hidden and marked completed; any other
        // count returns it to its local origin.
        if(((C_UITablet)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet)).f_GetNumberOfCompletedTasks() == 1) {
            syringe.f_SetIsCompletedState(true);
            syringe.f_GetTransform().localPosition = syringe.f_GetHidePoint().localPosition;
        }
        else {
            syringe.f_GetTransform().localPosition = Vector3.zero;
        }
        
        // The collider is enabled again after the syringe is placed, and the handle is cleared
        // last so f_SyringeUse sees no running injection.
        f_CureEffect();        
        syringe.f_GetCollider().enabled = true;
        syringe.f_SetIsCurrentlyUsedState(false);
        m_syringeUse = null;
    }
}
