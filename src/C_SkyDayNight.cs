/*
 * Cross-fades two sky sprites by alpha. A fade raises one sprite from invisible to visible while
 * lowering the other in the same steps, and it lasts m_changeSpeed seconds. A new request stops
 * any fade in progress and starts again from full and zero alpha, not from the current colors.
 * Reset shows the day sprite and hides the night sprite.
 */
using UnityEngine;

public class C_SkyDayNight : MonoBehaviour
{
    [SerializeField] private SpriteRenderer mh_SkyDay;
    [SerializeField] private SpriteRenderer mh_SkyNight;
    [SerializeField] private float m_changeSpeed;
    private System.Collections.IEnumerator m_changeSky;


    #region Main
    public void f_Start()
    {

    }
    public void f_Reset()
    {
        // A running fade is stopped, so it cannot overwrite the reset colors.
        if (m_changeSky != null)
        {
            StopCoroutine(m_changeSky);
        }
        m_changeSky = null;
        mh_SkyDay.color = new Color(1, 1, 1, 1);
        mh_SkyNight.color = new Color(1, 1, 1, 0);
    }
    #endregion

    #region ChangeSky
    public void f_ChangeSky(bool isNight)
    {
        if (m_changeSky != null)
        {
            StopCoroutine(m_changeSky);
        }

        m_changeSky = changeSky(isNight);
        StartCoroutine(m_changeSky);
    }

    private System.Collections.IEnumerator changeSky(bool isNight)
    {
        float step = 0f;
        // Step grows by deltaTime divided by m_changeSpeed, so the fade lasts m_changeSpeed
        // seconds; for example, 4 gives a four-second fade.
        float time = 1f / m_changeSpeed;
        Color visible = new Color(1, 1, 1, 1);
        Color invisible = new Color(1, 1, 1, 0);

        SpriteRenderer skyToHide = null;
        SpriteRenderer skyToShow = null;

        // With isNight true the fade shows mh_SkyDay and hides mh_SkyNight; with false it does the
        // reverse.
        if(isNight == true)
        {
            skyToShow = mh_SkyDay;
            skyToHide = mh_SkyNight;
        }
        else
        {
            skyToShow = mh_SkyNight;
            skyToHide = mh_SkyDay;
        }

        while (step < 1f)
        {
            step += Time.deltaTime * time;
            // The clamp makes the last frame set both alphas exactly to 0 and 1.
            step = step > 1 ? 1 : step;
            
            skyToHide.color = Color.Lerp(visible, invisible, step);
            skyToShow.color = Color.Lerp(invisible, visible, step);
            yield return null;
        }

        m_changeSky = null;
    }
    #endregion
}
