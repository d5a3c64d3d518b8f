/*
 * Holds one chair's seat state: whether it is taken, an int for the animal in it, and the
 * transform where an animal sits.
 */
using UnityEngine;

public class C_Chair : MonoBehaviour
{
    [SerializeField] private Transform mh_objThisTransf;
    [SerializeField] private Transform mh_objSitPosition;
    private bool m_isTaken;
    private int m_animal;

    #region Main
    public void f_Start()
    {

    }

    public void f_Reset()
    {
        f_SetIsTakenState(false);
        // After reset the animal slot holds -1 and the chair is marked free; both change only
        // through the setters.
        m_animal = -1;
    }

    public bool f_GetIsTakenState() {
        return m_isTaken;
    }

    public void f_SetIsTakenState(bool state)
    {
        m_isTaken = state;
    }

    public int f_GetAnimalInChair() {
        return m_animal;
    }

    public void f_SetAnimalInChair(int animal) {
        m_animal = animal;
    }

    public Transform f_GetSitPosition()
    {
        return mh_objSitPosition;
    }
    #endregion
}
