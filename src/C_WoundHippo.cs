/*
 * Runs a two-step treatment on one wound: a spray at instrument step 0, then a cream at step 1,
 * each accepted only when the current animal is at that step. While a matching instrument stays in
 * the trigger, contact time builds toward a serialized timer. Past that timer the mouse world
 * position goes to the input controller's f_Return. Releasing the instrument over the wound
 * (f_OnRelease) starts the step instead: it is marked completed, one per-wound share is added to
 * the progress bar, the instrument is pinned to the wound, and a coroutine ends the animation,
 * calls f_CureEffect and frees the instrument. f_ResetWound clears the per-step state and makes
 * the rudiness sprites opaque again.
 */
using UnityEngine;

//------------------------------------------------------------------------- 
public class C_WoundHippo : C_Wound
//------------------------------------------------------------------------- 
{
	//------------------------------------------------------------------------- 
	#region // --- Variables
	[SerializeField]
	private float m_sprayTimer = 0;
	/// <summary>
	/// Seconds of contact the cream must build up before f_Cream stops counting and starts calling
	/// f_Return; m_sprayTimer plays the same role for the spray.
	/// </summary>
	[SerializeField]
	private float m_creamTimer = 0;

	/// <summary>
	/// Sprites faded out together with the cream in creamUse and made opaque again in f_ResetWound;
	/// every entry must be non-null because both loops set .color on it.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] mmh_objRudinessSprRend = null;

	/// <summary>
	/// The running spray coroutine, kept so f_SprayUse can stop an earlier one before starting a
	/// new one; sprayUse sets it back to null when it ends.
	/// </summary>
	private System.Collections.IEnumerator  m_sprayUse  = null;
	private System.Collections.IEnumerator  m_creamUse  = null;

	/// <summary>
	/// Hold accumulators advance by deltaTime per frame, so with a 2 s timer one reaches 2 after
	/// 2 s of contact.
	/// </summary>
	private float       m_holdSpray             = 0;
	private float       m_holdCream             = 0;
	/// <summary>
	/// Set when a release starts the step; while true, a further release does not start the step
	/// again and the over-time branch no longer calls f_Return.
	/// </summary>
	private bool        m_sprayState            = false;
	private bool        m_creamState            = false;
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

		// Clearing both states lets the next release start each step again, and the hold counters
		// restart from zero.
		m_sprayState        = false;
        m_creamState        = false;
        m_holdSpray = 0;
        m_holdCream = 0;
        foreach (SpriteRenderer l_sprRend in mmh_objRudinessSprRend)
        {
            // Undoes the fade to transparent done at the end of creamUse.
            l_sprRend.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    //-------------------------------------------------------------------------
    private void OnTriggerStay2D(Collider2D coll)
	//-------------------------------------------------------------------------
	{
        // Called every physics step while a collider overlaps this trigger; only colliders
        // carrying a C_Instrument count, and the else-if picks at most one instrument whose type
        // and the animal's current step both match.
        if (coll && coll.GetComponent<C_Instrument>())
        {
            if (f_CompareInstruments(coll, C_Enums.Item.Spray, 0))
            {
                // Passing false means the instrument is still being held, so f_Spray only builds
                // hold time or, once past the timer, calls f_Return.
                f_Spray(false, coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Cream, 1))
            {
                f_Cream(false, coll.GetComponent<C_Instrument>());
            }
        }
    }

    //-------------------------------------------------------------------------
    private void OnTriggerExit2D(Collider2D coll)
	//-------------------------------------------------------------------------
	{
		// Any instrument leaving resets both hold counters, so the timer must be reached again
		// within one continuous stay.
		if (coll && coll.GetComponent<C_Instrument>())
		{
			m_holdSpray			= 0;
			m_holdCream			= 0;
		}
	}

	//-------------------------------------------------------------------------
	public override void f_OnRelease(Collider2D coll)
	//-------------------------------------------------------------------------
	{
		// The instrument's releasing flag must be set for a drop to count, and it is cleared right
		// after, so one release is handled once.
		if (coll && coll.GetComponent<C_Instrument>()) {
            if (f_CompareInstruments(coll, C_Enums.Item.Spray, 0))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState()) {
                    f_Spray(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Cream, 1))
            {
                if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
                {
                    f_Cream(true, coll.GetComponent<C_Instrument>());
                    coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
                }
            }
        }
	}

	//-------------------------------------------------------------------------
	private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step)
	//-------------------------------------------------------------------------
	{
		// True only when the instrument has the needed type and the animal is at the given step;
		// e.g. a spray dropped while the animal is at step 1 does nothing here. Callers check for
		// a C_Instrument first, because this dereferences it.
		return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded)
				&& C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);
	}

	//-------------------------------------------------------------------------
	public void f_Spray(bool isReleased, C_Instrument spray)
	//-------------------------------------------------------------------------
	{
		if (isReleased)
		{
			// A release starts the spray step once; later releases are ignored while m_sprayState
			// is true.
			if (f_GetSprayState().Equals(false))
			{
				f_SetSprayState(true, spray);
			}
		}
		else if (m_holdSpray < m_sprayTimer)
		{
			// The hold counts seconds up to m_sprayTimer; with a timer of 0 the check is false and
			// play falls straight to the return branch.
			m_holdSpray += Time.deltaTime;
		}
		else
		{
			if (f_GetSprayState().Equals(false))
			{
				// Runs on every further call once the hold time has passed without a release
				// having started the step.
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
            f_SetIsCompletedState(0, true);
			// Setting m_sprayState before the animation means a second release during sprayUse is
			// ignored by f_Spray.
			m_sprayState = state;
            // The instrument's collider stays off until the end of sprayUse, so it raises no
            // trigger callbacks while it is being animated.
            spray.f_GetCollider().enabled = false;
            // Pins the spray 0.2 units below the centre of this wound's collider bounds and keeps
            // its own z.
            spray.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.2f, spray.f_GetTransform().position.z);
            spray.f_GetInstrumentEffect().f_TriggerEffect(true);
            // Adds one share per wound, with animation; e.g. with 4 wounds in the container each
            // call adds 0.25. Nothing is added once the bar is at 1 or more.
            f_GetWoundsContainer().f_UpdateProgress((1f / f_GetWoundsContainer().f_GetNumberOfWounds()), true);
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
		// step goes from 0 to 1 at 1/1.4 per second, so the spray stays on the wound for about 1.4
		// s; at 60 fps each frame adds about 0.0119.
		float time = 1f / 1.4f;
		while (step < 1f)
		{
			step += (Time.deltaTime * time);
			step = step > 1f ? 1f : step;
            // The spray is pinned again every frame, so it follows the wound if the collider
            // bounds move.
            spray.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y - 0.2f, spray.f_GetTransform().position.z);
            yield return null;
		}
        // When the tablet reports exactly one completed task, the spray is marked completed and
        // parked at its hide point; otherwise it goes back to its local origin.
        if (((C_UITablet)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet)).f_GetNumberOfCompletedTasks().Equals(1))
        {
            spray.f_SetIsCompletedState(true);
            spray.f_GetTransform().localPosition = spray.f_GetHidePoint().localPosition;
        }
        else
        {
            spray.f_GetTransform().localPosition = Vector3.zero;
        }
        f_CureEffect();
        // Turns the collider back on after it was switched off in f_SetSprayState. Clearing
        // m_sprayUse afterwards tells f_SprayUse that no coroutine is left to stop.
        spray.f_GetCollider().enabled = true;
        spray.f_SetIsCurrentlyUsedState(false);
        m_sprayUse = null;
    }
	#endregion

	//-------------------------------------------------------------------------
	public void f_Cream(bool isReleased, C_Instrument cream)
	//-------------------------------------------------------------------------
	{
		if (isReleased)
		{
            // Same one-time start as the spray, keyed on m_creamState.
            if (f_GetCreamState().Equals(false))
			{
				f_SetCreamState(true, cream);
			}
		}
		else if (m_holdCream < m_creamTimer)
		{
			// Same as the spray hold: it reaches m_creamTimer after m_creamTimer seconds.
			m_holdCream += Time.deltaTime;
		}
		else
		{
            if (f_GetCreamState().Equals(false))
            {
                C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
	}

    //-------------------------------------------------------------------------
    private void f_SetCreamState(bool state)
    //-------------------------------------------------------------------------
    {
        m_creamState = state;
    }

	//-------------------------------------------------------------------------
	private void f_SetCreamState(bool state, C_Instrument cream)
	//-------------------------------------------------------------------------
	{
		if(state) {
            m_creamState = state;
            // Unlike the spray, the cream is pinned at the exact centre of the wound bounds, with
            // no 0.2 offset.
            f_SetIsCompletedState(1, true);
            cream.f_GetCollider().enabled = false;
            cream.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y, cream.f_GetTransform().position.z);
            cream.f_GetInstrumentEffect().f_TriggerEffect(true);
            // Same per-wound share of the bar as the spray step.
            f_GetWoundsContainer().f_UpdateProgress((1f / f_GetWoundsContainer().f_GetNumberOfWounds()), true);
            f_CreamUse(cream);
        }
	}

	//-------------------------------------------------------------------------
	public bool f_GetCreamState()
	//-------------------------------------------------------------------------
	{
        return m_creamState;
	}

	//-------------------------------------------------------------------------
	#region IEnumerators

	//-------------------------------------------------------------------------
	public void f_CreamUse(C_Instrument cream)
	//-------------------------------------------------------------------------
	{
		if (m_creamUse != null) { StopCoroutine(m_creamUse); }
		m_creamUse = creamUse(cream);
		StartCoroutine(m_creamUse);
	}
	//-------------------------------------------------------------------------
	private System.Collections.IEnumerator creamUse(C_Instrument cream)
	//-------------------------------------------------------------------------
	{
        // Two phases of 1 s each at one unit per second: first the cream is only held on the
        // wound, then it fades out together with the rudiness sprites, about 2 s in all.
        C_Audio.f_PlayFX("CreamUse");
        float step = 0f;
        while (step < 1f)
        {
            step += (Time.deltaTime);
            step = step > 1f ? 1f : step;
            cream.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y, cream.f_GetTransform().position.z);
            yield return null;
        }
        step = 0f;
        while (step < 1f)
        {
            step += (Time.deltaTime);
            step = step > 1f ? 1f : step;
            cream.f_GetTransform().position = new Vector3(f_GetCollider().bounds.center.x, f_GetCollider().bounds.center.y, cream.f_GetTransform().position.z);
            // step is the Lerp factor, so at step 0.5 the cream and every rudiness sprite have
            // alpha 0.5.
            cream.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), step);
            foreach (SpriteRenderer l_sprRend in mmh_objRudinessSprRend)
            {
                l_sprRend.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), step);
            }
            yield return null;
        }
        // The cream is retired when the tablet counts two completed tasks, one more than the spray
        // check expects.
        if (((C_UITablet)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet)).f_GetNumberOfCompletedTasks().Equals(2))
        {
            cream.f_SetIsCompletedState(true);
            cream.f_GetTransform().localPosition = cream.f_GetHidePoint().localPosition;
        }
        else
        {
            cream.f_GetTransform().localPosition = Vector3.zero;
        }
        f_CureEffect();
        // The cream sprite is made opaque again and its effect is stopped, while the rudiness
        // sprites stay transparent until f_ResetWound.
        cream.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        cream.f_GetInstrumentEffect().f_TriggerEffect(false);
        cream.f_SetIsCurrentlyUsedState(false);
        cream.f_GetCollider().enabled = true;
        m_creamUse = null;
	}
	#endregion

	#endregion ////

} // -------------------------------------------------- class: C_WoundHippo
