/*
 * Starts each brush animator on the clip named after its own game object; reset stops playback and
 * puts every brush back on the idleBrush clip.
 */
using UnityEngine;

public class C_BrushesAnimation :MonoBehaviour
{
    [SerializeField] private Animator[] mmh_objBrushesAnimators;

    #region Main
    public void f_Start()
    {
        foreach (Animator animator in mmh_objBrushesAnimators)
        {
            animator.Play(animator.gameObject.name);
        }
    }
    public void f_Reset()
    {
        foreach (Animator animator in mmh_objBrushesAnimators)
        {
            animator.StopPlayback();
        }
        foreach (Animator animator in mmh_objBrushesAnimators)
        {
            animator.Play("idleBrush");
        }
    }
    #endregion
}
