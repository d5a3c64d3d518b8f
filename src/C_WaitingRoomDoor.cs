/*
 * Wraps the waiting-room door: it gives out the animator for its clips and switches a signal
 * sprite between two states.
 */
using UnityEngine;
public class C_WaitingRoomDoor : MonoBehaviour
{
    [SerializeField] private Animator mh_objThisAnimator;
    [SerializeField] private SpriteRenderer mh_objSoorSignalSprRend;
    [SerializeField] private Sprite[] mm_objDoorSignalSprites;

    #region Main
    public void f_Start()
    {
        f_GetAnimator().Play("DoorOfficeClosedIdle");
    }
    public void f_Reset()
    {
        f_SetDoorSignalState(true);
        f_GetAnimator().StopPlayback();
    }
    #endregion

    public Animator f_GetAnimator()
    {
        return mh_objThisAnimator;
    }

    public void f_SetDoorSignalState(bool state)
    {
        // True shows sprite 0 and false shows sprite 1, so the array needs at least two entries;
        // reset sets true.
        if(state)
        {
            mh_objSoorSignalSprRend.sprite = mm_objDoorSignalSprites[0];
        }
        else
        {
            mh_objSoorSignalSprRend.sprite = mm_objDoorSignalSprites[1];
        }
    }
}
