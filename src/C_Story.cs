/*
 * Shows or hides one referenced object as the story screen; resetting hides it and starting does
 * nothing.
 */
using UnityEngine;

public class C_Story : MonoBehaviour
{
	[SerializeField]
	private GameObject mh_objThis;

	public void f_StartStory(){
	}
	
	public void f_ResetStory(){
		f_SetStoryState(false);
	}

	public void f_SetStoryState(bool state){
		mh_objThis.SetActive(state);
	}
}
