/*
 * Instrument panel whose reset resets each instrument instead of moving to the hide point, and
 * which shows one requested instrument while hiding the rest.
 */
using UnityEngine;

public class C_UIInstruments : C_UIElement
{
	[SerializeField]
	private C_Instrument[] mmc_Instruments;

	public override void f_ResetElement(){
		StopAllCoroutines ();
		foreach(C_Instrument instru in mmc_Instruments){
			instru.f_ResetInstrument();
		}
		foreach(Collider2D coll in f_GetColliders ()){
			coll.enabled = false;
		}
		f_SetTransitionState (false);
		f_SetOnSceneState (false);
	}

	public override C_Instrument f_GetInstrument(C_Enums.Item instrument){
		// Assumes each instrument sits at the array index equal to its item enum value.
		return mmc_Instruments [(int)instrument];
	}

	public override void f_SetInstrument(C_Enums.Item instrument, bool isShow){
		foreach(C_Instrument instru in mmc_Instruments){
			// The matching instrument is shown only if it is neither completed nor in use. Every
			// other instrument, including a match that fails those checks, is hidden unless
			// already hidden.
			if(instru.f_GetInstrumentType().Equals(instrument)){
				if(instru.f_GetIsCompletedState().Equals(false)){
					if(instru.f_GetIsCurrentlyUsedState().Equals(false)){
						instru.f_Show(true);
						continue;
					}
				}
			}
			if(instru.f_GetIsHiddenState() == false){
				instru.f_Show(false);
			}
		}
	}

	public override C_Instrument[] f_GetInstrumentsAll(){
		return mmc_Instruments;
	}
}
