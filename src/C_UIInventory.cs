/*
 * Inventory panel that holds a six-item set chosen by the current animal, and fills its slots from
 * that set when started. Its move override replaces sliding with a staggered show or hide of half
 * the slots, chosen by the instrument step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_UIInventory : C_UIElement
{
	[SerializeField]
	private C_UIInventorySlot[] mmc_InventorySlots;

	private C_Enums.Item[] mm_InventorySet;

	private IEnumerator m_slotsUpdate;

	public override void f_StartElement(){
		f_FillSlots ();
	}
	
	public override void f_ResetElement(){
		StopAllCoroutines ();
		foreach(C_UIInventorySlot slot in mmc_InventorySlots){
			slot.f_ResetSlot();
		}
		f_SetTransitionState (false);
		f_SetOnSceneState (false);
	}

	/// <summary>
	/// An animal without a case keeps the previous set, or null if none was set yet.
	/// </summary>
	private void f_SetInventoryArray(C_Enums.Animal animal){
		switch(animal){
			case C_Enums.Animal.Pinguin:
				mm_InventorySet = new C_Enums.Item[]{C_Enums.Item.Fan, C_Enums.Item.Cotton, C_Enums.Item.Patch, C_Enums.Item.PaperTowel, C_Enums.Item.NasalSpray, C_Enums.Item.Cream};
				break;
			case C_Enums.Animal.Lion:
				mm_InventorySet = new C_Enums.Item[]{C_Enums.Item.Ice, C_Enums.Item.Spray, C_Enums.Item.Lens, C_Enums.Item.Needle, C_Enums.Item.Patch, C_Enums.Item.XRay};
				break;
			case C_Enums.Animal.Hippo:
				mm_InventorySet = new C_Enums.Item[]{C_Enums.Item.Spray, C_Enums.Item.Cream, C_Enums.Item.Thermometer, C_Enums.Item.Mixture, C_Enums.Item.PaperTowel, C_Enums.Item.NasalSpray};
				break;
			case C_Enums.Animal.Giraffe:
				mm_InventorySet = new C_Enums.Item[]{C_Enums.Item.Syringe, C_Enums.Item.Cotton, C_Enums.Item.Needle, C_Enums.Item.Patch, C_Enums.Item.XRay, C_Enums.Item.Splint};
				break;
			case C_Enums.Animal.Crocodile:
				mm_InventorySet = new C_Enums.Item[]{C_Enums.Item.Tweezers, C_Enums.Item.Towel, C_Enums.Item.Syringe, C_Enums.Item.Spray, C_Enums.Item.Patch, C_Enums.Item.Ice};
				break;
		}
	}

	public override void f_Move(int instrumentStep, bool show){
		base.f_Move (instrumentStep, show);
	}

	public override IEnumerator move(object[] parms){
		int instrumentStep = (int)parms [0];
		bool show = (bool)parms [1];
		int min = 0;
		int max = 0;
		// Steps 0-2 drive the first half of the slots and steps 3-5 the second half; with six
		// slots that is slots 0-2 or 3-5. Any other step leaves min and max at 0, so no slot
		// moves.
		switch(instrumentStep){
			case 0:
			case 1:
			case 2:
				min = 0;
				max = mmc_InventorySlots.Length / 2;
				break;
			case 3:
			case 4:
			case 5:
				min = mmc_InventorySlots.Length / 2;
				max = mmc_InventorySlots.Length;
				break;
		}
		for(int i = min; i < max; i++){
			mmc_InventorySlots[i].f_Move(show);
			// Each slot starts its move 0.25 s after the previous one, so three slots take 0.75 s.
			// The panel's transition ends then, not when the last slot arrives.
			yield return new WaitForSeconds(0.25f);
		}
		f_SetTransitionState (false);
		f_EndTransitionAnimation (show);
	}

	public void f_FillSlots(){
		f_SetInventoryArray (C_Core.f_GetGameScenes().f_GetCurrentAnimalEnum());
		// Set item i goes to slot i, so the set must have at least as many items as there are
		// slots.
		for(int i = 0; i < mmc_InventorySlots.Length; i++){
			mmc_InventorySlots [i].f_SetSlot (mm_InventorySet [i]);
		}
	}

	public C_UIInventorySlot f_GetSlot(int slot){
		return mmc_InventorySlots[slot];
	}
}
