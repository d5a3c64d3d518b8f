/*
 * Progress bar whose fill is the x scale of a child transform, mapping values 0..1 to scale 0..2.
 * A value can be set at once or animated toward at a fixed speed. On both paths, a full bar
 * advances the current animal's instrument step and tells the tablet that a task is done. Reset
 * empties the bar without animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class C_UIProgressBar : C_UIElement
{
    [SerializeField]
    Transform mh_progressValue;
    [SerializeField]
    float m_fillSpeed;

    IEnumerator m_move;

    IEnumerator m_setValue;
    public override void f_ResetElement()
    {
        base.f_ResetElement();
        f_SetValue(0, false);
    }

    public override void f_StartElement()
    {

    }

    public override void f_SetValue(float value, bool withAnimation)
    {

        if (withAnimation)
        {
            // A new animated set replaces a running one and moves on from the current scale.
            if (m_setValue != null)
            {
                StopCoroutine(m_setValue);
            }
            m_setValue = setValue(value);
            StartCoroutine(m_setValue);
        }
        else
        {
            mh_progressValue.localScale = new Vector3(f_CalculateScale(value), 1, 1);
            // Exact comparison: only a value clamped to the full scale of 2 reads as exactly 1.
            if(f_GetCurrentValue() == 1)
            {
                f_CompleteTask();
            }
        }
    }

    public IEnumerator setValue(float value)
    {
        float distance = 0;

        Vector3 endValue = new Vector3(f_CalculateScale(value), 1, 1);

        distance = Vector2.Distance(mh_progressValue.localScale, endValue);

        // Loops until the scale is within 0.00001 of the target, comparing only x and y.
        while (distance > 0.00001f)
        {
            distance = Vector2.Distance(mh_progressValue.localScale, endValue);

            // Moves at most deltaTime * m_fillSpeed scale units per frame; for example, speed 2
            // covers the full 0..2 range in one second.
            mh_progressValue.localScale = Vector3.MoveTowards(mh_progressValue.localScale, endValue, Time.deltaTime * m_fillSpeed);
            yield return null;
        }
        if (f_GetCurrentValue() == 1)
        {
            f_CompleteTask();
        }
        m_setValue = null;
    }


    float f_CalculateScale(float value)
    {
        // Example: 0.25 gives 0.5, and 1.5 is capped at 2; negative values are not clamped.
        return (value * 2) > 2 ? 2 : (value * 2);
    }

    /// <summary>
    /// Getters
    /// </summary>
    public float f_GetCurrentValue()
    {
        // Inverse of f_CalculateScale: a scale of 1 reads as 0.5.
        return mh_progressValue.localScale.x * 0.5f;
    }

    /// <summary>
    /// Setters
    /// </summary>
    public void f_CompleteTask()
    {
        // Advances the step before the tablet update, which in turn empties this bar again.
        C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_SetCurrentInstrumentStep(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep() + 1);
        f_GetTablet().f_UpdateCompletedTasks();
    }

    C_UITablet f_GetTablet()
    {
        return (C_UITablet)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet) ;
    }
}
