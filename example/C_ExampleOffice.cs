/*
 * Builds the office patients under one root and stores each one in mmc_Animals at its enum index.
 * f_Animal makes the animal object with its tips, and f_Part, f_Wounds and f_Bruises hang the
 * treatable parts under it with square colliders. Each part is wired to its container, and each
 * container lists its parts. A part's own fields are set with f_Set before it goes through f_Fill,
 * so explicit values survive and only the remaining fields get defaults.
 */
using System;
using UnityEngine;
using static C_ExampleObjects;

/// <summary>
/// The five office animals in C_Enums.Animal order, each with its treatment parts: wounds and their
/// patches, bruises and their ice, nose, head, body, bones or dirt, and a tip for each of its items.
/// </summary>
public class C_ExampleOffice
{
    /// <summary>
    /// Parent of every office animal; C_ExampleScene adds C_CharactersOffice to this same object.
    /// </summary>
    public readonly Transform mh_root;
    /// <summary>
    /// Indexed by (int)C_Enums.Animal; f_Animal fills each slot.
    /// </summary>
    public readonly C_Animal[] mmc_Animals = new C_Animal[5];

    public C_ExampleOffice(C_ExampleScene scene, Transform root)
    {
        mh_root = root;

        // Pinguin: two wounds low on the body, from four numbers read as x,y pairs, and a nose
        // whose collider and cream speed are set before it is filled.
        C_AnimalOfficePinguin pinguin = f_Animal<C_AnimalOfficePinguin>(C_Enums.Animal.Pinguin);
        C_NosePinguin nose = f_Part<C_NosePinguin>("PinguinNose", pinguin, 0, 0.35f, 0.25f);
        f_Set(nose, "mh_objThisCollider", nose.GetComponent<Collider2D>(), "m_creamSpeed", 1f);
        f_Set(pinguin, "mc_WoundsContainer", f_Wounds<C_WoundPinguin>(pinguin, -0.25f, -0.35f, 0.2f, -0.45f), "mc_NosePinguin", f_Fill(nose));

        // Lion: three wounds, one bruise at (0, 0.35), and bones to the right.
        C_AnimalOfficeLion lion = f_Animal<C_AnimalOfficeLion>(C_Enums.Animal.Lion);
        f_Set(lion, "mc_WoundsContainer", f_Wounds<C_WoundLion>(lion, -0.35f, -0.35f, 0f, -0.5f, 0.35f, -0.35f),
            "mc_BruiseContainer", f_Bruises<C_BruiseLion>(lion, 0, 0.35f), "mc_BonesLion", f_Fill(f_Part<C_BonesLion>("LionBones", lion, 0.35f, 0.05f, 0.2f)));

        C_AnimalOfficeHippo hippo = f_Animal<C_AnimalOfficeHippo>(C_Enums.Animal.Hippo);
        // Hippo: the head holds both the mouth and the thermometer, 0.1 below the head's centre;
        // the thermometer's animator calls f_PlaySoundEffect on the start trigger.
        C_HeadHippo head = f_Part<C_HeadHippo>("HippoHead", hippo, 0, 0.35f, 0.3f);
        C_ThermometerMouth thermometer = f_Add<C_ThermometerMouth>("ThermometerMouth", head.transform, 0, -0.1f);
        f_Set(thermometer, "mh_objThisAnimator", C_ExampleScene.f_EffectSound(C_Enums.Item.Thermometer, thermometer.transform, "start"));
        f_Set(head, "mc_MouthHippo", f_Fill(f_Add<C_MouthHippo>("HippoMouth", head.transform, 0, -0.1f)), "mc_ThermometerMouth", f_Fill(thermometer));
        f_Set(hippo, "mc_WoundsContainer", f_Wounds<C_WoundHippo>(hippo, -0.3f, -0.4f, 0.3f, -0.4f), "mc_HeadHippo", f_Fill(head));

        // Giraffe: three wounds, which f_Wounds also gives syringes, and a body part.
        C_AnimalOfficeGiraffe giraffe = f_Animal<C_AnimalOfficeGiraffe>(C_Enums.Animal.Giraffe);
        f_Set(giraffe, "mc_WoundContainer", f_Wounds<C_WoundGiraffe>(giraffe, -0.35f, -0.4f, 0f, -0.55f, 0.35f, -0.4f),
            "mc_BodyGiraffe", f_Fill(f_Part<C_BodyGiraffe>("GiraffeBody", giraffe, 0, 0.2f, 0.3f)));

        C_AnimalOfficeCrocodile crocodile = f_Animal<C_AnimalOfficeCrocodile>(C_Enums.Animal.Crocodile);
        // Crocodile: the dirt container sits on the crocodile's own object. Its two dirt patches,
        // at x -0.3 and 0.3, each point back to it, and the container's list is set once both
        // exist.
        C_DirtContainer dirtContainer = crocodile.gameObject.AddComponent<C_DirtContainer>();
        C_Dirt[] dirt = new C_Dirt[2];
        for (int i = 0; i < 2; i++)
        {
            dirt[i] = f_Part<C_DirtCrocodile>("CrocodileDirt_" + i, crocodile, -0.3f + 0.6f * i, 0.3f, 0.2f);
            f_Fill(f_Set(dirt[i], "mc_DirtContainer", dirtContainer, "mh_DirtCollider", dirt[i].GetComponent<Collider2D>()));
        }
        f_Set(dirtContainer, "mmc_Dirt", dirt);
        // Four wounds, each with a syringe and tweezers, plus one bruise at (0, 0.05).
        f_Set(crocodile, "mc_WoundsContainer", f_Wounds<C_WoundCrocodile>(crocodile, -0.45f, -0.4f, -0.15f, -0.55f, 0.15f, -0.55f, 0.45f, -0.4f),
            "mc_DirtContainer", dirtContainer, "mc_BruiseContainer", f_Bruises<C_BruiseCrocodile>(crocodile, 0, 0.05f));
    }

