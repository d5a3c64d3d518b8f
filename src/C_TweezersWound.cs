/*
 * Shows or hides the tweezers-on-wound object and exposes its animator. Reset hides it and stops
 * playback, and the state reads activeInHierarchy.
 */
using UnityEngine;

public class C_TweezersWound : MonoBehaviour
{
    [SerializeField] private GameObject mh_objThis = default;
    [SerializeField] private Animator mh_objThisAnimator = default;

    public void f_Start()
    {

    }

    public void f_Reset()
    {
        f_SetState(false);
        mh_objThisAnimator.StopPlayback();
    }

    public bool f_GetState()
    {
        return mh_objThis.activeInHierarchy;
    }

    public void f_SetState(bool state)
    {
        mh_objThis.SetActive(state);
    }

    public Animator f_GetAnimator()
    {
        return mh_objThisAnimator;
    }

}
