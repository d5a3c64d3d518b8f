/*
 * Wraps the hippo mouth animator that C_HeadHippo opens and closes through its bool parameters.
 */
using UnityEngine;

public class C_MouthHippo : MonoBehaviour
{
    [SerializeField]
    private Animator mh_objThisAnimator;


    public void f_Start()
    {
        mh_objThisAnimator.Play("ClosedIdle");
    }

    public void f_Reset()
    {
        mh_objThisAnimator.StopPlayback();
        // Rebind returns the animator's parameters to their defaults.
        mh_objThisAnimator.Rebind();
    }

    public Animator f_GetAnimator()
    {
        return mh_objThisAnimator;
    }
}
