/*
 * One tablet task mark that pops in from zero to full scale with a sound when completed, and
 * collapses back to zero on reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class C_UITabletTask : MonoBehaviour
{
    [SerializeField]
    Transform mh_objCompleted;
    [SerializeField]
    float m_taskSpeed;

    IEnumerator m_SetCompleted;

    public void f_StartTask()
    {

    }

    public void f_ResetTask()
    {
        mh_objCompleted.localScale = new Vector3(0, 0, 1);
    }


    public void f_SetCompleted()
    {
        if (m_SetCompleted != null)
        {
            StopCoroutine(m_SetCompleted);
        }
        m_SetCompleted = setCompleted();
        StartCoroutine(m_SetCompleted);
    }

    IEnumerator setCompleted()
    {

        float step = 0;
        // The pop lasts m_taskSpeed seconds, since step advances by 1 / m_taskSpeed per second.
        float time = 1 / m_taskSpeed;

        C_Audio.f_PlayUI("TabletCheck");

        while (step < 1)
        {
            step += Time.smoothDeltaTime * time;
            step = step > 1 ? 1 : step;
            mh_objCompleted.localScale = C_Math.Coserp(new Vector3(0, 0, 1), new Vector3(1, 1, 1), step);
            yield return null;
        }

        m_SetCompleted = null;
    }
}
