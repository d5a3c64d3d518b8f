/*
 * Plays an item-specific sound effect when an animation calls f_PlaySoundEffect, choosing the clip
 * from the item type set on the component.
 */
using UnityEngine;

public class C_AnimationEffectSound : MonoBehaviour {
    /// <summary>
    /// new C_Enums.Item() is the enum's default value, so a field left unset keeps that value.
    /// </summary>
    [SerializeField]
    private C_Enums.Item me_itemType = new C_Enums.Item();

/*
|--------------------------------------------------------------------------
| Seperate animation events
|--------------------------------------------------------------------------
|
| no parameters allowed to use animation functions to call functions 
| that play sound 
*/
    public void f_PlaySoundEffect() {
        // Item types other than these four play nothing.
        switch (me_itemType) {
            case C_Enums.Item.Tweezers:
                C_Audio.f_PlayFX("TweezersUse");
                break;
            case C_Enums.Item.Thermometer:
                C_Audio.f_PlayFX("ThermometerSmileAngry");
                break;
            case C_Enums.Item.Mixture:
                C_Audio.f_PlayFX("MixtureDrop");
                break;
            case C_Enums.Item.Syringe:
                C_Audio.f_PlayFX("SyringeUse");
                break;
        }
    }
}
