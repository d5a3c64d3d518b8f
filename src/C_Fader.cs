/*
 * Fades a full-screen sprite to opaque, calls a named method on a given object, then fades back
 * out. f_Init must run first because f_Start activates the static object it stores. While m_isOn
 * is true, Update raises alpha by 1.44 per second, reaching 1 after about 0.69 s. At that point it
 * shows an interstitial, sends the callback with m_param and reverses. When alpha returns to 0 it
 * hides itself and clears the scene-changing flag in C_GameScenes.
 */
using UnityEngine;

public class C_Fader : MonoBehaviour
{
    private const float FADE_SPEED = 1.44f;

    private static GameObject m_objThis = null;

    public SpriteRenderer m_spRen;
    public void f_Init()
    {
        m_objThis = gameObject;
    }

    private void Update()
    {
        if (m_isOn == true)
        {
            m_step += Time.deltaTime * FADE_SPEED;
            if (m_step > 1) { m_step = 1; }

            m_spRen.color = new Color(m_spRen.color.r, m_spRen.color.g, m_spRen.color.b, m_step);

            // The exact comparison works because the step was clamped to exactly 1 just above.
            if (m_step == 1)
            {
                C_Core.mc_this.InterstitialShow();

                // SendMessage finds the method by name on the stored object, so the caller's
                // method name must stay in step with the string passed to f_Start.
                m_objParent.SendMessage(m_methodCallback, m_param);
                m_isOn = false;
            }
        }
        else
        {
            m_step -= Time.deltaTime * FADE_SPEED;
            if (m_step < 0) { m_step = 0; }

            m_spRen.color = new Color(m_spRen.color.r, m_spRen.color.g, m_spRen.color.b, m_step);

            if (m_step == 0)
            {
                gameObject.SetActive(false);
                C_Core.f_GetGameScenes().f_SetIsChangingSceneState(false);
            }
        }
    }

    private static GameObject m_objParent;
    private static string m_methodCallback;
    public static object m_param = null;
    private static bool m_isOn = false;
    private static float m_step = 0;

    public static void f_Start(GameObject _objParent, string _methodCallback, object _param)
    {
        print("StartFade");
        m_param = _param;
        m_objParent = _objParent;
        m_methodCallback = _methodCallback;
        m_objThis.SetActive(true);
        // Restarting from 0 means a call made during a fade-out begins again from transparent
        // instead of continuing from the current alpha.
        m_step = 0;
        m_isOn = true;
    }
}
