/*
 * Crocodile in the waiting room. On start it destroys any animator it has and instantiates a fresh
 * copy of the prefab under its own transform, then plays the sitting clip. f_Move acts only if
 * C_CharactersWaitingRoom reports that no animal is selected yet; it then plays a sound, sets that
 * shared flag and starts the walk. During the walk the crocodile moves to the office position, the
 * door opens, and the main camera pans to the mirrored x. On arrival the door closes and its
 * signal is switched. The scene manager is then asked to load the office with this animal set as
 * current, unless a scene change is already under way.
 */
using UnityEngine;

public class C_AnimalCrocodileWaitingRoom : C_Animal, IWalk
{
    [SerializeField] private float m_movingSpeed;
    [SerializeField] private Transform mh_objOfficePositionTrans;
    [SerializeField] private C_WaitingRoomCamera mc_WaitingRoomCamera;
    [SerializeField] private C_WaitingRoomDoor mc_WaitingRoomDoor;
    [SerializeField] private C_CharactersWaitingRoom mc_CharactersWaitingRoom;
    [SerializeField] private AudioSource mh_objThisAudio;
    [SerializeField] private Animator mh_objAnimatorPref;

    private System.Collections.IEnumerator m_move;

    //Starts the alligator
    public override void f_StartAnimal()
    {
        // The previous animator object is destroyed before a new one is made, so repeated starts
        // do not pile up copies.
        if (f_GetAnimator() != null) 
        {
            Destroy(f_GetAnimator().gameObject, 0);
        }
        f_SetAnimator(Instantiate(mh_objAnimatorPref, f_GetTransform()));
        f_GetAnimator().name = "obj" + f_GetAnimalType() + "Animator";
        
        base.f_StartAnimal();
        f_GetAnimator().Play("Sitting");
    }

    public override void f_ResetAnimal()
    {
        base.f_ResetAnimal();
    }

    /// <summary>
    /// This overload does nothing; the parameterless f_Move below performs the walk.
    /// </summary>
    public void f_Move(Vector3 from, Vector3 to)
    {

    }

    //Moves the alligator through 2 positions
    public void f_Move()
    {
        // The shared selected flag is set before the walk starts, so clicks on this or another
        // animal during the walk are ignored.
        if (mc_CharactersWaitingRoom.f_GetIsAnimalSelectedState() == false)
        {
            C_Audio.f_PlayUI("SelectCharacter");
            mc_CharactersWaitingRoom.f_SetIsAnimalSelectedState(true);
            if (m_move != null)
            {
                StopCoroutine(m_move);
            }

            m_move = move();
            StartCoroutine(m_move);
        }
    }

    private System.Collections.IEnumerator move()
    {
        float currentDistance = 0f;
        float startDistance = 0f;
        f_GetAnimator().SetTrigger("walk");

        mh_objThisAudio.Play();

        // The walk starts from a fixed height and the office's depth; only x keeps its current
        // value.
        f_GetTransform().position = new Vector3(f_GetTransform().position.x, -0.55f, mh_objOfficePositionTrans.position.z);

        Vector3 startPosition = f_GetTransform().position;
        Vector3 endPosition = mh_objOfficePositionTrans.position;

        Vector3 cameraStart = Camera.main.transform.position;
        // The camera's end x mirrors its start around 0; for example, a start x of 3 pans to -3.
        Vector3 cameraEnd = new Vector3(-cameraStart.x, cameraStart.y, cameraStart.z);

        mc_WaitingRoomDoor.f_GetAnimator().SetTrigger("Open");

        currentDistance = Vector2.Distance(f_GetTransform().position, endPosition);
        startDistance = currentDistance;

        // Distance is measured before each step, so the loop runs one frame after arrival before
        // it exits.
        while (currentDistance > 0.00001f)
        {
            currentDistance = Vector2.Distance(f_GetTransform().position, endPosition);
            f_GetTransform().position = Vector3.MoveTowards(f_GetTransform().position, endPosition, Time.deltaTime * m_movingSpeed);
            // InverseLerp turns remaining distance into pan progress; for example, with a start
            // distance of 10 and 5 left, the camera is halfway to its end.
            Camera.main.transform.position = Vector3.Lerp(cameraStart, cameraEnd, Mathf.InverseLerp(startDistance, 0.00001f, currentDistance));
            yield return null;
        }


        C_Audio.f_PlayFX("DoorClose");
        mc_WaitingRoomDoor.f_GetAnimator().SetTrigger("Close");
        mc_WaitingRoomDoor.f_SetDoorSignalState(false);

        // The change is requested only when no scene change is running, so a second request is not
        // issued over one already in progress.
        if (C_Core.f_GetGameScenes().f_GetIsChangingSceneState() == false)
        {

            C_Core.f_GetGameScenes().f_SetCurrentAnimal(f_GetAnimalType());
            C_Core.f_GetGameScenes().f_ChangeScene(C_Enums.SceneType.Office);
        }
    }
}
