/*
 * Holds the scene's chairs, resets each one on f_Reset, and returns the stored array itself from
 * f_GetChairs.
 */
using UnityEngine;

public class C_ChairsContainer : MonoBehaviour
{
    [SerializeField] private C_Chair[] mmc_Chairs;

    #region Main
    public void f_Start()
    {
    }

    public void f_Reset()
    {
        foreach (C_Chair chair in mmc_Chairs)
        {
            chair.f_Reset();
        }
    }

    public C_Chair[] f_GetChairs()
    {
        return mmc_Chairs;
    }
    #endregion
}
