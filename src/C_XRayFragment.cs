/*
 * Draggable x-ray fragment whose number selects both its sprite and the bone part it fits. While
 * carried it follows the pointer, a little above it and at a fixed z. On release it box-casts at
 * its own position and size. When it overlaps the bone part with the same number it hands itself
 * to that part; otherwise it snaps back to its local origin.
 */
using UnityEngine;

public class C_XRayFragment : MonoBehaviour, IPickable
{
	[SerializeField]
	private SpriteRenderer mh_objThisSprRend;

	[SerializeField]
	private Transform mh_objThisTransf;

	[SerializeField]
	private Collider2D mh_objThisCollider;

	[SerializeField]
	private Sprite[] mm_fragmentSprites;

	[SerializeField]
	private int m_fragmentNumber;

	private bool m_isReleasing;

	public void f_Start(){
	}

	public void f_Reset(){
		f_ResetFragmentNumber ();
		f_SetReleasingState (false);
		f_GetCollider ().enabled = false;
		mh_objThisTransf.localPosition = Vector3.zero;
	}

	public int f_GetFragmentNumber(){
		return m_fragmentNumber;
	}

	public void f_SetFragmentNumber(int number){
		m_fragmentNumber = number;
		// The number must be a valid index into the sprite array.
		mh_objThisSprRend.sprite = mm_fragmentSprites [m_fragmentNumber];
	}

	public void f_ResetFragmentNumber(){
		m_fragmentNumber = 0;
		mh_objThisSprRend.sprite = null;
	}

	public Collider2D f_GetCollider(){
		return mh_objThisCollider;
	}
	
	public SpriteRenderer f_GetSpriteRenderer(){
		return mh_objThisSprRend;
	}

	public void f_Pick(Vector3 mousePosition){
		C_Audio.f_PlayFX("ItemPickUp");
	}
	
	public void f_Carry(Vector3 mousePosition){
		// The 0.25 offset lifts the fragment above the pointer, and the z is fixed at -14 whatever
		// the input z.
		mh_objThisTransf.position = new Vector3(mousePosition.x, mousePosition.y + 0.25f, -14f);
	}
	
	public void f_Release(Vector3 mousePosition){
		
	}

	/// <summary>
	/// Ignores the hits passed in and casts again from its own position.
	/// </summary>
	public void f_Release(RaycastHit2D[] raycastHit){
		m_isReleasing = true;
		f_Raycast ();
	}

	public bool f_GetReleasingState(){
		return m_isReleasing;
	}

	public void f_SetReleasingState(bool state){
		m_isReleasing = state;
	}
	
	public Transform f_GetChild(){
		return mh_objThisTransf;
	}
	
	public Transform f_GetTransform(){
		return mh_objThisTransf;
	}

	public void f_Raycast(){
		RaycastHit2D[] rayHits = Physics2D.BoxCastAll (f_GetTransform().position, f_GetCollider().bounds.size, 0f, Vector3.forward, 15f);
		// The fragment snaps back once for each hit that is not a matching bone part, whether or
		// not another hit matched.
		foreach(RaycastHit2D rayHit in rayHits){
			if(rayHit.collider){
				if(f_CheckComponent(rayHit.collider.gameObject) == true){
					continue;
				}
			}
			mh_objThisTransf.localPosition = Vector3.zero;
		}
	}

	public bool f_CheckComponent(GameObject obje){
		if(obje.GetComponent<C_XRayBonePart>()){
			// A match needs the same number. It activates the part at once, which disables the
			// part's collider and this fragment's collider and sprite.
			if(obje.GetComponent<C_XRayBonePart>().f_GetBonePartNumber().Equals(f_GetFragmentNumber())){
				f_ActivateBonePart(obje.GetComponent<C_XRayBonePart>());
				return true;
			}
		}
		return false;
	}

	public void f_ActivateBonePart(C_XRayBonePart bonePart){
		bonePart.f_OnRelease (f_GetCollider());
	}
}
