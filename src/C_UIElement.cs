/*
 * Base for UI panels that slide between a hidden anchor and their local origin, tracking whether
 * each is moving and whether it counts as on screen. f_Move starts the move coroutine by name.
 * That coroutine eases the panel in local space when showing and in world space when hiding.
 * Colliders are disabled as soon as a hide starts and enabled only after a show finishes.
 * Subclasses override move, the transition hooks and the task and instrument members, whose base
 * bodies do nothing or return defaults.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class C_UIElement : MonoBehaviour
{
	[SerializeField]
	private GameObject mh_objThis;

	[SerializeField]
	private Transform mh_objThisTransf;

	[SerializeField]
	private Transform me_hidePointTransf;

	[SerializeField]
	private Collider2D[] mmh_objThisColliders;
	
	[SerializeField]
	private float m_moveTime;

	[SerializeField]
	private C_Enums.UIElement me_UIElement;

	private bool m_isInTransition;

	private bool m_isOnScene;

	public virtual void f_StartElement(){
	}
	
	/// <summary>
	/// Stopping coroutines first keeps a running move from repositioning the panel after it is
	/// snapped to the hide point.
	/// </summary>
	public virtual void f_ResetElement(){
		StopAllCoroutines ();
		mh_objThisTransf.position = me_hidePointTransf.position;
		foreach(Collider2D coll in f_GetColliders ()){
			coll.enabled = false;
		}
		f_SetTransitionState (false);
		f_SetOnSceneState (false);
	}

	public virtual void f_SetVisible(){
		mh_objThisTransf.localPosition = Vector3.zero;
		f_SetOnSceneState(true);
	}

	public Collider2D[] f_GetColliders(){
		return mmh_objThisColliders;
	}

	public C_Enums.UIElement f_GetElementType(){
		return me_UIElement;
	}

	public virtual void f_Move(Vector3 endPosition, bool show){
		object[] parms = new object[2]{endPosition, show};
		// Showing marks the element in transition. Hiding clears that flag and immediately marks
		// it off scene, so a hiding panel counts as gone before it finishes moving.
		f_StartTransitionAnimation (show);
		if(show == false){
			f_SetOnSceneState(show);
		}
		// The coroutine is looked up by name and receives the two-item array as its single
		// argument.
		StartCoroutine("move", parms);
	}

	/// <summary>
	/// This overload packs an int, but the base move casts parms[0] to Vector3, so it suits only
	/// subclasses whose move reads an int, such as the inventory.
	/// </summary>
	public virtual void f_Move(int instrumentsStep, bool show){
		object[] parms = new object[2]{instrumentsStep, show};
		f_StartTransitionAnimation (show);
		if(show == false){
			f_SetOnSceneState(show);
		}
		StartCoroutine("move", parms);
	}

	public virtual IEnumerator move(object[] parms){
		bool show;
		Vector3 startPosition = Vector3.zero;
		Vector3 endPosition = (Vector3)parms[0];
		show = (bool)parms[1];

		if(show == false){
			foreach(Collider2D coll in f_GetColliders ()){
				coll.enabled = show;
			}
		}
		// When showing, the target is always the local origin and the passed position is ignored.
		// When hiding, the caller's world-space position is the target.
		if(show == true){
			startPosition = mh_objThisTransf.localPosition;
			endPosition = Vector3.zero;
		}else{
			startPosition = mh_objThisTransf.position;
		}
		float step = 0f;
		// m_moveTime is in seconds: 0.5 gives a rate of 2, so step reaches 1 after about half a
		// second.
		float time = 1f / m_moveTime;
		while(step < 1f){
			step += Time.deltaTime * time;
			step = (step > 1f) ? 1f : step;
			if(show == true){
				mh_objThisTransf.localPosition = Vector3.Lerp (startPosition, endPosition, C_Math.Sinerp (0f, 1f, step));
			}else{
				mh_objThisTransf.position = Vector3.Lerp (startPosition, endPosition, C_Math.Coserp(0f, 1f, step));
			}
			yield return null;
		}
		if(show == true){
			foreach(Collider2D coll in f_GetColliders ()){
				coll.enabled = show;
			}
		}
		// The end hook sets on-scene to the show flag, so a shown panel counts as on scene only
		// after it arrives.
		f_SetTransitionState (false);
		f_EndTransitionAnimation (show);
	}

	public virtual void f_StartTransitionAnimation(bool show){
		f_SetTransitionState(show);
	}

	public virtual void f_EndTransitionAnimation(bool show){
		f_SetOnSceneState(show);
	}

	public Transform f_GetHidePoint(){
		return me_hidePointTransf;
	}

	public bool f_GetTransitionState(){
		return m_isInTransition;
	}

	public void f_SetTransitionState(bool state){
		m_isInTransition = state;
	}

	public bool f_GetOnSceneState(){
		return m_isOnScene;
	}

	public void f_SetOnSceneState(bool state){
		m_isOnScene = state;
	}

	public Transform f_GetTransform(){
		return mh_objThisTransf;
	}

	public GameObject f_GetThisObj(){
		return mh_objThis;
	}

	public float f_GetMoveTime(){
		return m_moveTime;
	}

	public virtual void f_SetTasks(){
	}

	public virtual void f_UpdateCompletedTasks(){
	}

	public virtual void f_UpdateCompletedTasks(float percentage, bool asAnimation){
	}

	public virtual int f_GetCompletedTasksNum(){
		return 0;
	}

	/// <summary>
	/// The base defaults are a fresh C_Instrument and an empty array, so these calls return
	/// non-null even on panels without instruments.
	/// </summary>
	public virtual C_Instrument f_GetInstrument(C_Enums.Item instrument){
		return new C_Instrument();
	}

	public virtual void f_SetInstrument(C_Enums.Item instrument, bool isShow){
	}

	public virtual C_Instrument[] f_GetInstrumentsAll(){
		return new C_Instrument[0];
	}

	public virtual void f_SetValue(float value, bool withAnimation){
	}
}
