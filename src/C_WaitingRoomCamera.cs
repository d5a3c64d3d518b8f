/*
 * Places the main camera in the waiting room: on start at the right border, on reset at x and y
 * equal to 0 with z kept. f_GetPositionBySide works out the camera x that puts a camera border
 * marker's offset against a scene border.
 */
using UnityEngine;

public class C_WaitingRoomCamera : MonoBehaviour
{
    [SerializeField] private Transform mh_objSceneBorderRight;
    [SerializeField] private Transform mh_objSceneBorderLeft;
    [SerializeField] private Transform mh_objCameraBorderRight;
    [SerializeField] private Transform mh_objCameraBorderLeft;

    #region Main
    public void f_Start()
    {
        f_SetToBorder(C_Enums.Direction.right);
    }
    public void f_Reset()
    {
        Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
    }
    #endregion
 
    #region Border
    public void f_SetToBorder(C_Enums.Direction side)
    {
        Camera.main.transform.position = f_GetPositionBySide(side);
    }
    #endregion

    #region Position
    public Vector3 f_GetPositionBySide(C_Enums.Direction side)
    {
        switch (side)
        {
            case C_Enums.Direction.left:
                // The left and right cases also assign the camera's position, not only return it.
                // For example, a scene border x of -10 and a camera border x of -4 give x = -6,
                // with y and z kept.
                return Camera.main.transform.position = new Vector3(mh_objSceneBorderLeft.position.x - mh_objCameraBorderLeft.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
            case C_Enums.Direction.right:
                 return Camera.main.transform.position = new Vector3(mh_objSceneBorderRight.position.x - mh_objCameraBorderRight.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
            default:
                // Any other direction returns x and y equal to 0 without moving the camera.
                return new Vector3(0f, 0f, Camera.main.transform.position.z);
        }

    }
    #endregion
}
