/*
 * Forwards start and reset to every star in its array and returns that same array from f_GetStars.
 */
using UnityEngine;

public class C_StarsContainer : MonoBehaviour
{
    [SerializeField] private C_NightStar[] mmc_NightStars;

    #region Main
    public void f_Start()
    {
        foreach (C_NightStar star in mmc_NightStars)
        {
            star.f_Start();
        }
    }

    public void f_Reset()
    {
        foreach (C_NightStar star in mmc_NightStars)
        {
            star.f_Reset();
        }
    }

    public C_NightStar[] f_GetStars()
    {
        return mmc_NightStars;
    }
    #endregion
}
