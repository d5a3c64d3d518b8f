/*
 * Runs a four-step treatment on one wound at instrument steps 1 to 4: spray, lens, needle and
 * patch, each matched by instrument type and the current animal's step. Spray, lens and patch
 * follow a hold-then-release pattern: contact time builds toward a serialized timer, past which
 * f_Return is called, while a release over the wound starts the step. Sewing has no release path.
 * Its progress grows with contact time, shows three thread objects and swaps the wound sprite
 * through mm_WoundProgress as thresholds pass. Putting the patch on hides the threads and the
 * wound sprite, and once every wound in the container is patched the container is asked to make
 * patches removable.
 */
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------- 
public class C_WoundLion : C_Wound
//------------------------------------------------------------------------- 
{
	//------------------------------------------------------------------------- 
	#region // --- Variables
	[SerializeField]
	private SpriteRenderer          mh_objThisSprRend = null;
	/// <summary>
	/// Wound sprites by stage: index 0 after a reset, 1 after the spray, 2 and 3 while sewing, so
	/// at least four entries are needed.
	/// </summary>
	[SerializeField]
	private Sprite[]                mm_WoundProgress = null;
	/// <summary>
	/// Three thread objects, indexed 0 to 2 by f_Sew, shown one by one while sewing and all hidden
	/// both on reset and when the patch goes on.
	/// </summary>
	[SerializeField]
	private GameObject[]            mmh_Threads = null;

	[SerializeField]
	private GameObject[]            mmh_objItemsToHide  = null;

	[SerializeField]
	private float                   m_sprayTimer        = 0;
	[SerializeField]
	private float                   m_lensTimer            = 0;
	/// <summary>
	/// Seconds of contact needed to sew fully; f_Sew maps m_holdNeedle onto 0..1 against it.
	/// </summary>
	[SerializeField]
	private float                   m_needleTimer    = 0;
	[SerializeField]
	private float                   m_patchTimer      = 0;

	/// <summary>
	/// Contact-time counters per instrument. m_holdNeedle also drives sewing progress and is never
	/// cleared on trigger exit.
	/// </summary>
	private float                   m_holdSpray         = 0;
	private float                   m_holdLens          = 0;
	private float                   m_holdNeedle        = 0;
	private float                   m_holdPatch         = 0;

	/// <summary>
	/// Started flags for spray and lens; the patch step is tracked through f_GetIsCompletedState(4)
	/// instead.
	/// </summary>
	private bool                    m_sprayState        = false;
	private bool                    m_lensState         = false;
	private bool                    m_needleState       = false;
	private bool                    m_patchState        = false;

	private System.Collections.IEnumerator  m_sprayUse = null;
	#endregion
	//------------------------------------------------------------------------- 
	#region // ---------------------------------------------------------Methods

	//-------------------------------------------------------------------------
	public override void f_StartWound()
	//-------------------------------------------------------------------------
	{
		base.f_StartWound();
	}

	//-------------------------------------------------------------------------
	public override void f_ResetWound()
	//-------------------------------------------------------------------------
	{
		base.f_ResetWound();

		m_holdSpray         = 0;
		m_holdLens          = 0;
		m_holdNeedle        = 0;
		m_holdPatch         = 0;

		m_sprayState        = false;
		m_lensState         = false;
		m_needleState       = false;
		m_patchState        = false;

        // Resets this wound's patch together with the counters.
        f_GetPatch().f_Reset();

        // Shows the wound sprite again at its first stage and hides every thread, undoing what
        // sewing and patching changed.
        mh_objThisSprRend.enabled       = true;
		mh_objThisSprRend.sprite        = mm_WoundProgress[0];
		foreach (GameObject l_Thread in mmh_Threads)
		{
			l_Thread.SetActive(false);
		}
	}

	//-------------------------------------------------------------------------
	private void OnTriggerStay2D(Collider2D coll)
	//-------------------------------------------------------------------------
	{
		// At most one branch runs per physics step, chosen by instrument type and the animal's
		// step: 1 spray, 2 lens, 3 needle, 4 patch.
		if (coll && coll.GetComponent<C_Instrument>())
		{
            if (f_CompareInstruments(coll, C_Enums.Item.Spray, 1))
            {
                f_Spray(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Lens, 2))
            {
                f_ZoomLens(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Needle, 3))
            {
                // The needle ignores its isReleased argument; sewing advances only here, for as
                // long as contact lasts.
                f_Sew(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Patch, 4))
            {
                f_Patch(false, coll.GetComponent<C_Instrument>());
            }
        }
	}

	//-------------------------------------------------------------------------
	private void OnTriggerExit2D(Collider2D coll)
	//-------------------------------------------------------------------------
	{
		// Spray, lens and patch hold time restart when an instrument leaves, but m_holdNeedle is
		// kept, so sewing continues where it stopped.
		if (coll && coll.GetComponent<C_Instrument>())
		{
			m_holdSpray			= 0;
			m_holdLens			= 0;
			m_holdPatch			= 0;
		}
	}

	//-------------------------------------------------------------------------
	public override void f_OnRelease(Collider2D coll)
	//-------------------------------------------------------------------------
	{
		// Handles drops of spray, lens and patch only; the needle has no release step.
		if (coll && coll.GetComponent<C_Instrument>())
		{
            if (f_CompareInstruments(coll, C_Enums.Item.Spray, 1))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState()) {
                    f_Spray(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Lens, 2))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_ZoomLens(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Patch, 4))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_Patch(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
        }
	}

	//-------------------------------------------------------------------------
	private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step)
	//-------------------------------------------------------------------------
	{
		return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded)
				&& C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);
	}

	//-------------------------------------------------------------------------
	public void f_Spray(bool isReleased, C_Instrument spray)
	//-------------------------------------------------------------------------
	{
		if (isReleased)
		{
			if (f_GetSprayState().Equals(false))
			{
				// Starts the spray step once per reset, as in the other wounds.
				f_SetSprayState(true, spray);
			}
		}
		else if (m_holdSpray < m_sprayTimer)
		{
			m_holdSpray += Time.deltaTime;
		}
		else
		{
			if (f_GetSprayState().Equals(false))
			{
				C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			}
		}
	}

	//-------------------------------------------------------------------------
	private void f_SetSprayState(bool state)
	//-------------------------------------------------------------------------
	{
		m_sprayState = state;
	}

	//-------------------------------------------------------------------------
	private void f_SetSprayState(bool state, C_Instrument spray)
	//-------------------------------------------------------------------------
	{
		if (state)
		{
			m_sprayState = state;
            // Marks step 1 completed, turns off the spray's collider, pins it 0.2 below the wound
            // centre and shows wound stage 1.
            f_SetIsCompletedState(1, true);
            spray.f_GetCollider().enabled = false;
            spray.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.2f, spray.f_GetTransform().position.z);
            spray.f_GetInstrumentEffect().f_TriggerEffect(true);
            mh_objThisSprRend.sprite = mm_WoundProgress[1];
            // Adds a fixed 0.334 of the bar with animation, however many wounds the container
            // holds.
            f_GetWoundsContainer().f_UpdateProgress(0.334f, true);
            f_SprayUse(spray);
		}
	}

	//-------------------------------------------------------------------------
	public bool f_GetSprayState()
	//-------------------------------------------------------------------------
	{
		return m_sprayState;
	}

	//-------------------------------------------------------------------------
	#region IEnumerators

	//-------------------------------------------------------------------------
	public void f_SprayUse(C_Instrument spray)
	//-------------------------------------------------------------------------
	{
		if (m_sprayUse != null) { StopCoroutine(m_sprayUse); }
		m_sprayUse = sprayUse(spray);
		StartCoroutine(m_sprayUse);
	}
	//-------------------------------------------------------------------------
	private System.Collections.IEnumerator sprayUse(C_Instrument spray)
	//-------------------------------------------------------------------------
	{
		float step = 0f;
		// The spray is held for about 1.4 s, as step grows by 1/1.4 per second.
		float time = 1f / 1.4f;
		while (step < 1f)
		{
			step += (Time.deltaTime * time);
			step = step > 1f ? 1f : step;
            spray.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.2f, spray.f_GetTransform().position.z);
            yield return null;
		}
        // Here the spray is retired when the tablet counts two completed tasks; otherwise it
        // returns to its local origin.
        if (((C_UITablet)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet)).f_GetNumberOfCompletedTasks().Equals(2))
        {
            spray.f_SetIsCompletedState(true);
            spray.f_GetTransform().localPosition = spray.f_GetHidePoint().localPosition;
        }
        else
        {
            spray.f_GetTransform().localPosition = Vector3.zero;
        }
        f_CureEffect();
        // Frees the instrument and turns its collider back on; m_sprayUse is cleared so f_SprayUse
        // has nothing left to stop.
        spray.f_SetIsCurrentlyUsedState(false);
        spray.f_GetCollider().enabled = true;
        m_sprayUse = null;
    }
    #endregion

    //-------------------------------------------------------------------------
    public void f_ZoomLens(bool isReleased, C_Instrument lens)
	//-------------------------------------------------------------------------
	{
		if (isReleased)
		{
            if (f_GetLensState().Equals(false))
            {
                // A release finishes the lens at once with no animation. The lens and step 2 are
                // marked completed and the lens goes to its hide point. Then f_Move is called on
                // the Lens UI element with Vector3.zero and true, and on the Inventory with the
                // animal's current step and false.
                f_SetLensState(true);
                lens.f_SetIsCompletedState(true);
                f_SetIsCompletedState(2, true);
                lens.f_GetTransform().localPosition = lens.f_GetHidePoint().localPosition;
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Lens).f_Move(Vector3.zero, true);
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory).f_Move(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep(), false);
            }
        }
		else if (m_holdLens < m_lensTimer)
		{
			m_holdLens += Time.deltaTime;
		}
		else
		{
            if (f_GetLensState().Equals(false))
            {
                C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
	}

	//-------------------------------------------------------------------------
	private void f_SetLensState(bool state)
	//-------------------------------------------------------------------------
	{
		m_lensState = state;
	}

	//-------------------------------------------------------------------------
	public bool f_GetLensState()
	//-------------------------------------------------------------------------
	{
		return m_lensState;
	}

	//-------------------------------------------------------------------------
	public void f_Sew(bool isReleased, C_Instrument needle)
	//-------------------------------------------------------------------------
	{
        // Runs only until this wound's step-3 value reaches 1. InverseLerp clamps to 0..1, so once
        // m_holdNeedle passes m_needleTimer the value is exactly 1 and nothing here runs again
        // until a reset.
        if (f_GetProgressValue(3) < 1f)
        {
            m_holdNeedle += Time.deltaTime;
            // With m_needleTimer 3 and 1.5 s held, the value is 0.5. If the timer is 0,
            // Mathf.InverseLerp returns 0 and the value never rises.
            f_SetProgressValue(3, Mathf.InverseLerp(0f, m_needleTimer, m_holdNeedle));
            // The container replaces the bar's value with the average step-3 value over all
            // wounds, and flags step 3 once that average reaches 1.
            f_GetWoundsContainer().f_UpdateProgress(3);

            // Each threshold is checked on its own, so a large jump in progress shows every thread
            // it passes in the same frame.
            if (f_GetProgressValue(3) > 0.33f && !mmh_Threads[0].activeInHierarchy)
            {
                mmh_Threads[0].SetActive(true);
                C_Audio.f_PlayFX("NeedleThread");
            }
            if (f_GetProgressValue(3) > 0.66f && !mmh_Threads[1].activeInHierarchy)
            {
                mmh_Threads[1].SetActive(true);
                mh_objThisSprRend.sprite = mm_WoundProgress[2];
                C_Audio.f_PlayFX("NeedleThread");
            }
            // Because 0.99 is below 1, the last thread, the final sprite and f_CureEffect are
            // reached before the guard above stops further calls.
            if (f_GetProgressValue(3) > 0.99f && !mmh_Threads[2].activeInHierarchy)
            {
                mmh_Threads[2].SetActive(true);
                mh_objThisSprRend.sprite = mm_WoundProgress[3];
                C_Audio.f_PlayFX("NeedleThread");
                f_CureEffect();
            }

            // The step-3 flag needs the average to reach 1, so the needle counts as completed only
            // when every wound has finished sewing, not just this one.
            if (f_GetWoundsContainer().f_GetStepState(3))
            {
                if (needle.f_GetIsCompletedState().Equals(false))
                {
                    needle.f_SetIsCompletedState(true);
                }
            }
        }
    }

    //-------------------------------------------------------------------------
    public void f_Patch(bool isReleased, C_Instrument patch)
    //-------------------------------------------------------------------------
    {
        if (isReleased)
        {
            // The patch goes on once: step 4 is marked, the threads and the wound sprite are
            // hidden, f_CureEffect runs and 0.167 is added to the bar with animation.
            if (f_GetIsCompletedState(4).Equals(false))
            {
                f_SetIsCompletedState(4, true);
                f_GetPatch().f_SetState(true);
                C_Audio.f_PlayFX("PatchPutOn");
                f_CureEffect();
                foreach (GameObject l_Thread in mmh_Threads)
                {
                    l_Thread.SetActive(false);
                }
                mh_objThisSprRend.enabled = false;
                f_GetWoundsContainer().f_UpdateProgress(0.167f, true);
                // When every wound in the container has its patch on, the patch instrument is
                // retired to its hide point and the container starts making patches removable.
                // Otherwise it returns to its local origin for the next wound.
                if (f_GetWoundsContainer().f_CheckPatches())
                {
                    patch.f_GetTransform().localPosition = patch.f_GetHidePoint().localPosition;
                    patch.f_SetIsCompletedState(true);
                    f_GetWoundsContainer().f_SetPatchesRemovable();
                }
                else
                {
                    patch.f_GetTransform().localPosition = Vector3.zero;
                }
            }
        }
        else if (m_holdPatch < m_patchTimer)
        {
            m_holdPatch += Time.deltaTime;
        }
        else
        {
            // Past the timer, each further call while step 4 is still open hands the mouse
            // position to f_Return.
            if (f_GetIsCompletedState(4).Equals(false))
            {
                C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }
    #endregion ////

} // -------------------------------------------------- class: C_WoundLion
