using UnityEngine;

/// <summary>
/// Something the player picks up, carries with the pointer and lets go; the input controller holds
/// it between press and release.
/// </summary>
public interface IPickable
{
    void f_Pick(Vector3 mousePosition);
    void f_Carry(Vector3 mousePosition);
    void f_Release(RaycastHit2D[] raycastHit);
}
