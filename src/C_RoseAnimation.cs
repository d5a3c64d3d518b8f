/*
 * Starts each rose animator on the clip named after its own game object; reset stops playback and
 * puts every rose back on the idleRose clip.
 */
using UnityEngine;

public class C_RoseAnimation : MonoBehaviour
{
    [SerializeField] private Animator[] mmh_objRoseAnimators;

    #region Main
    public void f_Start()
    {
        foreach (Animator animator in mmh_objRoseAnimators)
        {
            animator.Play(animator.gameObject.name);
        }
    }
    public void f_Reset()
    {
        foreach (Animator animator in mmh_objRoseAnimators)
        {
            animator.StopPlayback();
        }
        foreach (Animator animator in mmh_objRoseAnimators)
        {
            animator.Play("idleRose");
        }
    }
    #endregion
}
