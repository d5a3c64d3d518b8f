/*
 * Lens element that grows in from zero scale and shrinks away again. It holds a set of microbes,
 * and their count sets how much each progress update adds. Each update adds 1 / microbe count to a
 * running total and passes the total to the shared progress bar; once the total reaches 1, the
 * lens hides itself. Reset clears the total, resets every microbe and collapses the lens to zero
 * scale.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.UI;

public class C_UILens : C_UIElement
{
    [SerializeField]
    AnimationCurve m_AnimationScale;
    [SerializeField]
    C_Microbe[] mmc_Microbes;

    IEnumerator m_move;
    float m_progressCompleted;
    public override void f_StartElement()
    {
        foreach (C_Microbe microbe in mmc_Microbes)
        {
            microbe.f_Start();
        }
    }

    public override void f_ResetElement()
    {
        base.f_ResetElement();

        m_progressCompleted = 0;

        foreach (C_Microbe microbe in mmc_Microbes)
        {
            microbe.f_Reset();
        }

        f_GetTransform().localScale = new Vector3(0, 0, 1);
    }

    public override void f_Move(Vector3 endPosition, bool show)
    {
        if (m_move != null)
        {
            StopCoroutine(m_move);
        }

        // The end position is ignored; only the show flag is passed, boxed in an array to fit the
        // base move signature.
        object[] parms = new object[] { show };
        m_move = move(parms);
        StartCoroutine(m_move);
    }

    public override IEnumerator move(object[] parms)
    {

        // Colliders are turned off for the animation and are not turned back on here.
        foreach (Collider2D colliders in f_GetColliders())
        {
            colliders.enabled = false;
        }

        float step = 0;
        float time = 1 / f_GetMoveTime();

        bool show = (bool)parms[0];

        Vector3 scaleFrom = Vector3.one;
        Vector3 scaleTo = Vector3.one;
        if (show)
        {
            // Only x and y animate between 0 and 1; z stays at 1.
            scaleFrom = new Vector3(0, 0, 1);
        }
        else
        {
            scaleTo = new Vector3(0, 0, 1);
        }

        while (step < 1)
        {

            // Smoothed delta time makes the pace follow the averaged frame time.
            step += Time.smoothDeltaTime * time;
            step = step > 1 ? 1 : step;

            if (show)
            {
                f_GetTransform().localScale = C_Math.Berp(scaleFrom, scaleTo, step);
            }
            else
            {
                f_GetTransform().localScale = Vector3.Lerp(scaleFrom, scaleTo, C_Math.Sinerp(0, 1, step));
            }

            yield return null;
        }

        m_move = null;
    }

    public void f_UpdateProgress(bool withAnimation)
    {
        // The total grows only while the bar reads below 1, but the hide check below runs on every
        // call.
        if (f_GetProgressBar().f_GetCurrentValue() < 1)
        {
            m_progressCompleted += f_CalculateProgressValue();

            f_GetProgressBar().f_SetValue(m_progressCompleted, withAnimation);
        }


        if (m_progressCompleted >= 1)
        {
            f_Move(Vector3.zero, false);
        }
    }

    public virtual float f_CalculateProgressValue()
    {
        // Example: 4 microbes add 0.25 per call, so the fourth call brings the total to 1 and
        // hides the lens.
        return 1f / f_GetNumberOfMicrobes();
    }

    public int f_GetNumberOfMicrobes()
    {
        return mmc_Microbes.Length;
    }

    C_UIProgressBar f_GetProgressBar()
    {
        return (C_UIProgressBar)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar);
    }
}
