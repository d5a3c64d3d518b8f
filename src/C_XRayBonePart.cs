/*
 * Target slot on an x-ray that accepts the fragment with the same number. Reset hides its sprite
 * and disables its collider. f_OnRelease marks the part placed and shows its sprite. It also hides
 * and disables the dropped fragment, clears that fragment's releasing flag and asks the x-ray
 * panel to update progress.
 */
using UnityEngine;

public class C_XRayBonePart : MonoBehaviour
{
	[SerializeField]
	private C_UIXRay mc_UIXRays;

	[SerializeField]
	private Collider2D mh_objThisCollider;

	[SerializeField]
	private SpriteRenderer mh_objThisSprRend;

	[SerializeField]
	private int m_bonePartNumber;

	private bool m_boneState;
	
	public void f_Start(){
	}

	public void f_Reset(){
		f_SetBonePartState (false);
		f_GetSpriteRenderer ().enabled = false;
		f_GetCollider ().enabled = false;
	}

	public int f_GetBonePartNumber(){
		return m_bonePartNumber;
	}

	public bool f_GetBonePartState(){
		return m_boneState;
	}

	public void f_SetBonePartState(bool state){
		m_boneState = state;
	}

	public Collider2D f_GetCollider(){
		return mh_objThisCollider;
	}
	
	public SpriteRenderer f_GetSpriteRenderer(){
		return mh_objThisSprRend;
	}

	public void f_OnRelease(Collider2D coll){
		f_SetBonePartState (true);
		// With its collider disabled, the part no longer turns up in later fragment box casts.
		f_GetCollider ().enabled = false;
		f_GetSpriteRenderer ().enabled = true;
		C_Audio.f_PlayFX("BoneFragmentPutDown");

		coll.GetComponent<C_XRayFragment>().f_SetReleasingState(false);
		coll.GetComponent<C_XRayFragment>().f_GetSpriteRenderer().enabled = false;
		coll.GetComponent<C_XRayFragment>().f_GetCollider().enabled = false;

		mc_UIXRays.f_UpdateProgress();
	}
}
