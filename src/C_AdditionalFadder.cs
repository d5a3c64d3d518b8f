/*
 * Holds one sprite renderer and lets callers set or read its colour. The float setter and f_Reset
 * paint it black at the given alpha, so 0 means fully transparent.
 */
using UnityEngine;

public class C_AdditionalFadder : MonoBehaviour {

	private C_AdditionalFadder m_this;

	[SerializeField]
	private SpriteRenderer mh_obhThisSprRend;

	public void f_Init(){
		m_this = this;
	}

	public void f_Start(){
	}

	public void f_Reset(){
		f_SetValue (0.0f);
	}

	public void f_SetValue(Color color){
		mh_obhThisSprRend.color = color;
	}

	public void f_SetValue(float alpha){
		mh_obhThisSprRend.color = new Color(0,0,0,alpha);
	}

	public float f_GetValueAlpha(){
		return mh_obhThisSprRend.color.a;
	}

	public Color f_GetValueColor(){
		return mh_obhThisSprRend.color;
	}

}
