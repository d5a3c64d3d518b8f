/*
 * Starts each grass animator on the clip named after its own game object; reset stops playback and
 * puts every one back on the idleGrass clip.
 */
using UnityEngine;

public class C_GrassAnimation : MonoBehaviour
{
    [SerializeField] private Animator[] mmh_objGrassAnimators;

    #region Main
    public void f_Start()
    {
        foreach (Animator animator in mmh_objGrassAnimators)
        {
            animator.Play(animator.gameObject.name);
        }
    }
    public void f_Reset()
    {
        foreach (Animator animator in mmh_objGrassAnimators)
        {
            animator.StopPlayback();
        }
        foreach (Animator animator in mmh_objGrassAnimators)
        {
            animator.Play("idleGrass");
        }
    }
    #endregion
}