    T f_Animal<T>(C_Enums.Animal animal) where T : C_Animal, new()
    {
        // The animal stands at (-0.3, -0.1) under the root, and its tips sit 0.7 above it.
        T c = f_Add<T>("Office" + animal, mh_root, -0.3f, -0.1f);
        C_TipsContainer tips = f_Add<C_TipsContainer>(animal + "Tips", c.transform, 0, 0.7f);
        C_Enums.Item[] items = C_ExampleScene.mm_AnimalItems[(int)animal];
        C_Tip[] tipArray = new C_Tip[items.Length];
        // One tip per item in the animal's row of mm_AnimalItems, named from animal, Tip and item
        // (for example LionTipIce); the tip's type is set before it is filled.
        for (int i = 0; i < items.Length; i++) tipArray[i] = f_Fill(f_Set(f_Add<C_Tip>(animal + "Tip" + items[i], tips.transform, 0, 0), "me_TipType", items[i]));
        f_Set(tips, "mmc_Tips", tipArray);
        // Stored before the return, so the array is complete once all five animals are built.
        mmc_Animals[(int)animal] = c;
        // The 1.2 by 1.4 box covers the whole animal, and the Animator goes on the animal's own
        // object.
        return f_Set(c, "me_animal", animal, "mh_objThis", c.gameObject, "mh_objThisTransf", c.transform, "mh_collider", f_Box(c.gameObject, 1.2f, 1.4f),
            "mh_objThisAnimator", c.gameObject.AddComponent<Animator>(), "mc_TipsContainer", tips);
    }

    static T f_Part<T>(string name, Component animal, float x, float y, float size) where T : Component, new()
    {
        // Parts sit at local z -0.1, nearer to the camera at z -10 than their parent is, with a
        // square box of side size.
        T part = f_Add<T>(name, animal.transform, x, y, -0.1f);
        f_Box(part.gameObject, size, size);
        return part;
    }

