/*
 * Runs a three-step treatment on one wound: a fan melts ice at step 0, cotton applies iodine at
 * step 1 and a patch goes on at step 2. Fan and cotton need no release: contact time becomes a
 * 0..1 step value that fades the ice sprite out or the iodine sprite in, and it also feeds the
 * container's averaged bar. The patch uses the hold-then-release pattern and, once every wound is
 * patched, asks the container to make patches removable. f_ResetWound disables the wound's
 * collider and f_StartWound enables it again.
 */
using UnityEngine;

//------------------------------------------------------------------------- 
public class C_WoundPinguin : C_Wound
//------------------------------------------------------------------------- 
{
	//------------------------------------------------------------------------- 
	#region // --- Variables
	[SerializeField]
	private SpriteRenderer mh_objIceSprRend = null;
	[SerializeField]
	private SpriteRenderer mh_objIodineSprRend = null;
	/// <summary>
	/// Objects hidden when the patch goes on and shown again on reset.
	/// </summary>
	[SerializeField]
	private GameObject[] mmh_objItemsToHide = null;

	[SerializeField]
	private float m_fanTimer = 0;
	[SerializeField]
	private float m_cottonTimer = 0;
	[SerializeField]
	private float m_patchTimer = 0;

	/// <summary>
	/// Contact-time counters; fan and cotton time is not cleared on trigger exit, so their progress
	/// carries over between contacts.
	/// </summary>
	private float m_holdFan = 0;
	private float m_holdCotton = 0;
	private float m_holdPatch = 0;
	private bool m_patchCompl = false;
    #endregion
	//------------------------------------------------------------------------- 
	#region // ---------------------------------------------------------Methods

	//-------------------------------------------------------------------------
	public override void f_StartWound()
	//-------------------------------------------------------------------------
	{
		// Unlike the other wounds, base.f_StartWound is not called. Enabling the collider, making
		// the ice opaque and starting the patch are done here directly.
		f_GetCollider().enabled = true;
        mh_objIceSprRend.color = new Color(1f, 1f, 1f, 1f);
		f_GetPatch().f_Start();
	}

	//-------------------------------------------------------------------------
	public override void f_ResetWound()
	//-------------------------------------------------------------------------
	{
		base.f_ResetWound();
		
		m_holdFan			= 0;
		m_holdCotton		= 0;
		m_holdPatch			= 0;

		// The collider stays off until f_StartWound, and the ice and iodine sprites start fully
		// transparent.
		f_GetCollider().enabled = false;
		mh_objIceSprRend.color = new Color(1f, 1f, 1f, 0f);
        mh_objIodineSprRend.color = new Color(1f, 1f, 1f, 0f);
        f_GetPatch().f_Reset();

		foreach (GameObject l_obj in mmh_objItemsToHide)
		{
			l_obj.SetActive(true);
		}
    }

	//-------------------------------------------------------------------------
	private void OnTriggerStay2D(Collider2D coll)
	//-------------------------------------------------------------------------
	{
		if (coll && coll.GetComponent<C_Instrument>())
		{
            if (f_CompareInstruments(coll, C_Enums.Item.Fan, 0))
            {
                f_MeltIce(coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Cotton, 1))
            {
                f_Clean(coll.GetComponent<C_Instrument>());
            }
            else if (f_CompareInstruments(coll, C_Enums.Item.Patch, 2))
            {
                f_Patch(false, coll.GetComponent<C_Instrument>());
            }
        }
	}

	//-------------------------------------------------------------------------
	private void OnTriggerExit2D(Collider2D coll)
	//-------------------------------------------------------------------------
	{
		if (coll && coll.GetComponent<C_Instrument>())
		{
			m_holdPatch = 0;
		}
	}

	//-------------------------------------------------------------------------
	public override void f_OnRelease(Collider2D coll)
	//-------------------------------------------------------------------------
	{
		if (coll && coll.GetComponent<C_Instrument>() && f_CompareInstruments(coll, C_Enums.Item.Patch, 2))
		{
            if (coll.GetComponent<C_Instrument>().f_GetReleasingState())
            {
                f_Patch(true, coll.GetComponent<C_Instrument>());
                coll.GetComponent<C_Instrument>().f_SetReleasingState(false);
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
	public void f_MeltIce(C_Instrument fan)
	//-------------------------------------------------------------------------
	{
        // Runs until step 0 reaches 1; e.g. with m_fanTimer 4, 1 s of contact gives 0.25 and an
        // ice alpha of 0.75.
        if (f_GetProgressValue(0) < 1f)
        {
            m_holdFan += Time.deltaTime;

            f_SetProgressValue(0, Mathf.InverseLerp(0f, m_fanTimer, m_holdFan));
            f_GetWoundsContainer().f_UpdateProgress(0);

            mh_objIceSprRend.color = new Color(1f, 1f, 1f, 1f - f_GetProgressValue(0));
            // The exact comparison with 0 works because InverseLerp clamps the value to exactly 1
            // once the hold passes the timer. The guard above then stops, so f_CureEffect is
            // called once.
            if (mh_objIceSprRend.color.a == 0f)
            {
                f_CureEffect();
            }

            if (f_GetWoundsContainer().f_GetStepState(0))
            {
                if (fan.f_GetIsCompletedState().Equals(false))
                {
                    fan.f_SetIsCompletedState(true);
                }
            }
        }
	}

	//-------------------------------------------------------------------------
	public void f_Clean(C_Instrument cotton)
	//-------------------------------------------------------------------------
	{
        if (f_GetProgressValue(1) < 1f)
        {
            m_holdCotton += Time.deltaTime;

            f_SetProgressValue(1, Mathf.InverseLerp(0f, m_cottonTimer, m_holdCotton));
            f_GetWoundsContainer().f_UpdateProgress(1);

            // Iodine alpha follows the step value. Until it is full, the cotton's audio source, if
            // it has one, is restarted whenever it has stopped.
            mh_objIodineSprRend.color = new Color(1f, 1f, 1f, f_GetProgressValue(1));
            if (mh_objIodineSprRend.color.a == 1f)
            {
                f_CureEffect();
            }
            else if(cotton.f_GetAudioSource() && !cotton.f_GetAudioSource().isPlaying)
            {
                cotton.f_GetAudioSource().Play();
            }

            // Cotton is marked completed only after the container flags step 1, which needs every
            // wound's value at 1.
            if (f_GetWoundsContainer().f_GetStepState(1))
            {
                if (cotton.f_GetIsCompletedState().Equals(false))
                {
                    cotton.f_SetIsCompletedState(true);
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
		    if (f_GetIsCompletedState(2).Equals(false))
		    {
		    	// The patch goes on once per reset: items are hidden and 0.25 of the bar is added
		    	// with animation.
		    	f_SetIsCompletedState(2, true);
		    	f_GetPatch().f_SetState(true);
                C_Audio.f_PlayFX("PatchPutOn");
                foreach (GameObject l_obj in mmh_objItemsToHide)
		    	{
		    		l_obj.SetActive(false);
				}
				f_GetWoundsContainer().f_UpdateProgress(0.25f, true);
				f_CureEffect();
				// Same as the other wounds: the instrument is retired and the patches are made
				// removable only when every wound is patched; otherwise it returns to its local
				// origin.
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
		    if (f_GetIsCompletedState(2).Equals(false))
		    {
		        C_Core.f_GetInputController().f_Return(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		    }
		}
	}
	#endregion ////

} // -------------------------------------------------- class: C_WoundPinguin
