/*
 * Prepares the office lion. Start runs the base C_Animal start and activates the animal in its
 * idle animation, then starts the wounds and bruises containers, the lion bones and the tips
 * container. Reset runs the base reset and resets the same four parts in the same order. The step
 * check lets any step from 0 to 5 through and rejects the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class C_AnimalOfficeLion : C_Animal {

    [SerializeField]
    private C_WoundsContainer mc_WoundsContainer;

    [SerializeField]
    private C_BruisesContainer mc_BruiseContainer;

    [SerializeField]
    private C_BonesLion mc_BonesLion;

    [SerializeField]
    private C_TipsContainer mc_TipsContainer;


/*
|--------------------------------------------------------------------------
| C_ANIMAL IMPLEMENTATION
|--------------------------------------------------------------------------
*/	

    public override void f_StartAnimal() {
        base.f_StartAnimal();
        // Idle_x is played at once, and the idle trigger is set for the animator to act on
        // afterwards.
        f_GetAnimal().SetActive(true);
        f_GetAnimator().Play("Idle_x");
        f_GetAnimator().SetTrigger("idle");

        mc_WoundsContainer.f_Start();
        mc_BruiseContainer.f_Start();
        mc_BonesLion.f_Start();
        mc_TipsContainer.f_Start(); 
    }


    public override void f_ResetAnimal() {
        base.f_ResetAnimal();
        
        mc_WoundsContainer.f_Reset();
        mc_BruiseContainer.f_Reset();
        mc_BonesLion.f_Reset();
        mc_TipsContainer.f_Reset(); 
    }
	


/*
|--------------------------------------------------------------------------
| C_ANIMAL OVERRIDES
|--------------------------------------------------------------------------
|
| Check functions for food, instruments and steps. 
*/	

	public override bool f_CheckInstrumentStep(C_Enums.Item instrument, int step) {
        // The instrument does not change the answer; step 5 gives true and step 6 gives false.
        switch (step) {
            case 0: //WOUNDS
                    return true;
            case 1: //Splint
                    return true;
            case 2: //CLEANING
                    return true;
            case 3: //TIPS
                    return true; 
            case 4: //BRUISES
                    return true; 
            case 5: //DISINFECT
                    return true; 
            default:
                    return false;
        }
    }


	/// <summary>
	/// Hands the lookup to the tips container.
	/// </summary>
	public override C_Tip f_GetTip(C_Enums.Item tip) {
        return mc_TipsContainer.f_GetTipOfType(tip);
    }
}
