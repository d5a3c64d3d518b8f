/*
 * Plays the hospital door's closed idle clip on start and stops its animator's playback on reset.
 */
using UnityEngine;

public class C_DoorsHospital : MonoBehaviour
{
    [SerializeField] private Animator mh_objDoorAnimator;

    public void f_StartDoor()
    {
        mh_objDoorAnimator.Play("IdleClosed");
    }

    public void f_ResetDoor()
    {
        mh_objDoorAnimator.StopPlayback();
    }
}
