/*
 * Counts elapsed seconds in a coroutine and writes the formatted time to a UI text every frame;
 * while paused, the time stops growing but the text is still redrawn. f_StartTimer restarts the
 * count from zero. f_ResetTimer stops all coroutines and zeroes the time, but leaves the text as
 * last written.
 */
using UnityEngine;
using UnityEngine.UI;

public class testStoriesTimer : MonoBehaviour
{
    [SerializeField] private Text mh_text;
    private bool m_isUpdating;
    private bool m_isPaused;
    private float time;
    private System.Collections.IEnumerator m_count;

    public void f_StartTimer()
    {
        if(m_count != null)
        {
            StopCoroutine(m_count);
        }

        m_count = countTime();
        StartCoroutine(m_count);
    }

    private System.Collections.IEnumerator countTime()
    {
        time = 0f;

        m_isUpdating = true;
        m_isPaused = false;
        while (m_isUpdating)
        {
            if (!m_isPaused)
            {
                time += Time.deltaTime;
            }
            mh_text.text = f_GetTime();
            yield return null;
        }
    }

    public string f_GetTime()
    {
        if (time > 0)
        {
            // The cast happens before the division, so whole minutes come from integer division.
            // For example, 125.5 seconds shows "2.00 minutes : 5.50 seconds".
            return ((int)time / 60).ToString("f2") + " minutes : " + (time % 60).ToString("f2") + " seconds";
        }
        else
        {
            // A time of zero shows the placeholder "Time".
            return "Time";
        }
    }

    public void f_ResetTimer()
    {
        // StopAllCoroutines ends the counting loop here; m_isUpdating false also ends any loop
        // started later without resetting it to true.
        StopAllCoroutines();
        m_isPaused = false;
        m_isUpdating = false;
        m_count = null;
        time = 0;
    }

    public void f_Pause(bool state)
    {
        m_isPaused = state;
    }

}
