/*
 * Forwards start and reset to each tip, and returns the first tip whose type matches or null if
 * none does.
 */
using UnityEngine;

public class C_TipsContainer : MonoBehaviour
{
	[SerializeField]
	private C_Tip[] mmc_Tips;

	public void f_Start(){
		foreach(C_Tip tip in mmc_Tips){
			tip.f_Start();
		}
	}

	public void f_Reset(){
		foreach(C_Tip tip in mmc_Tips){
			tip.f_Reset();
		}
	}

	public C_Tip f_GetTipOfType(C_Enums.Item tipType){
		foreach(C_Tip tip in mmc_Tips){
			if(tip.f_GetTipType().Equals(tipType)){
				return tip;
			}
		}
		return null;
	}
}
