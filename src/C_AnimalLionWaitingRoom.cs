using UnityEngine;

/// <summary>
/// Waiting-room lion: sits until selected, then walks to the office position while the camera pans
/// and the door opens, and finally asks for the office scene.
/// </summary>
public class C_AnimalLionWaitingRoom : C_Animal, IWalk {

    [SerializeField]
    private float               m_movingSpeed;

    [SerializeField]
    private Transform           mh_objOfficePositionTrans;

    [SerializeField]
    private C_WaitingRoomCamera mc_WaitingRoomCamera;

    [SerializeField]
    private C_WaitingRoomDoor   mc_WaitingRoomDoor;

    [SerializeField]
    private C_CharactersWaitingRoom mc_CharactersWaitingRoom; 

    [SerializeField]
    private AudioSource         mh_objThisAudio;

    [SerializeField]
    private Animator            mh_objAnimatorPref;


    //Movement.
    private System.Collections.IEnumerator  m_move;


    //get Animal in C_Animal           
    public override void f_StartAnimal() {       
        //set animal to animalTransform
        if(f_GetAnimator() != null) {
            // A fresh animator copy is made on every start, so any earlier one is destroyed first
            // to avoid two models under the transform.
            Destroy(f_GetAnimator().gameObject);
        }
        f_SetAnimator(Instantiate(mh_objAnimatorPref, f_GetTransform())); 
        // The name is built from the animal type, e.g. a type printing as "Lion" gives
        // "objLionAnimator".
        f_GetAnimator().name = "obj"+ f_GetAnimalType() + "Animator"; 
        // The base start runs only after the new animator is set, so it works on this instance and
        // not on the old one.
        base.f_StartAnimal();
        f_GetAnimator().Play("Sitting");
    }


    public override void f_ResetAnimal() {       
        base.f_ResetAnimal();
    }


/*
|--------------------------------------------------------------------------
| Walk IMPLEMENTATION
|--------------------------------------------------------------------------
*/

	public void f_Move(Vector3 from, Vector3 to) {
		//Nothing
	}


	/// <summary>
	/// The shared selected flag lets only one animal leave per selection; later taps while it is
	/// set do nothing.
	/// </summary>
	public void f_Move() {       
        if(!mc_CharactersWaitingRoom.f_GetIsAnimalSelectedState()) {
            C_Audio.f_PlayUI("SelectCharacter"); 
            mc_CharactersWaitingRoom.f_SetIsAnimalSelectedState(true);        
            if(m_move != null) {
                StopCoroutine(m_move);
            }
            m_move  = move();
            StartCoroutine(m_move);
        }
    }


    //Move the animal out of the waiting room into the office               micromanaged and commented.
    private System.Collections.IEnumerator move() {
        //the current distance (float).
        float currentDistance   = 0f;
        // Kept from the first measurement so the camera progress can be scaled against the whole
        // walk.
        var startDistance = 0f;

        f_GetAnimator().SetTrigger("walk");
        mh_objThisAudio.Play();

        //Transformation to the right y and z position in the office.
        f_GetTransform().position      = new Vector3(f_GetTransform().position.x, -0.55f, mh_objOfficePositionTrans.position.z);


        //The Start and End position are const.
        Vector3 startPosition   = f_GetTransform().position;
        Vector3 endPosition     = mh_objOfficePositionTrans.position;
        var cameraStart = Camera.main.transform.position;
        // The camera pan ends mirrored across x = 0, e.g. a camera at x = 4 ends at x = -4, with y
        // and z unchanged.
        var cameraEnd = new Vector3(-cameraStart.x,cameraStart.y,cameraStart.z);
        

        //Open door.
        mc_WaitingRoomDoor.f_GetAnimator().SetTrigger("Open");

        //Check if the current distance is smaller than the minimum distance.
        currentDistance         = Vector2.Distance(f_GetTransform().position, endPosition); //Distance between the current animal position and end position.
        startDistance           = currentDistance; //Distance between the current animal position and end position.
        // The loop ends only once the xy distance is within 0.00001, which MoveTowards reaches
        // exactly since it never overshoots.
        while(currentDistance > 0.00001f) {
            //Calculate the currentDistance.
            //The currentDistance is the distance between the current animal position and end position.
            currentDistance     = Vector2.Distance(f_GetTransform().position, endPosition);
            
            

            //Moving.
            //Speed is multiplied by Time.deltaTime. Because of that,
            //speed is independent from the speed of every handware.
            f_GetTransform().position       = Vector3.MoveTowards(f_GetTransform().position, 
                                                        endPosition, 
                                                        Time.deltaTime * m_movingSpeed);
            // Camera progress follows the distance covered, not time: half the distance walked
            // puts the camera halfway. If startDistance equals the end value, InverseLerp returns
            // 0 and the camera stays put.
            Camera.main.transform.position = Vector3.Lerp(cameraStart,
                                                          cameraEnd,
                                                          Mathf.InverseLerp(startDistance,0.00001f,currentDistance));
            //Needed for IEnumerator.
            yield return null;
        }

        // The door closes only after the animal has arrived.
        C_Audio.f_PlayFX("DoorClose");
        mc_WaitingRoomDoor.f_GetAnimator().SetTrigger("Close");

        // Clears the door signal before the scene change is requested.
        mc_WaitingRoomDoor.f_SetDoorSignalState(false);

        //If we are not already loading a new scene, we load the office.
        if(!C_Core.f_GetGameScenes().f_GetIsChangingSceneState()) {
            // The current animal must be stored before the change so the office scene knows which
            // patient to show.
            C_Core.f_GetGameScenes().f_SetCurrentAnimal(f_GetAnimalType());
            C_Core.f_GetGameScenes().f_ChangeScene(C_Enums.SceneType.Office);            
        }    
    }
}
