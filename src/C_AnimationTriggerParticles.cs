using UnityEngine;

/// <summary>
/// Lets an animation event play an item's particles, plus a sound for the two spray items.
/// </summary>
public class C_AnimationTriggerParticles : MonoBehaviour {
    [SerializeField]
    private C_Enums.Item me_itemType;

    [SerializeField]
    private ParticleSystem mh_objParticleDrops;

/*
|--------------------------------------------------------------------------
| Seperate animation events
|--------------------------------------------------------------------------
|
| no parameters allowed to use animation functions to call functions 
| that play particles
*/
    public void f_PlayParticle() {
        // Only the two sprays get a sound; other items skip straight to the particles.
        switch (me_itemType) {
            case C_Enums.Item.Spray:
                C_Audio.f_PlayFX("SprayUse");
                break;
            case C_Enums.Item.NasalSpray:
                C_Audio.f_PlayFX("NasalSprayUse");
                break;
        }
        
        // The particles play for every item type, whether or not a sound was played.
        mh_objParticleDrops.Play();
    }
}
