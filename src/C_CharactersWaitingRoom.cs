/*
 * Seats the waiting-room animals on chairs. Start runs the base start and then places animals
 * according to the game scenes' chair assignment. Reset runs the base reset, clears the selection
 * flag and resets the chairs.
 */
using UnityEngine;

public class C_CharactersWaitingRoom : C_Characters
{
    #region Variables

    [SerializeField] private C_ChairsContainer mc_ChairsContainer;

    private bool m_isAnimalSelected;
    #endregion

    #region public

    public override void f_StartCharacters()
    {
        base.f_StartCharacters();
        f_PutAnimalsOnChairs();
    }

    public override void f_ResetCharacters()
    {
        base.f_ResetCharacters();
        f_SetIsAnimalSelectedState(false);
        mc_ChairsContainer.f_Reset();
    }

    public void f_SetIsAnimalSelectedState(bool state)
    {
        m_isAnimalSelected = state;
    }

    public bool f_GetIsAnimalSelectedState()
    {
        return m_isAnimalSelected;
    }

    public void f_PutAnimalsOnChairs()
    {
        // The chair assignment array is indexed per chair, so it needs at least as many entries as
        // there are chairs; -1 marks an empty chair.
        for (int i = 0; i < mc_ChairsContainer.f_GetChairs().Length; i++)
        {
            if (C_Core.f_GetGameScenes().f_GetAnimalsOnChairs()[i] != -1)
            {
                // The x position comes from the chair's sit point, y from a per-type table, and z
                // is fixed at -3.
                f_GetAnimal(C_Core.f_GetGameScenes().f_GetAnimalsOnChairs()[i]).f_GetTransform().position = new Vector3(mc_ChairsContainer.f_GetChairs()[i].f_GetSitPosition().position.x, f_GetYPositionForAnimal(f_GetAnimal(C_Core.f_GetGameScenes().f_GetAnimalsOnChairs()[i]).f_GetAnimalType()), -3);
                f_GetAnimal(C_Core.f_GetGameScenes().f_GetAnimalsOnChairs()[i]).f_GetAnimal().SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns an absolute y per animal type; for example, Lion gives -0.55, and any type not
    /// listed gets 0.
    /// </summary>
    private float f_GetYPositionForAnimal(C_Enums.Animal animal)
    {
        float y = 0;

        switch (animal)
        {
            case C_Enums.Animal.Pinguin:
                y = -0.35f;
                break;
            case C_Enums.Animal.Crocodile:
                y = -0.3f;
                break;
            case C_Enums.Animal.Lion:
                y = -0.55f;
                break;
            case C_Enums.Animal.Hippo:
                y = -0.50f;
                break;
            case C_Enums.Animal.Giraffe:
                y = -0.50f;
                break;
        }
        return y;
    }

    #endregion
}
