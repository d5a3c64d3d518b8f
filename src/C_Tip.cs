/*
 * Shows a per-item hint by fading a set of sprites in to 75% alpha, animating their transforms,
 * and then fading them back out. f_SetState(true) shows the hint only while the once-used flag is
 * clear, but f_SetState(false) always fades it out. Pick-and-release items get a shrinking pulse
 * and move-style items get a spiralling drift. Both end by calling f_ShowTip(false), so one
 * coroutine reference tracks whichever phase is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Tip : MonoBehaviour
{
	[SerializeField]
	private C_Enums.Item me_TipType;

	[SerializeField]
	private Transform[] mmh_objThisTransform;

	[SerializeField]
	private SpriteRenderer[] mmh_objThisSprRend;

	private bool m_isUsedOnce;

	private IEnumerator m_showTip;

	public void f_Start(){

	}

	/// <summary>
	/// Stops a running tip animation, clears the once-only flag and makes every tip sprite fully
	/// transparent, so the next level can show each tip again.
	/// </summary>
	public void f_Reset(){
		if(m_showTip != null){
			StopCoroutine(m_showTip);
		}
		f_SetIsUsedOnceState (false);
		foreach(SpriteRenderer sprRend in mmh_objThisSprRend){
			sprRend.color = new Color(1f, 1f, 1f, 0f);
		}
	}

	public void f_SetIsUsedOnceState(bool state){
		m_isUsedOnce = state;
	}

	public bool f_GetIsUsedOnceState(){
		return m_isUsedOnce;
	}

	public C_Enums.Item f_GetTipType(){
		return me_TipType;
	}

	public void f_SetState(bool state){
		if(state == false){
			f_ShowTip(false);
		}else if(state == true){
			// Repeated show requests do nothing until f_Reset or f_SetIsUsedOnceState(false)
			// clears the flag.
			if(f_GetIsUsedOnceState() == false){
				f_SetIsUsedOnceState(true);
				f_ShowTip(true);
			}
		}
	}

	public void f_ShowTip(bool state){
		if(m_showTip != null){
			StopCoroutine(m_showTip);
		}
		// Fan, Cotton, Needle, Mixture and Towel use the spiral drift, and the other listed items
		// use the scale pulse.
		switch(me_TipType){
			case C_Enums.Item.Fan:
				m_showTip = showTipMove(state);
				break;
			case C_Enums.Item.Cotton:
				m_showTip = showTipMove(state);
				break;
			case C_Enums.Item.Needle:
				m_showTip = showTipMove(state);
				break;
			case C_Enums.Item.Mixture:
				m_showTip = showTipMove(state);
				break;
			case C_Enums.Item.Towel:
				m_showTip = showTipMove(state);
				break;

			case C_Enums.Item.Patch:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.PaperTowel:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.NasalSpray:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.Cream:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.Ice:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.Spray:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.Lens:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.XRay:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.Thermometer:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.Syringe:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.Splint:
				m_showTip = showTipPickAndRelease(state);
				break;
			case C_Enums.Item.Tweezers:
				m_showTip = showTipPickAndRelease(state);
				break;
		}
		StartCoroutine(m_showTip);
	}

	private IEnumerator showTipPickAndRelease(bool state){
		float step = 0f;
		float alpha = 0f;
		if(state == true){
			alpha = 0.75f;
			foreach(Transform tr in mmh_objThisTransform){
				// Sprites start enlarged to 1.35 so the second phase can shrink them back to 1.
				tr.localScale = new Vector3(1.35f, 1.35f, 1f);
			}
		}
		while(step < 1f){
			step += Time.deltaTime * 2f;
			step = (step > 1f) ? 1f : step;
			foreach(SpriteRenderer sprRend in mmh_objThisSprRend){
				// Each frame lerps from the sprite's current alpha rather than a fixed start, so
				// an interrupted fade continues from where it was. At 2 x deltaTime the fade takes
				// about half a second.
				sprRend.color = Color.Lerp(new Color(1f, 1f, 1f, sprRend.color.a), new Color(1f, 1f, 1f, alpha), step);
			}
			yield return null;
		}
		// A fade-out ends here; only a fade-in goes on to the animation phase.
		if(state == false){
			yield break;
		}

		step = 0f;
		while(step < 1f){
			step += Time.deltaTime;
			step = (step > 1f) ? 1f : step;
			foreach(Transform tr in mmh_objThisTransform){
				// Over about one second the scale eases from 1.35 to 1, following C_Math.Coserp of
				// step.
				tr.localScale = Vector3.Lerp(new Vector3(1.35f, 1.35f, 1f), new Vector3(1f, 1f, 1f), C_Math.Coserp(0f, 1f, step));
			}
			yield return null;
		}
		// Replaces m_showTip with a fade-out, so each trigger shows the hint once and then removes
		// it.
		f_ShowTip(false);
	}

	private IEnumerator showTipMove(bool state){
		float step = 0f;
		
		float alpha = 0f;
		if(state == true){
			alpha = 0.75f;
			foreach(Transform tr in mmh_objThisTransform){
				// Positions restart at the origin so the spiral begins from the centre.
				tr.localPosition = Vector3.zero;
			}
		}
		while(step < 1f){
			step += Time.deltaTime * 2f;
			step = (step > 1f) ? 1f : step;
			foreach(SpriteRenderer sprRend in mmh_objThisSprRend){
				sprRend.color = Color.Lerp(new Color(1f, 1f, 1f, sprRend.color.a), new Color(1f, 1f, 1f, alpha), step);
			}
			yield return null;
		}
		if(state == false){
			yield break;
		}
		step = 0f;
		while(step < 1f){
			step += Time.deltaTime * 0.5f;
			step = (step > 1f) ? 1f : step;
			foreach(Transform tr in mmh_objThisTransform){
				// Over about two seconds the angle runs to 10 radians, about 1.6 turns. The radius
				// grows as sqrt(step*0.0125) and reaches about 0.11 units at step 1.
				tr.localPosition = new Vector3(Mathf.Sin(step * 10f) * Mathf.Sqrt((step * 0.0125f)), Mathf.Cos(step * 10f) * Mathf.Sqrt((step * 0.0125f)), 0f);
			}
			yield return null;
		}
		f_ShowTip(false);
	}

}
