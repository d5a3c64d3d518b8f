/*
 * Clickable button that, on click, plays its sound, reports its type to C_Core, disables its
 * collider and shrinks to zero along a curve, then re-enables the collider. m_click keeps clicks
 * from overlapping, and f_ResetButton cancels a running click and restores the scale. f_Move
 * slides the button in to its parent-local origin or out to a world point. The transition and
 * on-scene flags are set through virtual hooks that subclasses can extend.
 */
using UnityEngine;
using System.Collections;

public class C_Button : MonoBehaviour, IClick{

	[SerializeField]
	private C_Enums.Button me_button;
	[SerializeField]
	private GameObject mh_objThis;
	[SerializeField]
	private Transform mh_objThisTransf;
	[SerializeField]
	private Collider2D mh_objThisCollider;
	[SerializeField]
	private AnimationCurve mh_animShrink;
	[SerializeField]
	private Transform mh_hidePointTransf;
	[SerializeField]
	private float m_time;
	[SerializeField]
	private float m_moveTime;
	private bool m_isInTransition;
	private bool m_isOnScene;
	/// <summary>
	/// Non-null while a click routine runs, and f_Click ignores clicks during that time.
	/// </summary>
	private IEnumerator m_click;

	public virtual void f_ResetButton(){
		// A click routine cut short by the reset is dropped, so the button takes clicks again.
		if (m_click != null) {
			StopCoroutine (m_click);
			m_click = null;
		}
		mh_objThisTransf.localScale = Vector3.one;
		f_SetState (false);
		f_SetTransitionState (false);
		f_SetOnSceneState (false);
	}

	public virtual void f_Click(){
		if (m_click == null) {
			m_click = Click ();
			StartCoroutine (m_click);
		}
	}

	public IEnumerator Click(){
		float step = 0.0f;
		// m_time is the shrink duration in seconds. For example, 0.25 gives a rate of 4, so step
		// reaches 1 after a quarter second.
		float time = 1.0f / m_time;
		Vector3 startScale = new Vector3 (1, 1, 1);
		Vector3 endScale = new Vector3 (0, 0, 0);

		C_Audio.f_PlayUI (f_ButtonTypeToSoundInt (f_GetButtonType ()));

		mh_objThisCollider.enabled = false;

		// The action fires before the shrink starts, so a scene step or scene change begins while
		// the button is still animating.
		C_Core.f_ActionOnButtonClick (f_GetButtonType ());

		while (step <1) {
			step += Time.deltaTime * time;
			step = step > 1 ? 1 : step;
			mh_objThisTransf.localScale = Vector3.Lerp (startScale, endScale, mh_animShrink.Evaluate (step));
            yield return null;
		}

		// The scale stays at zero after the shrink. Only f_ResetButton brings it back to one.
		mh_objThisCollider.enabled = true;
		m_click = null;
	}

	public C_Enums.Button f_GetButtonType(){
		return me_button;
	}

	/// <summary>
	/// Toggles the object and its collider together, so a hidden button can't be hit.
	/// </summary>
	public virtual void f_SetState(bool state){
		mh_objThis.SetActive (state);
		mh_objThisCollider.enabled = state;
	}

    /// <summary>
    /// Empty here, left for subclasses that animate showing and hiding.
    /// </summary>
    public virtual void f_SetState(bool state, bool withAnim)
    {

    }

	public bool f_GetState(){
		return mh_objThis.activeInHierarchy;
	}

	public Transform f_GetTransform(){
		return mh_objThisTransf;
	}

	public Transform f_GetHidePoint(){
		return mh_hidePointTransf;
	}

	public virtual void f_Move(Vector3 endPosition, bool show){
		// Packed into one array because a coroutine started by name takes a single argument.
		object[] parms = new object[2]{endPosition, show};
		f_StartTransitionAnimation (show);
		// On hide, the on-scene flag clears at once. On show, it is set only at the end, through
		// f_EndTransitionAnimation.
		if (!show) {
			f_SetOnSceneState (show);
		}
		StartCoroutine ("move", parms);
	}

	public virtual IEnumerator move(object[] parms){
		Vector3 endPosition = (Vector3)parms [0];
		bool show = (bool)parms [1];
		Vector3 startPosition = Vector3.zero;
		f_GetCollider ().enabled = false;
		// Showing ignores the given end point and moves in local space to the parent's origin.
		// Hiding moves in world space to the given point.
		if (show == true) {
			startPosition = mh_objThisTransf.localPosition;
			endPosition = Vector3.zero;
		} else {
			startPosition = mh_objThisTransf.position;
		}
		float step = 0.0f;
		float time = 1.0f / m_moveTime;
		while(step < 1){
			step += Time.deltaTime * time;
			step = step > 1 ? 1 : step;
			if (show == true) {
				mh_objThisTransf.localPosition = Vector3.Lerp (startPosition, endPosition, C_Math.Sinerp(0,1,step));
			} else {
				mh_objThisTransf.position = Vector3.Lerp (startPosition, endPosition, C_Math.Coserp(0,1,step));
			}
			yield return null;
		}

		// After a hide the collider stays disabled until something enables it again.
		if (show == true) {
			f_GetCollider ().enabled = true;
		}

		f_SetTransitionState (false);
		f_EndTransitionAnimation (show);
	}

	public virtual void f_StartTransitionAnimation(bool show){
		f_SetTransitionState (show);
	}

	public virtual void f_EndTransitionAnimation(bool show){
		f_SetOnSceneState (show);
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

	public Collider2D f_GetCollider(){
		return mh_objThisCollider;
	}

	/// <summary>
	/// Returns keys into C_Audio's UI clip table. Types not listed, such as Exit, fall back to
	/// "ButtonPlay".
	/// </summary>
	public virtual string f_ButtonTypeToSoundInt(C_Enums.Button button){
		switch (button) {
		case C_Enums.Button.Play:
			return "ButtonPlay";
		case C_Enums.Button.Back:
			return "ButtonBack";
		case C_Enums.Button.Dradetec:
			return "ButtonDradetec";
		case C_Enums.Button.NoAds:
			return "ButtonNoAds";
		case C_Enums.Button.Rate:
			return "ButtonRate";
		case C_Enums.Button.AcceptStory:
			return "ButtonAcceptStory";
		}
		return "ButtonPlay";
	}
}
