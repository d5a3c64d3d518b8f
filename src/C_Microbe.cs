using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Microbe class. Use to control the microbe in the "FixEyeWater" scene.
/// </summary>
public class C_Microbe : MonoBehaviour
{
    /// <summary>
    /// [this]. The microbe's UILens.
    /// </summary>
    [SerializeField]
    C_UILens mc_UILens;

    /// <summary>
    /// [this]. The microbe's game object.
    /// </summary>
    [SerializeField]
    private GameObject mh_objThis;

    /// <summary>
    /// [this]. The microbe's transform component.
    /// </summary>
    [SerializeField]
    private Transform mh_objThisTransf;

    /// <summary>
    /// [this]. The microbe's Collider2D.
    /// </summary>
    [SerializeField]
    private Collider2D mh_objThisCollider;

    /// <summary>
    /// [this]. The microbe's BlowUp animation curve.
    /// </summary>
    [SerializeField]
    private AnimationCurve m_blowUpAnimCurv;

    /// <summary>
    /// [this] BlowUp. Use to store the BlowUp coroutine.
    /// </summary>
    private System.Collections.IEnumerator m_blowUp;

    /// <summary>
    /// Use t start microbe effect.
    /// </summary>
    public void f_Start ()
    {
        mh_objThis.SetActive(true);
        f_SetColliderState(true);
    }

    /// <summary>
    /// Use to reset the the microbe effect.
    /// </summary>
    public void f_Reset()
    {
        mh_objThis.SetActive(false);
        f_SetColliderState(false);
        // Scale goes back to full size because blowUp leaves the microbe shrunk to zero in x and
        // y.
        mh_objThisTransf.localScale = Vector3.one;
    }

    /// <summary>
    /// Use to start the BlowUp animation.
    /// </summary>
    public void f_BlowUp ()
    {
        if (m_blowUp != null)
        {
            StopCoroutine (m_blowUp);
        }

        m_blowUp = blowUp ();
        StartCoroutine(m_blowUp);
    }

    /// <summary>
    /// Use to alter the microbe's scale based on the animation curve.
    /// </summary>
    /// <returns>IEnumerator</returns>
    public System.Collections.IEnumerator blowUp ()
    {
        // The collider is turned off first so the same microbe cannot be hit again and counted
        // twice while it shrinks.
        f_SetColliderState(false);

        float step = 0f;

        C_Audio.f_PlayFX("Microbe");

        // Progress is counted once, at the start of the animation rather than at its end.
        mc_UILens.f_UpdateProgress(true);

        while (step < 1f)
        {
            // Step grows by real seconds with no speed factor, so the shrink always lasts one
            // second.
            step += Time.deltaTime;
            step = step > 1f ? 1f : step;

            // The curve moves x and y from 1 to 0 while z stays 1; a curve value of 0.5 gives half
            // size. The object is not deactivated at the end.
            mh_objThisTransf.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 1f), m_blowUpAnimCurv.Evaluate(step));

            yield return null;
        }
    }

    /// <summary>
    /// Use to set the microbe's collider state.
    /// </summary>
    /// <param name="state">State to be assigned.</param>
    public void f_SetColliderState(bool state)
    {
        mh_objThisCollider.enabled = state;
    }
}
