/*
 * Holds the wounds of one animal and ties them to the progress bar and tray UI elements reached
 * through C_Core. f_Reset must run before any step check, because it creates the six step flags;
 * it also stops the patch animation and resets every wound. f_Start starts every wound. Wounds
 * either add a fixed amount to the bar or have the bar recomputed as the average of all wounds'
 * values for one step, which also sets that step's flag once the average reaches 1. When every
 * patch is on, f_SetPatchesRemovable shrinks the patches and then enables their colliders.
 */
using UnityEngine;

//------------------------------------------------------------------------- 
public class C_WoundsContainer : MonoBehaviour
//------------------------------------------------------------------------- 
{
	//------------------------------------------------------------------------- 
	#region // ------------------------------------------------------Variables
	[SerializeField]
	private C_Wound[]		mmc_Wounds			= null;
	[SerializeField]
	private AnimationCurve	mh_patchesAnimation	= null;

	private float			m_progressCompleted		= 0;
	private bool[]			mm_stepState			= null;

	private System.Collections.IEnumerator		m_setPatchesRemovable	= null;
	#endregion
	//------------------------------------------------------------------------- 
	#region // ---------------------------------------------------------Methods

	//-------------------------------------------------------------------------
	public void f_Start()
	//-------------------------------------------------------------------------
	{
		foreach (C_Wound l_Wound in mmc_Wounds)
		{
			l_Wound.f_StartWound();
		}
	}

	//-------------------------------------------------------------------------
	public void f_Reset()
	//-------------------------------------------------------------------------
	{
		// Six flags cover steps 0 to 5; any other step number passed to f_UpdateProgress(int) or
		// f_GetStepState throws IndexOutOfRangeException.
		mm_stepState			= new bool[6]
		{
			false, false, false, false,
			false, false
		};
		m_progressCompleted		= 0;

		// Stopping the coroutine keeps a pending shrink from running after the reset.
		if (m_setPatchesRemovable != null) { StopCoroutine(m_setPatchesRemovable); }
		m_setPatchesRemovable	= null;

		foreach (C_Wound l_wound in mmc_Wounds)
		{
			l_wound.f_ResetWound();
		}
	}

	//-------------------------------------------------------------------------
	public int f_GetNumberOfWounds()
	//-------------------------------------------------------------------------
	{
		return mmc_Wounds.Length;
	}

	//-------------------------------------------------------------------------
	public void f_UpdateProgress(float value, bool withAnimation)
	//-------------------------------------------------------------------------
	{
	    // Adds value to the bar only while it is below 1; the sum is not clamped here, so 0.9 plus
	    // 0.334 is passed on as 1.234.
	    if (f_GetProgressBar().f_GetCurrentValue() < 1)
	    {
	        f_GetProgressBar().f_SetValue(f_GetProgressBar().f_GetCurrentValue() + value, withAnimation);
		}
	}

    //-------------------------------------------------------------------------
    public void f_UpdateProgress(int step)
    //-------------------------------------------------------------------------
    {
        // Replaces the bar's value with this step's average rather than adding to it.
        if (f_GetProgressBar().f_GetCurrentValue() < 1)
        {
            f_GetProgressBar().f_SetValue(f_CalculateValue(step), false);
            if (f_CalculateValue(step) >= 1)
            {
                mm_stepState[step] = true;
            }
        }
    }

    //-------------------------------------------------------------------------
	public float f_GetProgress()
	//-------------------------------------------------------------------------
	{
		return f_GetProgressBar().f_GetCurrentValue();
	}

    //-------------------------------------------------------------------------
    private float f_CalculateValue(int step)
    //-------------------------------------------------------------------------
    {
        // Averages one step over all wounds: with three wounds at 1, 1 and 0.5 the result is about
        // 0.833. It reaches 1 only when every wound is at 1.
        float returnValue = 0;
        foreach (C_Wound l_wound in mmc_Wounds)
        {
            returnValue += l_wound.f_GetProgressValue(step) * (1f / f_GetNumberOfWounds());
        }
        return returnValue;
    }

    //-------------------------------------------------------------------------
    public bool f_GetStepState(int step)
    //-------------------------------------------------------------------------
    {
        return mm_stepState[step];
    }

    //-------------------------------------------------------------------------
    private C_UIProgressBar f_GetProgressBar()
	//-------------------------------------------------------------------------
	{
		return ((C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar));
	}

	//-------------------------------------------------------------------------
	private C_UITray f_GetTray()
	//-------------------------------------------------------------------------
	{
		return ((C_UITray)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tray));
	}

	//-------------------------------------------------------------------------
	public bool f_CheckPatches()
	//-------------------------------------------------------------------------
	{
		// True only when every wound's patch is on; an empty wound array gives true.
		// f_CheckPatchesOnTray below applies the same rule to the on-tray state.
		foreach (C_Wound l_wound in mmc_Wounds)
		{
			if (l_wound.f_GetPatch().f_GetState().Equals(false))
			{
				return false;
			}
		}
		return true;
	}

	//-------------------------------------------------------------------------
	public bool f_CheckPatchesOnTray()
	//-------------------------------------------------------------------------
	{
		foreach (C_Wound l_wound in mmc_Wounds)
		{
			if (l_wound.f_GetPatch().f_GetOnTrayState().Equals(false))
			{
				return false;
			}
		}
		return true;
	}

	//-------------------------------------------------------------------------
	public void f_SetPatchesRemovable()
	//-------------------------------------------------------------------------
	{
		// Calls f_Move on the tray with Vector3.zero and true, then restarts the shrink coroutine
		// so only one runs at a time.
		f_GetTray().f_Move(Vector3.zero, true);
		if (m_setPatchesRemovable != null) { StopCoroutine(m_setPatchesRemovable); }
		m_setPatchesRemovable = setPatchesRemovable();
		StartCoroutine(m_setPatchesRemovable);
	}
	

	//-------------------------------------------------------------------------
	#region IEnumerators

	//-------------------------------------------------------------------------
	private System.Collections.IEnumerator setPatchesRemovable()
	//-------------------------------------------------------------------------
	{
		float step = 0f;
		// After 0.5 s every patch scales from full size to half in x and y over 1 s, shaped by
		// mh_patchesAnimation. After another 0.5 s each patch collider is enabled. Vector3.Lerp
		// clamps the curve value to 0..1.
		yield return new WaitForSeconds(0.5f);
		while (step < 1f)
		{
			step += Time.deltaTime;
			step = step > 1f ? 1f : step;
			foreach (C_Wound l_wound in mmc_Wounds)
			{
				l_wound.f_GetPatch().f_GetTransform().localScale = Vector3.Lerp(Vector3.one, new Vector3(0.5f, 0.5f, 1f), mh_patchesAnimation.Evaluate(step));
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		foreach (C_Wound l_wound in mmc_Wounds)
		{
			l_wound.f_GetPatch().f_GetCollider().enabled = true;
		}
	}
	#endregion

	#endregion ////

} // -------------------------------------------------- class: C_WoundsContainer
