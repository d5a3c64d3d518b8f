/*
 * Averages the progress of an array of dirt patches and writes it to the shared UI progress bar.
 * f_Reset must run before the step overload of f_UpdateProgress or f_GetStepState, because it
 * allocates the step array they index.
 */
using UnityEngine;

public class C_DirtContainer : MonoBehaviour
{
    [SerializeField]
    private C_Dirt[] mmc_Dirt;
    private float m_progressCompleted;
    private bool[] mm_stepState;

    public void f_Start()
    {
        foreach (C_Dirt iterator in mmc_Dirt)
        {
            iterator.f_StartDirt();
        }
    }

    public void f_Reset()
    {
        // Six slots, indexed by step number 0 to 5. Any step outside that range throws.
        mm_stepState = new bool[] { false, false, false, false, false, false };
        m_progressCompleted = 0.0f;
        foreach (C_Dirt iterator in mmc_Dirt)
        {
            iterator.f_ResetDirt();
        }
    }

    public int f_GetAmountOfDirt()
    {
        return mmc_Dirt.Length;
    }

    public void f_UpdateProgress(float value, bool withAnimation)
    {
        if (f_GetProgressBar().f_GetCurrentValue() < 1.0f)
        {
            f_GetProgressBar().f_SetValue(f_GetProgressBar().f_GetCurrentValue() + value, withAnimation);
        }
    }

    public void f_UpdateProgress(int step)
    {
        if (f_GetProgressBar().f_GetCurrentValue() < 1.0f)
        {
            f_GetProgressBar().f_SetValue(f_CalculateValue(step), false);
            // A step is marked done only when the average over all patches reaches 1, not when a
            // single patch is clean.
            if (f_CalculateValue(step) >= 1.0f)
            {
                mm_stepState[step] = true;
            }
        }
    }

    /// <summary>
    /// Get progress from the porgress bar
    /// </summary>
    /// <returns> Return a value of the progress bar</returns>
    public float f_GetProgress()
    {
        return f_GetProgressBar().f_GetCurrentValue();
    }

    private float f_CalculateValue(int step)
    {
        float progress = 0;
        foreach (C_Dirt i in mmc_Dirt)
        {
            // Each patch contributes an equal share. For example, with two patches at 1.0 and 0.5
            // for step 1, the result is 0.5 + 0.25 = 0.75.
            progress += i.f_GetProgressValue(step) * 1.0f / f_GetAmountOfDirt();
        }
        return progress;
    }

	public bool f_GetStepState(int step)
	{
		return mm_stepState[step];
	}

	private C_UIProgressBar f_GetProgressBar()
	{
		return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
	}
}
