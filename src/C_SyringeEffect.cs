/*
 * Drives a syringe animator as an instrument effect: starting plays the idle state, resetting
 * stops playback, and triggering fires the use trigger only for true.
 */
using UnityEngine;

public class C_SyringeEffect : C_InstrumentEffect
{
	[SerializeField]
	private Animator mh_objThisAnimator;

	public override void f_StartEffect ()
	{
		mh_objThisAnimator.Play("SyringeIdle");
	}

	public override void f_ResetEffect ()
	{
		mh_objThisAnimator.StopPlayback ();
	}

	public override void f_TriggerEffect (bool state)
	{
		if(state == true){
			mh_objThisAnimator.SetTrigger("use");
		}
	}
}
