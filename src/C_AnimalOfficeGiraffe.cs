/*
 * Prepares the office giraffe. Start runs the base C_Animal start and shows the animal in its idle
 * animation, then starts the wound container, the giraffe body and the tips container. Reset runs
 * the base reset and resets the same three parts in the same order.
 */
using UnityEngine;
using UnityEngine.UI;

public class C_AnimalOfficeGiraffe : C_Animal {

    [SerializeField]
    private C_WoundsContainer mc_WoundContainer;

    [SerializeField]
    private C_BodyGiraffe mc_BodyGiraffe;

    [SerializeField]
    private C_TipsContainer mc_TipsContainer;


/*
|--------------------------------------------------------------------------
| C_ANIMAL IMPLEMENTATION
|--------------------------------------------------------------------------
*/	

    public override void f_StartAnimal() {
        base.f_StartAnimal();
        f_GetAnimal().SetActive(true);
        f_GetAnimator().Play("Idle_x");
        f_GetAnimator().SetTrigger("idle");

        // The body uses its own f_StartBody and f_ResetBody calls instead of f_Start and f_Reset.
        mc_WoundContainer.f_Start();
        mc_BodyGiraffe.f_StartBody();
        mc_TipsContainer.f_Start(); 
    }


    public override void f_ResetAnimal() {
        base.f_ResetAnimal();
        
        mc_WoundContainer.f_Reset();
        mc_BodyGiraffe.f_ResetBody();
        mc_TipsContainer.f_Reset(); 
    }
	

/*
|--------------------------------------------------------------------------
| C_ANIMAL OVERRIDES
|--------------------------------------------------------------------------
*/	

	public override bool f_CheckInstrumentStep(C_Enums.Item instrument, int step) {
        // The instrument plays no part here; for example, step 3 gives true and step 6 gives
        // false.
        switch (step) {
            case 0: //WOUNDS
                    return true;
            case 1: //BODY TEMP
                    return true;
            case 2: //CLEANING
                    return true;
            case 3: //TIPS
                    return true; 
            case 4: //SWABS
                    return true; 
            case 5: //IV
                    return true; 
            default:
                    return false;
        }
    }


	/// <summary>
	/// Tip lookup is handed to the tips container.
	/// </summary>
	public override C_Tip f_GetTip(C_Enums.Item tip) {
        return mc_TipsContainer.f_GetTipOfType(tip);
    }
}
