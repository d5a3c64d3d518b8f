/*
 * Animates an item sliding from a given world position back to its local origin inside a tray,
 * then plays a sound and may ask the tray to hide itself. f_Move shows the object and restarts the
 * one tracked coroutine. f_Reset stops that coroutine, hides the object and snaps it back to the
 * origin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_ObjectOnTray : MonoBehaviour
{
	[SerializeField]
	private C_Enums.Item me_objectType;

	[SerializeField]
	private C_UITray mc_UITray;

	[SerializeField]
	private GameObject mh_objThis;

	[SerializeField]
	private Transform mh_objThisTransf;

	[SerializeField]
	private float m_speed;

	private IEnumerator m_move;

	public void f_Start(){
	}

	public void f_Reset(){
		if(m_move != null){
			StopCoroutine(m_move);
		}
		m_move = null;
		f_GetThisObject().SetActive(false);
		f_GetThisTransf().localPosition = Vector3.zero;
	}

	public GameObject f_GetThisObject(){
		return mh_objThis;
	}

	public Transform f_GetThisTransf(){
		return mh_objThisTransf;
	}

	public void f_Move(Vector3 positionFrom){
		f_GetThisObject().SetActive(true);
		if(m_move != null){
			StopCoroutine(m_move);
		}
		m_move = move(positionFrom);
		StartCoroutine(m_move);
	}

	private IEnumerator move(Vector3 positionFrom){
		f_GetThisTransf ().position = positionFrom;
		// The target keeps the current local z, and distance is measured in 2D, so only x and y
		// are driven toward zero. Distance is sampled before each move, so the loop runs one extra
		// frame after arrival.
		Vector3 endPos = new Vector3 (0f, 0f, f_GetThisTransf ().localPosition.z);
		float distance = Vector2.Distance(f_GetThisTransf().localPosition, endPos);
		while(distance > 1e-05f){
			distance = Vector2.Distance(f_GetThisTransf().localPosition, endPos);
			f_GetThisTransf().localPosition = Vector3.MoveTowards(f_GetThisTransf().localPosition, endPos, Time.deltaTime * m_speed);
			yield return null;
		}
		// Snapping to Vector3.zero also resets z, which the loop left untouched.
		f_GetThisTransf().localPosition = Vector3.zero;
		C_Audio.f_PlayFX("ItemOnTray");
		// A patch hides the tray only when the tray's patch check returns true, while ice hides it
		// on every arrival.
		if((me_objectType.Equals(C_Enums.Item.Patch) && mc_UITray.f_CheckPatchesOnTray()) || me_objectType.Equals(C_Enums.Item.Ice)){
			mc_UITray.f_Move(mc_UITray.f_GetHidePoint().position, false);
		}
		m_move = null;
	}
}
