/*
 * Builds the whole scene graph in a fixed order: the camera first, then the instruments and the UI
 * panel that takes them in, then C_Core's services, the four scenes, and finally the fields that
 * tie C_Core to all of them. Each builder creates objects with the C_ExampleObjects helpers, sets
 * named fields with f_Set and leaves the rest to f_Fill. Several later steps depend on earlier
 * ones, such as the camera's border children and the audio sources collected while building. The
 * public fields expose the built parts to callers such as C_ExampleHost, which reads mc_GameScenes
 * and mc_UIPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static C_ExampleObjects;

/// <summary>
/// Builds the objects that the game's Unity scene would hold, wired as the scripts read them:
/// camera, C_Core and its services, the UI panel, and the four scenes.
/// </summary>
public class C_ExampleScene
{
    /// <summary>
    /// One row per animal, indexed by (int)C_Enums.Animal, each listing the six items its tips
    /// cover; C_ExampleOffice reads it when building tips.
    /// </summary>
    public static readonly C_Enums.Item[][] mm_AnimalItems =
    {
        new[] { C_Enums.Item.Fan, C_Enums.Item.Cotton, C_Enums.Item.Patch, C_Enums.Item.PaperTowel, C_Enums.Item.NasalSpray, C_Enums.Item.Cream },
        new[] { C_Enums.Item.Ice, C_Enums.Item.Spray, C_Enums.Item.Lens, C_Enums.Item.Needle, C_Enums.Item.Patch, C_Enums.Item.XRay },
        new[] { C_Enums.Item.Spray, C_Enums.Item.Cream, C_Enums.Item.Thermometer, C_Enums.Item.Mixture, C_Enums.Item.PaperTowel, C_Enums.Item.NasalSpray },
        new[] { C_Enums.Item.Syringe, C_Enums.Item.Cotton, C_Enums.Item.Needle, C_Enums.Item.Patch, C_Enums.Item.XRay, C_Enums.Item.Splint },
        new[] { C_Enums.Item.Tweezers, C_Enums.Item.Towel, C_Enums.Item.Syringe, C_Enums.Item.Spray, C_Enums.Item.Patch, C_Enums.Item.Ice },
    };

    public C_Core mc_Core;
    public Camera mh_Camera;
    public C_UIPanel mc_UIPanel;
    public C_GameScenes mc_GameScenes;
    /// <summary>
    /// Kept as fields because later helpers build under them; f_OnTray, for example, places its
    /// spots under mc_Tray.
    /// </summary>
    public C_UITray mc_Tray;
    public C_UIXRay mc_XRay;
    public C_UILens mc_Lens;
    /// <summary>
    /// Set in f_BuildWaitingRoom and shared by every waiting animal.
    /// </summary>
    public C_WaitingRoomDoor mc_Door;
    /// <summary>
    /// Filled in f_BuildWaitingRoom; mmc_OfficeAnimals is replaced by the office builder's own
    /// array.
    /// </summary>
    public C_Animal[] mmc_WaitingAnimals = new C_Animal[5];
    public C_Animal[] mmc_OfficeAnimals = new C_Animal[5];
    /// <summary>
    /// Audio sources of the Fan and Cotton instruments, collected as they are filled and later
    /// handed to C_Audio.
    /// </summary>
    public readonly List<AudioSource> ml_instrumentSources = new List<AudioSource>();

    /// <summary>
    /// Parent of all UI; it is a child of the camera at z 5, so it moves with the camera.
    /// </summary>
    Transform mh_ui;
    /// <summary>
    /// The NoAds button's object, found while building the UI and handed to C_Core at the end.
    /// </summary>
    GameObject mh_noAds;

    public C_ExampleScene()
    {
        // The camera stands at z -10 with an orthographic half-height of 1, so the view spans y
        // from -1 to 1; objects with larger z lie farther away.
        GameObject cameraObj = f_Obj("MainCamera", null, 0, 0, -10);
        cameraObj.tag = "MainCamera";
        mh_Camera = cameraObj.AddComponent<Camera>();
        mh_Camera.orthographicSize = 1;
        // These two borders must be the camera's first children, because the waiting-room camera
        // reads them as child 0 (left) and child 1 (right).
        f_Set(f_Add<C_BorderAuto>("CameraBorderLeft", cameraObj.transform, 0, 0), "me_position", TextAnchor.MiddleLeft);
        f_Set(f_Add<C_BorderAuto>("CameraBorderRight", cameraObj.transform, 0, 0), "me_position", TextAnchor.MiddleRight);

        mh_ui = f_Obj("UIPanel", cameraObj.transform, 0, 0, 5).transform;
        mc_UIPanel = mh_ui.gameObject.AddComponent<C_UIPanel>();
        // Instruments are built before the panel, because the panel moves each instrument's spot
        // into its Instruments element.
        C_Instrument[] instruments = f_BuildInstruments();
        f_BuildUIPanel(instruments);

        mc_Core = f_Obj("C_Core", null, 0, 0).AddComponent<C_Core>();
        C_Audio audio = f_Add<C_Audio>("Audio", null, 0, 0);
        // Thirty audio sources are made as named children: 7 for UI, 3 for music and 20 for
        // effects.
        for (int i = 0; i < 7; i++) f_Add<AudioSource>("au_soundUI_" + i, audio.transform, 0, 0);
        for (int i = 0; i < 3; i++) f_Add<AudioSource>("au_musicBG_" + i, audio.transform, 0, 0);
        for (int i = 0; i < 20; i++) f_Add<AudioSource>("au_soundFX_" + i, audio.transform, 0, 0);
        // The fader sits at z -9, one unit in front of the camera, and the additional fader sits
        // at z -4.
        C_Fader fader = f_Add<C_Fader>("Fader", null, 0, 0, -9);
        fader.m_spRen = fader.gameObject.AddComponent<SpriteRenderer>();
        C_AdditionalFadder additionalFader = f_Fill(f_Add<C_AdditionalFadder>("AdditionalFader", null, 0, 0, -4));
        // GameScenes must exist before the scene builders run, because f_Scene puts each scene
        // component under it.
        mc_GameScenes = f_Add<C_GameScenes>("GameScenes", null, 0, 0);

        C_SceneMainMenu mainMenu = f_BuildMainMenu(audio);
        C_SceneWaitingRoom waitingRoom = f_BuildWaitingRoom(audio);
        C_SceneOffice office = f_BuildOffice();
        C_SceneDayNight dayNight = f_BuildDayNight();
        // Set only after the instruments' sources have been collected.
        f_Set(audio, "au_soundsOfficeInstruments", ml_instrumentSources.ToArray());
        f_Set(mc_GameScenes, "mc_SceneMainMenu", mainMenu, "mc_SceneWaitingRoom", waitingRoom, "mc_SceneOffice", office, "mc_SceneDayNight", dayNight);
        // C_Core is wired last, once every service and mh_noAds exist.
        f_Set(mc_Core, "mh_objButtonAdsDisable", mh_noAds, "mc_Audio", audio, "mc_Fader", fader,
            "mc_GameScenes", mc_GameScenes, "mc_UIPanel", mc_UIPanel, "mc_InputController", f_Add<C_InputController>("InputController", null, 0, 0),
            "mc_AdditionalFader", additionalFader);
    }

    T f_Scene<T>(C_Enums.SceneType type, out Transform root) where T : C_Scene, new()
    {
        // Each scene gets a root named after its type, with a full-width background at z 5. The
        // scene component itself lives under GameScenes and points to that root through
        // mh_objThis. The root is handed back through root so the caller can build under it.
        root = f_Obj(type.ToString(), null, 0, 0).transform;
        f_Fill(f_Add<WidthAuto>(type + "Background", root, 0, 0, 5));
        return f_Set(f_Add<T>("Scene" + type, mc_GameScenes.transform, 0, 0), "me_sceneType", type, "mh_objThis", root.gameObject);
    }

    // ---------------------------------------------------------------- UI

    Transform f_Anchor(string name, float x, float y, float z = 0f)
    {
        return f_Obj(name + "Anchor", mh_ui, x, y, z).transform;
    }

    T f_Element<T>(C_Enums.UIElement type, Transform anchor, float hideX, float hideY, float moveTime = 0.4f) where T : C_UIElement, new()
    {
        // The element sits at its anchor's origin. Its hide point is a separate object under the
        // panel at the anchor's depth, so hiding changes only x and y.
        T element = f_Add<T>(type.ToString(), anchor, 0, 0);
        Transform hide = f_Obj(type + "HidePoint", mh_ui, hideX, hideY, anchor.localPosition.z).transform;
        // Colliders default to an empty array; elements that need colliders get them set
        // afterwards, as the story window does.
        return f_Set(element, "mh_objThis", element.gameObject, "mh_objThisTransf", element.transform, "me_hidePointTransf", hide,
            "mmh_objThisColliders", new Collider2D[0], "m_moveTime", moveTime, "me_UIElement", type);
    }

    C_Button f_Button(C_Enums.Button type, Transform parent, float x, float y, float hideX, float hideY)
    {
        // Each button gets its own anchor under parent, which becomes its resting place; its hide
        // point sits beside it under the same parent.
        C_Button button = f_Add<C_Button>(type.ToString(), f_Obj(type + "Anchor", parent, x, y).transform, 0, 0);
        // The shrink curve goes 0, 0.2, 0: it rises to 0.2 at half time and is back to 0 at the
        // end.
        return f_Set(button, "me_button", type, "mh_objThis", button.gameObject, "mh_objThisTransf", button.transform,
            "mh_objThisCollider", f_Box(button.gameObject, 0.3f, 0.18f), "mh_animShrink", f_Curve(0, 0, 0.5f, 0.2f, 1, 0),
            "mh_hidePointTransf", f_Obj(type + "HidePoint", parent, hideX, hideY).transform, "m_time", 0.3f, "m_moveTime", 0.3f);
    }

    void f_BuildUIPanel(C_Instrument[] instruments)
    {
        // Corner buttons hide 1.1 units further out to the side, so Exit rests at x -1.5 and hides
        // at -2.6; Play hides straight down to y -1.6.
        List<C_Button> buttons = new List<C_Button>
        {
            f_Button(C_Enums.Button.Play, mh_ui, 0, -0.3f, 0, -1.6f),
            f_Button(C_Enums.Button.Exit, mh_ui, -1.5f, 0.8f, -2.6f, 0.8f),
            f_Button(C_Enums.Button.Dradetec, mh_ui, 1.5f, 0.8f, 2.6f, 0.8f),
            f_Button(C_Enums.Button.Rate, mh_ui, -1.5f, -0.8f, -2.6f, -0.8f),
            f_Button(C_Enums.Button.NoAds, mh_ui, 1.5f, -0.8f, 2.6f, -0.8f),
            f_Button(C_Enums.Button.Back, mh_ui, -1.55f, 0.87f, -2.6f, 0.87f),
        };

        // The story window only scales, so its hide point is where it shows.
        C_UIStoryWindow story = f_Element<C_UIStoryWindow>(C_Enums.UIElement.StoryWindow, f_Anchor("StoryWindow", 0, 0, -1), 0, 0);
        // One story per animal, each 0.2 above the window's centre.
        C_Story[] stories = new C_Story[5];
        for (int i = 0; i < 5; i++)
        {
            stories[i] = f_Add<C_Story>("Story" + (C_Enums.Animal)i, story.transform, 0, 0.2f);
            f_Set(stories[i], "mh_objThis", stories[i].gameObject);
        }
        // AcceptStory's collider object stays active; the panel reset only hides its graphic.
        C_Button accept = f_Button(C_Enums.Button.AcceptStory, story.transform, 0, -0.6f, 0, -0.6f);
        f_Set(accept, "mh_objThis", f_Obj("AcceptStoryGraphic", accept.transform, 0, 0));
        // The window's collider list holds only the accept button's collider.
        f_Set(story, "m_AnimationScale", f_Curve(0, 0, 1, 1), "mmc_Stories", stories, "mmh_objThisColliders", new Collider2D[] { accept.f_GetCollider() });
        // AcceptStory is added after the list was built, so it still joins the panel's buttons.
        buttons.Add(accept);
        // The NoAds object is found by button type, not by list position.
        mh_noAds = buttons.Find(b => b.f_GetButtonType() == C_Enums.Button.NoAds).gameObject;

        // The tablet rests on the right and hides off to x 2.6.
        C_UITablet tablet = f_Element<C_UITablet>(C_Enums.UIElement.Tablet, f_Anchor("Tablet", 1.45f, 0.3f), 2.6f, 0.3f);
        C_UITabletTask[] tasks = new C_UITabletTask[6];
        // Six tasks from y 0.3 downward in steps of 0.12, so the last one is at -0.3.
        for (int i = 0; i < 6; i++) tasks[i] = f_Set(f_Fill(f_Add<C_UITabletTask>("TabletTask_" + i, tablet.transform, 0, 0.3f - i * 0.12f)), "m_taskSpeed", 0.3f);
        f_Set(tablet, "mmc_TabletTasks", tasks);

        mc_Tray = f_Element<C_UITray>(C_Enums.UIElement.Tray, f_Anchor("Tray", -1.0f, -0.78f), -2.6f, -0.78f);
        C_ObjectOnTray[] patches = new C_ObjectOnTray[4];
        // Four patches at x -0.3, -0.15, 0 and 0.15, with the ice to their right at 0.35.
        for (int i = 0; i < 4; i++) patches[i] = f_OnTray(C_Enums.Item.Patch, "TrayPatch_" + i, -0.3f + i * 0.15f);
        f_Set(mc_Tray, "mmc_PatchesOnTray", patches, "mc_IceOnTray", f_OnTray(C_Enums.Item.Ice, "TrayIce", 0.35f));

        // The progress bar rests at the top and hides upward to y 1.5.
        C_UIProgressBar bar = f_Element<C_UIProgressBar>(C_Enums.UIElement.ProgressBar, f_Anchor("ProgressBar", 0, 0.9f), 0, 1.5f);
        f_Set(bar, "mh_progressValue", f_Obj("ProgressValue", bar.transform, 0, 0).transform, "m_fillSpeed", 2f);

        C_UIInventory inventory = f_Element<C_UIInventory>(C_Enums.UIElement.Inventory, f_Anchor("Inventory", -1.5f, 0), -2.6f, 0);
        // One sprite for each item value from 0 to 16, named after the item; all slots share this
        // array.
        Sprite[] itemSprites = new Sprite[17];
        for (int i = 0; i < 17; i++) itemSprites[i] = new Sprite(((C_Enums.Item)i).ToString());
        C_UIInventorySlot[] slots = new C_UIInventorySlot[6];
        for (int i = 0; i < 6; i++)
        {
            // Six slots from y 0.55 downward in steps of 0.27, the last at -0.8; m_slotNumber
            // records each slot's place.
            slots[i] = f_Add<C_UIInventorySlot>("InventorySlot_" + i, inventory.transform, 0, 0.55f - i * 0.27f);
            f_Set(slots[i], "mc_Inventory", inventory, "mh_objSlotTransform", slots[i].transform, "mm_ItemsSprites", itemSprites,
                "mh_objThisCollider", f_Box(slots[i].gameObject, 0.25f, 0.25f), "mh_animShake", f_Curve(0, 0.5f, 0.25f, 0, 0.75f, 1, 1, 0.5f),
                "m_slotNumber", i, "m_time", 0.3f);
            // Filled after the explicit fields, so those values are kept.
            f_Fill(slots[i]);
        }
        f_Set(inventory, "mmc_InventorySlots", slots);

        // The X-ray moves only vertically: it rests at the centre and hides to y -2.2.
        mc_XRay = f_Element<C_UIXRay>(C_Enums.UIElement.XRay, f_Anchor("XRay", 0, 0, -1), 0, -2.2f);
        C_XRayBonePart[] parts = new C_XRayBonePart[3];
        C_XRayFragment[] fragments = new C_XRayFragment[3];
        Sprite[] fragmentSprites = { new Sprite("Fragment_0"), new Sprite("Fragment_1"), new Sprite("Fragment_2") };
        // Three bone parts across the top at x -0.4, 0 and 0.4, each with a fragment 0.7 below it
        // on its own spot; all fragments share the three sprites.
        for (int i = 0; i < 3; i++)
        {
            parts[i] = f_Add<C_XRayBonePart>("BonePart_" + i, mc_XRay.transform, -0.4f + 0.4f * i, 0.3f);
            f_Set(parts[i], "mc_UIXRays", mc_XRay, "mh_objThisCollider", f_Box(parts[i].gameObject, 0.2f, 0.2f),
                "mh_objThisSprRend", parts[i].gameObject.AddComponent<SpriteRenderer>(), "m_bonePartNumber", i);
            fragments[i] = f_Add<C_XRayFragment>("Fragment_" + i, f_Obj("FragmentSpot_" + i, mc_XRay.transform, -0.4f + 0.4f * i, -0.4f, -0.1f).transform, 0, 0);
            f_Set(fragments[i], "mh_objThisSprRend", fragments[i].gameObject.AddComponent<SpriteRenderer>(), "mh_objThisTransf", fragments[i].transform,
                "mh_objThisCollider", f_Box(fragments[i].gameObject, 0.2f, 0.2f), "mm_fragmentSprites", fragmentSprites);
        }
        f_Fill(f_Set(mc_XRay, "mmc_BoneParts", parts, "mmc_Fragments", fragments));

        // The lens only scales too.
        mc_Lens = f_Element<C_UILens>(C_Enums.UIElement.Lens, f_Anchor("Lens", 0, 0, -1.5f), 0, 0);
        C_Microbe[] microbes = new C_Microbe[4];
        for (int i = 0; i < 4; i++)
        {
            // Four microbes in a 2 by 2 grid, with even indices on the left and the first two on
            // top, so index 3 is at (0.2, -0.2).
            microbes[i] = f_Add<C_Microbe>("Microbe_" + i, mc_Lens.transform, i % 2 == 0 ? -0.2f : 0.2f, i < 2 ? 0.2f : -0.2f, -0.1f);
            f_Fill(f_Set(microbes[i], "mc_UILens", mc_Lens, "mh_objThis", microbes[i].gameObject, "mh_objThisTransf", microbes[i].transform,
                "mh_objThisCollider", f_Box(microbes[i].gameObject, 0.12f, 0.12f), "m_blowUpAnimCurv", f_Curve(0, 0, 1, 1)));
        }
        f_Fill(f_Set(mc_Lens, "mmc_Microbes", microbes));

        C_UIInstruments instrumentsElement = f_Element<C_UIInstruments>(C_Enums.UIElement.Instuments, f_Anchor("Instruments", 1.3f, -0.6f, -1), 2.6f, -0.6f);
        // Each instrument's spot is moved under the Instruments element; with worldPositionStays
        // false, its local (0,0) puts the spot on the element's origin.
        foreach (C_Instrument instrument in instruments) instrument.transform.parent.SetParent(instrumentsElement.transform, false);
        f_Set(instrumentsElement, "mmc_Instruments", instruments);

        // The panel holds these eight elements in this order, plus every button.
        f_Set(mc_UIPanel, "mmc_UIElements", new C_UIElement[] { story, tablet, mc_Tray, bar, inventory, mc_XRay, mc_Lens, instrumentsElement },
            "mmc_Buttons", buttons.ToArray());
    }

    C_ObjectOnTray f_OnTray(C_Enums.Item type, string name, float x)
    {
        // Each tray object rests on its own spot under the tray at x and moves at speed 4.
        C_ObjectOnTray onTray = f_Add<C_ObjectOnTray>(name, f_Obj(name + "Spot", mc_Tray.transform, x, 0).transform, 0, 0);
        return f_Set(onTray, "me_objectType", type, "mc_UITray", mc_Tray, "mh_objThis", onTray.gameObject, "mh_objThisTransf", onTray.transform, "m_speed", 4f);
    }

    /// <summary>One instrument per item, in item order, each resting at its own spot with its hide point beside it.</summary>
    C_Instrument[] f_BuildInstruments()
    {
        // Item values 0 to 16 map to slots 0 to 16, so instruments[i] belongs to (C_Enums.Item)i.
        C_Instrument[] instruments = new C_Instrument[17];
        for (int i = 0; i < 17; i++)
        {
            C_Enums.Item item = (C_Enums.Item)i;
            // The spot starts at the world root and is later reparented by f_BuildUIPanel.
            Transform spot = f_Obj(item + "Spot", null, 0, 0).transform;
            GameObject obj = f_Obj(item.ToString(), spot, 0, 0);
            // Only Fan uses the C_InstrumentFan subclass.
            C_Instrument instrument = item == C_Enums.Item.Fan ? obj.AddComponent<C_InstrumentFan>() : obj.AddComponent<C_Instrument>();
            // The renderer must be added before f_Effect runs, because the Cream effect reads it
            // with GetComponent.
            obj.AddComponent<SpriteRenderer>();
            // The hide point sits 1.2 below the instrument, on the same spot.
            f_Set(instrument, "me_instrumentType", item, "mh_objThisTransf", obj.transform, "mh_objHidePoint", f_Obj(item + "HidePoint", spot, 0, -1.2f).transform,
                "mh_objThisCollider", f_Box(obj, 0.2f, 0.2f), "mc_InstrumentEffect", f_Effect(item, obj), "m_speed", 4f, "m_shakingTime", 0.5f, "m_flySpeed", 6f,
                "mh_objThisChildTransf", obj.transform, "mh_objShakeAnimation", f_Curve(0, 0.5f, 0.25f, 0, 0.75f, 1, 1, 0.5f));
            // Only Fan and Cotton are filled here; their audio sources are collected for C_Audio's
            // office instrument sounds.
            if (item == C_Enums.Item.Fan || item == C_Enums.Item.Cotton)
            {
                f_Fill(instrument);
                ml_instrumentSources.Add(instrument.f_GetAudioSource());
            }
            instruments[i] = instrument;
        }
        return instruments;
    }

    /// <summary>
    /// The tool's effect; where a clip of the effect's animator calls an animation event, the
    /// receiver sits on the animator's object and the stand-in Animator sends its message.
    /// </summary>
    C_InstrumentEffect f_Effect(C_Enums.Item item, GameObject obj)
    {
        switch (item)
        {
            case C_Enums.Item.Fan: return f_Fill(obj.AddComponent<C_EffectFan>());
            case C_Enums.Item.Cream: return f_Set(obj.AddComponent<C_CreamEffect>(), "mh_objThisSprRend", obj.GetComponent<SpriteRenderer>(), "mm_objThisSprites", new[] { new Sprite("CreamClosed"), new Sprite("CreamOpen") });
            // Spray and NasalSpray both use the Spray trigger. The particles field takes the first
            // ParticleSystem under obj, which is the one f_Particles has just made.
            case C_Enums.Item.Spray: return f_Set(obj.AddComponent<C_SprayEffect>(), "mh_objThisAnimator", f_Particles(item, obj, "Spray"), "mh_objThisParticles", obj.GetComponentsInChildren<ParticleSystem>()[0]);
            case C_Enums.Item.NasalSpray: return f_Set(obj.AddComponent<C_NasalSprayEffect>(), "mh_objThisAnimator", f_Particles(item, obj, "Spray"), "mh_objThisParticles", obj.GetComponentsInChildren<ParticleSystem>()[0]);
            case C_Enums.Item.Mixture: return f_Set(obj.AddComponent<C_MixtureEffect>(), "mh_objThisAnimator", f_EffectSound(item, obj.transform, "open"));
            case C_Enums.Item.Syringe: return f_Set(obj.AddComponent<C_SyringeEffect>(), "mh_objThisAnimator", f_Add<Animator>("SyringeAnimator", obj.transform, 0, 0));
        }
        // Items without a case get the base C_InstrumentEffect.
        return obj.AddComponent<C_InstrumentEffect>();
    }

    Animator f_Particles(C_Enums.Item item, GameObject obj, string trigger)
    {
        // The animator lives on its own child. m_events maps the trigger name to the method to
        // call, here f_PlayParticle, and the drops system is a child of the animator's object.
        GameObject anim = f_Obj(item + "Animator", obj.transform, 0, 0);
        Animator animator = anim.AddComponent<Animator>();
        animator.m_events[trigger] = "f_PlayParticle";
        f_Set(anim.AddComponent<C_AnimationTriggerParticles>(), "me_itemType", item, "mh_objParticleDrops", f_Add<ParticleSystem>(item + "Drops", anim.transform, 0, 0));
        return animator;
    }

    public static Animator f_EffectSound(C_Enums.Item item, Transform parent, string trigger)
    {
        // Public and static because C_ExampleOffice also uses it for the thermometer, syringes and
        // tweezers; the trigger maps to f_PlaySoundEffect, and the receiver gets the item through
        // me_itemType.
        GameObject anim = f_Obj(item + "Animator", parent, 0, 0);
        Animator animator = anim.AddComponent<Animator>();
        animator.m_events[trigger] = "f_PlaySoundEffect";
        f_Set(anim.AddComponent<C_AnimationEffectSound>(), "me_itemType", item);
        return animator;
    }

    // ---------------------------------------------------------------- Scenes

    Animator[] f_Animators(string prefix, Transform parent, int count)
    {
        Animator[] animators = new Animator[count];
        // Animators are spaced one unit apart starting at x -1.5, along y -0.8.
        for (int i = 0; i < count; i++) animators[i] = f_Add<Animator>(prefix + "_" + i, parent, -1.5f + i, -0.8f);
        return animators;
    }

    C_ScrollBg f_Scroll(string name, Transform root)
    {
        // The scroll sits at z 4, in front of the background at z 5, and moves its tiles child
        // left at speed 0.1 with a tile size of 3.6.
        C_ScrollBg scroll = f_Add<C_ScrollBg>(name, root, 0, 0, 4);
        Transform bg = f_Add<WidthAuto>(name + "Tiles", scroll.transform, 0, 0).transform;
        return f_Set(scroll, "mh_objBgTrans", bg, "m_tileSize", 3.6f, "me_direction", C_Enums.Direction.left, "m_speed", 0.1f, "m_isLocal", true);
    }

    C_SceneMainMenu f_BuildMainMenu(C_Audio audio)
    {
        Transform root;
        C_SceneMainMenu scene = f_Scene<C_SceneMainMenu>(C_Enums.SceneType.MainMenu, out root);
        // The ambulance starts at its left edge point; the two edges are at x -2 and 2 on its
        // line.
        C_AmbulanceVehicle ambulance = f_Add<C_AmbulanceVehicle>("Ambulance", root, -2f, -0.6f);
        Transform[] edges = { f_Obj("AmbulanceEdge_0", root, -2f, -0.6f).transform, f_Obj("AmbulanceEdge_1", root, 2f, -0.6f).transform };
        f_Fill(f_Set(ambulance, "mh_ThisTransform", ambulance.transform, "mmh_EdgePoints", edges, "m_speed", 0.8f));
        // This one audio source is given to the ambulance as its audio transform and is also
        // listed as the main menu's environment sound.
        AudioSource ambulanceAudio = f_Add<AudioSource>("AmbulanceAudio", root, 0, 0);
        f_Set(ambulance, "mh_objAmbulanceAudio", ambulanceAudio.transform);
        f_Set(audio, "au_soundsEnvironmentMainMenu", new[] { ambulanceAudio });
        // Brushes, grass and roses get 2, 3 and 2 animators.
        return f_Set(scene, "mc_ScrollSky", f_Scroll("SkyScroll", root), "mc_DoorHospital", f_Fill(f_Add<C_DoorsHospital>("HospitalDoors", root, 0, -0.2f)),
            "mc_AmbulanceVehicle", ambulance, "mc_BrushesAnimation", f_Set(f_Add<C_BrushesAnimation>("Brushes", root, 0, 0), "mmh_objBrushesAnimators", f_Animators("brush", root, 2)),
            "mc_GrassAnimation", f_Set(f_Add<C_GrassAnimation>("Grass", root, 0, 0), "mmh_objGrassAnimators", f_Animators("grass", root, 3)),
            "mc_RoseAnimation", f_Set(f_Add<C_RoseAnimation>("Roses", root, 0, 0), "mmh_objRoseAnimators", f_Animators("rose", root, 2)));
    }

    C_SceneWaitingRoom f_BuildWaitingRoom(C_Audio audio)
    {
        Transform root;
        C_SceneWaitingRoom scene = f_Scene<C_SceneWaitingRoom>(C_Enums.SceneType.WaitingRoom, out root);
        C_WallClock clock = f_Fill(f_Set(f_Add<C_WallClock>("WallClock", root, 0.5f, 0.6f), "m_secondsPerDay", 60f));
        // The door stands at the left end, x -2.3, matching the office position below. Its
        // animator and signal renderer are set after f_Fill, so these are the values kept.
        mc_Door = f_Fill(f_Add<C_WaitingRoomDoor>("OfficeDoor", root, -2.3f, 0));
        f_Set(mc_Door, "mh_objThisAnimator", mc_Door.gameObject.AddComponent<Animator>(), "mh_objSoorSignalSprRend", f_Add<SpriteRenderer>("DoorSignal", mc_Door.transform, 0, 0.6f));
        C_Chair[] chairs = new C_Chair[3];
        // Three chairs on the right, at x 1.6, 2.1 and 2.6.
        for (int i = 0; i < 3; i++) chairs[i] = f_Fill(f_Add<C_Chair>("Chair_" + i, root, 1.6f + 0.5f * i, -0.5f));
        C_ChairsContainer chairsContainer = f_Set(f_Add<C_ChairsContainer>("Chairs", root, 0, 0), "mmc_Chairs", chairs);
        // The camera is bounded by scene borders at x -3 and 3, and it reads the main camera's two
        // border children.
        C_WaitingRoomCamera camera = f_Set(f_Add<C_WaitingRoomCamera>("WaitingRoomCamera", root, 0, 0),
            "mh_objSceneBorderLeft", f_Obj("SceneBorderLeft", root, -3f, 0).transform, "mh_objSceneBorderRight", f_Obj("SceneBorderRight", root, 3f, 0).transform,
            "mh_objCameraBorderLeft", mh_Camera.transform.GetChild(0), "mh_objCameraBorderRight", mh_Camera.transform.GetChild(1));
        C_CharactersWaitingRoom characters = f_Set(f_Add<C_CharactersWaitingRoom>("CharactersWaitingRoom", root, 0, 0), "mc_ChairsContainer", chairsContainer);
        // Animals walk to this point at the door, at z -3 like the animals themselves.
        Transform officePosition = f_Obj("OfficePosition", root, -2.3f, -0.55f, -3f).transform;
        // The shared animator prefab is parked at (50, 50), far outside the view.
        Animator prefab = f_Add<Animator>("AnimalAnimatorPrefab", null, 50, 50);
        // types[i] is paired with (C_Enums.Animal)i in the loop below.
        Type[] types = { typeof(C_AnimalPinguinWaitingRoom), typeof(C_AnimalLionWaitingRoom), typeof(C_AnimalHippoWaitingRoom), typeof(C_AnimalGiraffeWaitingRoom), typeof(C_AnimalCrocodileWaitingRoom) };
        List<AudioSource> sources = new List<AudioSource>();
        for (int i = 0; i < 5; i++)
        {
            // Each animal starts at x 5, beyond the right scene border at 3.
            GameObject obj = f_Obj("Waiting" + (C_Enums.Animal)i, characters.transform, 5f, 0, -3f);
            C_Animal animal = (C_Animal)obj.AddComponent(types[i]);
            f_Fill(f_Set(animal, "me_animal", (C_Enums.Animal)i, "mh_objThis", obj, "mh_objThisTransf", obj.transform, "mh_collider", f_Box(obj, 0.4f, 0.5f),
                "m_movingSpeed", 2f, "mh_objOfficePositionTrans", officePosition, "mc_WaitingRoomCamera", camera, "mc_WaitingRoomDoor", mc_Door,
                "mc_CharactersWaitingRoom", characters, "mh_objAnimatorPref", prefab));
            // Read after f_Fill, so a source that f_Fill created for an empty field is included;
            // these sources go to C_Audio.
            sources.Add((AudioSource)f_Get(animal, "mh_objThisAudio"));
            mmc_WaitingAnimals[i] = animal;
        }
        f_Set(characters, "mmc_Animals", mmc_WaitingAnimals);
        f_Set(audio, "au_soundsWaitingRoomAnimals", sources.ToArray());
        return f_Set(scene, "mc_WallClock", clock, "mc_WaitingRoomDoor", mc_Door, "mc_CharactersWaitingRoom", characters,
            "mc_ChairsContainer", chairsContainer, "mc_WaitingRoomCamera", camera);
    }

    C_SceneOffice f_BuildOffice()
    {
        Transform root;
        C_SceneOffice scene = f_Scene<C_SceneOffice>(C_Enums.SceneType.Office, out root);
        // The office builder works under a CharactersOffice root, and C_CharactersOffice is added
        // to that same root with the builder's animals.
        C_ExampleOffice office = new C_ExampleOffice(this, f_Obj("CharactersOffice", root, 0, 0).transform);
        mmc_OfficeAnimals = office.mmc_Animals;
        C_CharactersOffice characters = f_Set(office.mh_root.gameObject.AddComponent<C_CharactersOffice>(), "mmc_Animals", mmc_OfficeAnimals);
        return f_Set(scene, "mc_CharactersOffice", characters);
    }

    C_SceneDayNight f_BuildDayNight()
    {
        Transform root;
        C_SceneDayNight scene = f_Scene<C_SceneDayNight>(C_Enums.SceneType.DayNight, out root);
        C_NightStar[] stars = new C_NightStar[5];
        for (int i = 0; i < 5; i++)
        {
            // Five stars from x -1.5 in steps of 0.7, ending at 1.3, at z 3.
            stars[i] = f_Add<C_NightStar>("Star_" + i, root, -1.5f + 0.7f * i, 0.6f, 3);
            f_Fill(f_Set(stars[i], "mh_objThisTransf", stars[i].transform, "m_showSpeed", 1f));
        }
        // Depth from back to front: background at 5, sky at 4.5, hills scroll and moon at 4, stars
        // at 3.
        return f_Set(scene, "mc_ScrollBg", f_Scroll("HillsScroll", root), "mc_StarsContainer", f_Set(f_Add<C_StarsContainer>("Stars", root, 0, 0), "mmc_NightStars", stars),
            "mc_SkyDayNight", f_Fill(f_Set(f_Add<C_SkyDayNight>("Sky", root, 0, 0, 4.5f), "m_changeSpeed", 0.5f)),
            "mc_NightMoon", f_Moon(root), "m_cutSceneTimer", 12f);
    }

    static C_NightMoon f_Moon(Transform root)
    {
        C_NightMoon moon = f_Add<C_NightMoon>("Moon", root, 1.2f, 0.5f, 4);
        return f_Set(moon, "mh_objThisAnimator", moon.gameObject.AddComponent<Animator>());
    }
}
