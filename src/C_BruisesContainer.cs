/*
 * Groups the bruises of one patient and coordinates them. f_Start and f_Reset pass the call on to
 * each bruise, and reset also stops the ice coroutine. Progress reaches the bar either as an
 * increment or as the average of each bruise's progress value. When f_CheckIce finds ice on all
 * bruises, f_SetIceRemovable moves the tray in and runs a coroutine that shrinks every ice and
 * then enables its collider.
 */
using System.Collections;
using UnityEngine;

public class C_BruisesContainer : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Every entry must have an ice component, since f_CheckIce, f_CheckIceOnTray and the removal
    /// coroutine call f_GetIce on each one and use the result.
    /// </summary>
    [SerializeField] private C_Bruise[] mmc_Bruises;

    [Header("Others")]
    [SerializeField] private AnimationCurve mh_iceAnimation;

    private float m_progressCompleted;

    private IEnumerator m_setIceRemovable;
    #endregion

    #region public

    public void f_Start()
    {
        foreach(C_Bruise bruise in mmc_Bruises)
        {
            bruise.f_StartBruise();
        }
    }

    public void f_Reset()
    {
        m_progressCompleted = 0;
        // The removal coroutine is stopped so it cannot enable ice colliders after the bruises
        // have been reset.
        if (m_setIceRemovable != null)
        {
            StopCoroutine(m_setIceRemovable);
        }
        m_setIceRemovable = null;

        foreach (C_Bruise bruise in mmc_Bruises)
        {
            bruise.f_ResetBruise();
        }
    }

    public int f_GetNumberOfBruises()
    {
        return mmc_Bruises.Length;
    }

    /// <summary>
    /// Adds to the current bar value only while it is below 1. There is no clamp, so 0.75 plus 0.5
    /// passes 1.25 to f_SetValue.
    /// </summary>
    public void f_UpdateProgress(float value, bool withAnimation)
    {
        if(f_GetProgressBar().f_GetCurrentValue() < 1)
        {
            f_GetProgressBar().f_SetValue(f_GetProgressBar().f_GetCurrentValue() + value, withAnimation);
        }
    }

    /// <summary>
    /// Replaces the bar value with the bruise average, without animation, while the bar is below 1.
    /// </summary>
    public void f_UpdateProgress()
    {
        if (f_GetProgressBar().f_GetCurrentValue() < 1)
        {
            f_GetProgressBar().f_SetValue(f_CalculateValue(), false);
        }
    }
    #endregion

    /// <summary>
    /// Each bruise contributes its progress divided by the count: with two bruises at 1 and 0.5,
    /// the result is 0.75. An empty array gives 0.
    /// </summary>
    private float f_CalculateValue()
    {
        float value = 0;

        foreach(C_Bruise bruise in mmc_Bruises)
        {
            value += bruise.f_GetProgressValue() * (1f / f_GetNumberOfBruises());
        }

        return value;
    }

    private C_UIProgressBar f_GetProgressBar()
    {
        return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
    }

    private C_UITray f_GetTray()
    {
        return (C_UITray)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tray);
    }

    /// <summary>
    /// True only if every bruise's ice state is set; an empty array returns true.
    /// </summary>
    public bool f_CheckIce()
    {
        foreach(C_Bruise bruise in mmc_Bruises)
        {
            if(!bruise.f_GetIce().f_GetState())
            {
                return false;
            }
        }

        return true;
    }

    public bool f_CheckIceOnTray()
    {
        foreach (C_Bruise bruise in mmc_Bruises)
        {
            if (!bruise.f_GetIce().f_GetOnTrayState())
            {
                return false;
            }
        }

        return true;
    }


    public void f_SetIceRemovable()
    {
        f_GetTray().f_Move(Vector3.zero, true);

        if(m_setIceRemovable != null)
        {
            StopCoroutine(m_setIceRemovable);
        }

        m_setIceRemovable = setIceRemovable();
        StartCoroutine(m_setIceRemovable);
    }

    /// <summary>
    /// Waits 0.5 s, then scales every ice from full to half size in x and y over about one second
    /// along mh_iceAnimation. It waits 0.5 s more and then enables the ice colliders.
    /// </summary>
    IEnumerator setIceRemovable()
    {
        float step = 0;
        yield return new WaitForSeconds(0.5f);

        while (step < 1)
        {
            step += Time.deltaTime;
            step = step > 1 ? 1 : step;

            foreach (C_Bruise bruise in mmc_Bruises)
            {
                // Vector3.Lerp clamps the curve output to the range 0 to 1, so curve values
                // outside that range hold at full or half size.
                bruise.f_GetIce().f_GetTransform().localScale = Vector3.Lerp(Vector3.one, new Vector3(0.5f, 0.5f, 1), mh_iceAnimation.Evaluate(step));
            }
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        foreach (C_Bruise bruise in mmc_Bruises)
        {
            bruise.f_GetIce().f_GetCollider().enabled = true;
        }
    }
}
