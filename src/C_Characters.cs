/*
 * Abstract base for a room's set of animals. Start and reset are passed on to every animal in the
 * serialized array, and animals are looked up by index.
 */
using UnityEngine;

public abstract class C_Characters : MonoBehaviour
{
    #region Variables

    [SerializeField] private C_Animal[] mmc_Animals;
    #endregion

    protected C_Characters()
    {

    }

    #region public

    public virtual void f_StartCharacters()
    {
        foreach (C_Animal animal in mmc_Animals)
        {
            animal.f_StartAnimal();
        }
    }

    public virtual void f_ResetCharacters()
    {
        foreach (C_Animal animal in mmc_Animals)
        {
            animal.f_ResetAnimal();
        }
    }

    /// <summary>
    /// The index must be between 0 and f_GetAnimalsNumber() - 1; anything else throws
    /// IndexOutOfRangeException.
    /// </summary>
    public C_Animal f_GetAnimal(int animalNum)
    {
        return mmc_Animals[animalNum];
    }

    public int f_GetAnimalsNumber()
    {
        return mmc_Animals.Length;
    }
    #endregion
}
