/*
 * Holds a wound object and its animator. The state is read as activeInHierarchy, so it is false
 * while a parent is inactive, even after f_SetState(true).
 */
using UnityEngine;

public class C_SyringeWound : MonoBehaviour
{
	[SerializeField]
	private GameObject mh_objThis;

	[SerializeField]
	private Animator mh_objThisAnimator;

	public void f_Start(){
	}

	public void f_Reset(){
		f_SetState(false);
		mh_objThisAnimator.StopPlayback();
	}

	public Animator f_GetAnimator(){
		return mh_objThisAnimator;
	}

	public bool f_GetState(){
		return mh_objThis.activeInHierarchy;
	}

	public void f_SetState(bool state){
		mh_objThis.SetActive (state);
	}
}
