/*
 * Instrument effect that swaps its sprite: frame 0 when reset or triggered off, frame 1 when
 * triggered on. At least two sprites must be assigned.
 */
using UnityEngine;

public class C_CreamEffect : C_InstrumentEffect{

	[SerializeField]
	private SpriteRenderer mh_objThisSprRend;
	[SerializeField]
	private Sprite[] mm_objThisSprites;

	public override void f_ResetEffect(){
		mh_objThisSprRend.sprite = mm_objThisSprites[0];
	}

	public override void f_TriggerEffect(bool state){
		if (state == false) {
			mh_objThisSprRend.sprite = mm_objThisSprites [0];
		} else if (state == true) {
			mh_objThisSprRend.sprite = mm_objThisSprites [1];
		}
	}

}