    /// <summary>Wounds at the given positions; the container sits on the animal's own object and lists each wound and patch.</summary>
    static C_WoundsContainer f_Wounds<T>(C_Animal animal, params float[] xy) where T : C_Wound, new()
    {
        // The container is added to the animal's own object, so animal and container share one
        // object.
        C_WoundsContainer container = animal.gameObject.AddComponent<C_WoundsContainer>();
        // xy holds x,y pairs, so the crocodile's eight numbers make four wounds.
        C_Wound[] wounds = new C_Wound[xy.Length / 2];
        for (int i = 0; i < wounds.Length; i++)
        {
            string name = animal.f_GetAnimalType() + "Wound_" + i;
            T wound = f_Part<T>(name, animal, xy[2 * i], xy[2 * i + 1], 0.2f);
            // The patch sits under its own holder, a child of the wound placed 0.1 further
            // forward, so it starts on top of the wound.
            C_PatchWound patch = f_Part<C_PatchWound>(name + "Patch", f_Obj(name + "PatchHolder", wound.transform, 0, 0, -0.1f).transform, 0, 0, 0.2f);
            // The patch and the wound both point to the container, and the wound also points to
            // its patch.
            f_Set(patch, "mh_objThis", patch.gameObject, "mh_objThisTransform", patch.transform, "mh_objThisCollider", patch.GetComponent<Collider2D>(), "mc_WoundsContainer", container);
            f_Set(wound, "mc_WoundsContainer", container, "mh_WoundCollider", wound.GetComponent<Collider2D>(), "mc_PatchWound", patch);
            // Giraffe and crocodile wounds also get a syringe whose animator calls
            // f_PlaySoundEffect on the use trigger; crocodile wounds add tweezers wired the same
            // way.
            if (wound is C_WoundGiraffe || wound is C_WoundCrocodile)
            {
                C_SyringeWound syringe = f_Add<C_SyringeWound>(name + "Syringe", wound.transform, 0, 0);
                f_Fill(f_Set(syringe, "mh_objThisAnimator", C_ExampleScene.f_EffectSound(C_Enums.Item.Syringe, syringe.transform, "use")));
                f_Set(wound, "mc_SyringeWound", syringe);
            }
            if (wound is C_WoundCrocodile)
            {
                C_TweezersWound tweezers = f_Add<C_TweezersWound>(name + "Tweezers", wound.transform, 0, 0);
                f_Fill(f_Set(tweezers, "mh_objThisAnimator", C_ExampleScene.f_EffectSound(C_Enums.Item.Tweezers, tweezers.transform, "use")));
                f_Set(wound, "mc_TweezersWound", tweezers);
            }
            // Filled last, once all named fields are set.
            wounds[i] = f_Fill(wound);
        }
        // The patch curve is a straight rise from 0 to 1.
        return f_Set(container, "mmc_Wounds", wounds, "mh_patchesAnimation", f_Curve(0, 0, 1, 1));
    }

    /// <summary>One bruise with its ice; the container sits on the animal's own object.</summary>
    static C_BruisesContainer f_Bruises<T>(C_Animal animal, float x, float y) where T : C_Bruise, new()
    {
        // Exactly one bruise is built. Its ice follows the wound-patch pattern: it sits on its own
        // holder, 0.1 forward of the bruise.
        C_BruisesContainer container = animal.gameObject.AddComponent<C_BruisesContainer>();
        string name = animal.f_GetAnimalType() + "Bruise";
        T bruise = f_Part<T>(name, animal, x, y, 0.2f);
        C_IceBruise ice = f_Part<C_IceBruise>(name + "Ice", f_Obj(name + "IceHolder", bruise.transform, 0, 0, -0.1f).transform, 0, 0, 0.2f);
        f_Set(ice, "mh_objThis", ice.gameObject, "mh_objThisTransform", ice.transform, "mh_objThisCollider", ice.GetComponent<Collider2D>(), "mc_BruisesContainer", container);
        f_Fill(f_Set(bruise, "mc_BruisesContainer", container, "mh_BruiseCollider", bruise.GetComponent<Collider2D>(), "mc_IceBruise", ice));
        // The bruise is the container's only entry, and the ice curve is linear.
        return f_Set(container, "mmc_Bruises", new C_Bruise[] { bruise }, "mh_iceAnimation", f_Curve(0, 0, 1, 1));
    }
}
