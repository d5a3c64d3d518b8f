/*
 * Animates one night star with two independent coroutines. One loops without end, pulsing the
 * star's scale down to a random size and back over a random duration. The other fades the sprite's
 * alpha in or out once. Because each has its own handle, a fade can run during a pulse, and
 * restarting either one stops only its own earlier run. f_Reset stops both and leaves the star
 * invisible at full scale.
 */
using UnityEngine;

public class C_NightStar : MonoBehaviour
{
    [SerializeField] private SpriteRenderer mh_objThisSprRend;
    [SerializeField] private Transform mh_objThisTransf;
    [SerializeField] private float m_showSpeed;
    private System.Collections.IEnumerator m_animateStar;
    private System.Collections.IEnumerator m_showStar;

    #region Main
    public void f_Start()
    {
        f_AnimateStar();
    }
    public void f_Reset()
    {
        if (m_animateStar != null)
        {
            StopCoroutine(m_animateStar);
        }
        if (m_showStar != null)
        {
            StopCoroutine(m_showStar);
        }
        m_animateStar = null;
        m_showStar = null;
        mh_objThisSprRend.color = new Color(1, 1, 1, 0);
        mh_objThisTransf.localScale = Vector3.one;
    }
    #endregion

    #region showStar
    public void f_ShowStar(bool state)
    {
        if (m_showStar != null)
        {
            StopCoroutine(m_showStar);
        }

        m_showStar = showStar(state);
        StartCoroutine(m_showStar);
    }

    private System.Collections.IEnumerator showStar(bool state)
    {
        float step = 0f;
        // Step grows by deltaTime divided by m_showSpeed, so the fade lasts m_showSpeed seconds;
        // for example, 2 gives a two-second fade.
        float time = 1f / m_showSpeed;
        Color from = Color.white;
        Color to = Color.white;

        if(state == true)
        {
            from = new Color(1f, 1f, 1f, 0f);
            to = new Color(1f, 1f, 1f, 1f);
        }
        else if(state == false)
        {
            from = new Color(1f, 1f, 1f, 1f);
            to = new Color(1f, 1f, 1f, 0f);
        }

        while (step < 1f)
        {
            step += Time.deltaTime * time;
            step = step > 1 ? 1 : step;

            mh_objThisSprRend.color = Color.Lerp(from, to, step);
            yield return null;
        }

        // The handle is cleared on finish, so f_Reset and later calls only stop a fade that is
        // still running.
        m_showStar = null;
    }
    #endregion

    #region AnimateStar

    public void f_AnimateStar()
    {
        if(m_animateStar != null)
        {
            StopCoroutine(m_animateStar);
        }
        m_animateStar = animateStar();
        StartCoroutine(m_animateStar);
    }

    private System.Collections.IEnumerator animateStar()
    {
        float randScale = Random.Range(0.5f, 0.85f);
        // The int overload of Random.Range excludes its upper bound, so randSpeed is 2, 3 or 4,
        // and each pulse lasts that many seconds.
        float randSpeed = Random.Range(2, 5);
        float time = 1f / randSpeed;

        float step = 0f;

        while(step < 1f)
        {
            step += Time.deltaTime * time;
            step = step > 1 ? 1 : step;

            mh_objThisTransf.localScale = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(randScale, randScale, 1), C_Math.SemiCircle(0f, 1f, step));
            yield return null;
        }

        // Clearing the handle first keeps f_AnimateStar from stopping this finishing run; the call
        // then starts a new pulse with new random values.
        m_animateStar = null;
        f_AnimateStar();
    }
    #endregion
}
