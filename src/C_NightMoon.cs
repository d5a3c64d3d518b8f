/*
 * Plays the moon's idle clip on start, stops playback on reset, and hands out its animator so
 * other code can drive it.
 */
using UnityEngine;

public class C_NightMoon : MonoBehaviour
{
    [SerializeField] private Animator mh_objThisAnimator;

    #region Main
    public void f_Start()
    {
        mh_objThisAnimator.Play("MoonIdle");
    }
    public void f_Reset()
    {
        mh_objThisAnimator.StopPlayback();
       
    }
    public Animator f_GetAnimator()
    {
        return mh_objThisAnimator;
    }
    #endregion
}
