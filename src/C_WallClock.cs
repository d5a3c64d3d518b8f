/*
 * Turns a wall clock's hands. Each sweep lasts m_secondsPerDay seconds; during one sweep the hour
 * hand makes one full turn and the minute hand makes twelve. After twelve sweeps the coroutine
 * clears its handle and starts itself again, so the clock never stops until f_Reset. f_Reset stops
 * the coroutine, drops the handle and sets both hands upright.
 */
using UnityEngine;

public class C_WallClock : MonoBehaviour
{
    [SerializeField] private Transform mh_ArrowHourTransf;
    [SerializeField] private Transform mh_ArrowMinuteTransf;
    [SerializeField] private float m_secondsPerDay;
    private int m_hour;
    private System.Collections.IEnumerator m_clock;

    #region Main
    public void f_Start()
    {
        f_MoveArrows();
    }
    public void f_Reset()
    {
        m_hour = 1;
        // The running cycle is stopped and dropped, so f_Start begins a fresh one.
        if (m_clock != null)
        {
            StopCoroutine(m_clock);
        }
        m_clock = null;
        mh_ArrowHourTransf.localRotation = Quaternion.identity;
        mh_ArrowMinuteTransf.localRotation = Quaternion.identity;
    }
    #endregion

    #region Move
    public void f_MoveArrows()
    {
        if (m_clock == null)
        {
            m_clock = moveArrows();
        }

        StartCoroutine(m_clock);
    }

    public System.Collections.IEnumerator moveArrows()
    {
        float step = 0f;
        int hour = 1;
        // Step grows by deltaTime divided by m_secondsPerDay, so each sweep takes m_secondsPerDay
        // seconds; for example, 60 gives one hour-hand turn per minute.
        float time = 1f / m_secondsPerDay;   
        // The counter runs from 1 to 12, so twelve sweeps run before the coroutine restarts.
        for (int i = 1; i < 13;)
        {

            while (step < 1f)
            {
                step += Time.smoothDeltaTime * time;
                step = step > 1 ? 1 : step;
              
                mh_ArrowHourTransf.localRotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, (360f) * -1, step));
                // 4320 is 12 × 360, so the minute hand turns twelve times per hour-hand turn;
                // negative z angles turn the hands clockwise as seen by a default 2D camera.
                mh_ArrowMinuteTransf.localRotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, 4320f * -1, step));
              
                yield return null;
            }

            hour++;
            step = 0;
            i++;
        }

        // A finished enumerator cannot run again, so the handle is cleared and f_MoveArrows builds
        // a new one.
        m_clock = null;
        f_MoveArrows();
    }
    #endregion
}
