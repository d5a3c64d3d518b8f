/*
 * Drives the office through the host. Some tests play one file per animal and check its sounds,
 * particles and cure. Others give wrong input to a penguin: a wrong inventory slot, or a tool
 * dropped where it is not accepted. The hold tests set tool timers to two seconds and check that
 * holding a tool over a wound that long finishes its step, judged by the log lines and by objects
 * found by name.
 */
using UnityEngine;
using Xunit;

public class C_OfficeTests
{
    [Fact]
    public void Penguin_IsCuredInSixSteps_AndItsChairGetsANewPatient()
    {
        C_ExampleHost host = C_Files.f_Play("penguin.txt");
        Assert.Contains("sound: FanPickUp", host.ml_lines);
        Assert.Contains("sound: NasalSprayUse", host.ml_lines);
        Assert.Contains("particles: NasalSprayDrops", host.ml_lines);
        Assert.Equal(6, C_Play.f_Count(host, "sound: TabletCheck"));
        C_Files.f_AssertCured(host, C_Enums.Animal.Pinguin, 1);
    }

    [Fact]
    public void Lion_IsCuredInSixSteps_AndItsChairGetsANewPatient()
    {
        C_ExampleHost host = C_Files.f_Play("lion.txt");
        Assert.Contains("sound: SprayUse", host.ml_lines);
        Assert.Contains("particles: SprayDrops", host.ml_lines);
        Assert.Equal(4, C_Play.f_Count(host, "sound: Microbe"));
        Assert.Equal(3, C_Play.f_Count(host, "sound: BoneFragmentPutDown"));
        Assert.Equal(6, C_Play.f_Count(host, "sound: TabletCheck"));
        C_Files.f_AssertCured(host, C_Enums.Animal.Lion, 0);
    }

    [Fact]
    public void WrongInventorySlot_ShakesTheRightOne_AndChangesNothing()
    {
        C_ExampleHost host = C_Play.f_ToOffice(C_Enums.Animal.Pinguin);
        C_UIInventory inventory = (C_UIInventory)C_Play.f_Element(host, C_Enums.UIElement.Inventory);
        // Slot 1 is tapped while the instrument step is 0; the checks expect slot 0 to shake and
        // nothing else to change.
        host.f_Tap("InventorySlot_1");
        host.f_Wait(0.1f);
        Assert.Contains("sound: WrongInventorySlot", host.ml_lines);
        // Read 0.1 s after the tap, while slot 0's item is moving, so any x other than 0 passes.
        Assert.NotEqual(0f, ((Transform)C_ExampleObjects.f_Get(inventory.f_GetSlot(0), "mh_objItemTransform")).localPosition.x);
        host.f_Wait(1);
        Assert.DoesNotContain("sound: InventorySlotClick", host.ml_lines);
        Assert.Equal(0, host.f_Scenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep());
        // A second later no click was played, the step is still 0 and slot 1's collider still
        // takes taps.
        Assert.True(inventory.f_GetSlot(1).f_GetSlotCollider().enabled);
    }

    [Fact]
    public void ToolDroppedWhereItIsNotAccepted_FliesBack_AndCanBePickedAgain()
    {
        C_ExampleHost host = C_Play.f_ToOffice(C_Enums.Animal.Pinguin);
        // The fan is held half a second over the nose, then given a second to fly back to local
        // zero with its collider on again.
        C_Play.f_Hold(host, 0, "Fan", "PinguinNose", 0.5f);
        host.f_Wait(1);
        Transform fan = GameObject.Find("Fan").transform;
        Assert.Equal(Vector3.zero, fan.localPosition);
        Assert.True(fan.GetComponent<Collider2D>().enabled);
        Assert.Equal(0f, ((C_UIProgressBar)C_Play.f_Element(host, C_Enums.UIElement.ProgressBar)).f_GetCurrentValue());
        // Dragging the same fan onto the wound counts a second FanPickUp and moves the bar from 0
        // to 0.5.
        host.f_Drag("Fan", "PinguinWound_0", 1.2f);
        Assert.Equal(2, C_Play.f_Count(host, "sound: FanPickUp"));
        Assert.Equal(0.5f, ((C_UIProgressBar)C_Play.f_Element(host, C_Enums.UIElement.ProgressBar)).f_GetCurrentValue());
    }
}

public class C_OfficeMoreTests
{
    [Fact]
    public void Hippo_IsCuredInSixSteps_WithItsToolsSoundsAndParticles()
    {
        C_ExampleHost host = C_Files.f_Play("hippo.txt");
        Assert.Contains("sound: ThermometerSmileAngry", host.ml_lines);
        Assert.Contains("sound: MixtureDrop", host.ml_lines);
        Assert.Contains("particles: SprayDrops", host.ml_lines);
        Assert.Contains("animator: MixtureAnimator close", host.ml_lines);
        C_Files.f_AssertCured(host, C_Enums.Animal.Hippo, 2);
    }

    [Fact]
    public void Giraffe_IsCuredInSixSteps_WithTheSyringeSound()
    {
        C_ExampleHost host = C_Files.f_Play("giraffe.txt");
        Assert.Equal(3, C_Play.f_Count(host, "sound: SyringeUse"));
        Assert.Contains("sound: SplintPutOn", host.ml_lines);
        C_Files.f_AssertCured(host, C_Enums.Animal.Giraffe, 1);
    }

    [Fact]
    public void Crocodile_IsCuredInSixSteps_WithTweezersSyringeAndSpraySounds()
    {
        C_ExampleHost host = C_Files.f_Play("crocodile.txt");
        Assert.Equal(4, C_Play.f_Count(host, "sound: TweezersUse"));
        Assert.Equal(4, C_Play.f_Count(host, "sound: SyringeUse"));
        Assert.Equal(4, C_Play.f_Count(host, "sound: SprayUse"));
        C_Files.f_AssertCured(host, C_Enums.Animal.Crocodile, 2);
    }
}

public class C_HoldTests
{
    /// <summary>
    /// Finds the component on the object of that name, sets its named timer to 2 s and hands the
    /// component back.
    /// </summary>
    static T f_Timed<T>(string name, string timer) where T : Component
    {
        return C_ExampleObjects.f_Set(GameObject.Find(name).GetComponent<T>(), timer, 2f);
    }

    [Fact]
    public void PenguinTools_HeldForTheirTimerOfTwoSeconds_MeltCleanAndLetGoOfThePatch()
    {
        C_ExampleHost host = C_Files.f_Play("penguin.txt", "# 1.");
        C_WoundPinguin wound = f_Timed<C_WoundPinguin>("PinguinWound_0", "m_fanTimer");
        C_ExampleObjects.f_Set(wound, "m_cottonTimer", 2f, "m_patchTimer", 2f);
        string[] tools = { "Fan", "Cotton" };
        for (int step = 0; step < 2; step++)
        {
            // Each tool is held 2.2 s, just past its 2 s timer, so that step's progress must read
            // 1; the tool is then dragged to the other wound before the next step.
            C_Play.f_Hold(host, step, tools[step], "PinguinWound_0", 2.2f);
            Assert.Equal(1f, wound.f_GetProgressValue(step));
            host.f_Wait(0.5f);
            host.f_Drag(tools[step], "PinguinWound_1", 1.2f);
            host.f_Wait(1.5f);
        }
        // putOn keeps only the first PatchPutOn time. With Time.time at 10, start is 11 and the
        // sound must play between 13 and 13.5; if it never plays, putOn stays 0 and the range
        // check fails.
        float start = Time.time + 1, putOn = 0;
        System.Action<AudioSource> played = a => { if (putOn == 0 && a.clip.name == "PatchPutOn") putOn = Time.time; };
        AudioSource.Played += played;
        C_Play.f_Hold(host, 2, "Patch", "PinguinWound_0", 3f);
        // Removed before the assertion, so the static event stops calling this handler in later
        // tests.
        AudioSource.Played -= played;
        Assert.InRange(putOn - start, 2f, 2.5f);
    }

    [Fact]
    public void LionNeedle_AndCrocodileTowel_HeldForTheirTimerOfTwoSeconds_FinishTheirWork()
    {
        C_ExampleHost host = C_Files.f_Play("lion.txt", "# 4.");
        C_WoundLion wound = f_Timed<C_WoundLion>("LionWound_0", "m_needleTimer");
        C_Play.f_Hold(host, 3, "Needle", "LionWound_0", 2.2f);
        Assert.Equal(1f, wound.f_GetProgressValue(3));

        // A new run from crocodile.txt replaces the lion one, and the towel's timer is set to 2 s
        // the same way.
        host = C_Files.f_Play("crocodile.txt", "# 2.");
        C_DirtCrocodile dirt = f_Timed<C_DirtCrocodile>("CrocodileDirt_0", "m_towelTimer");
        C_Play.f_Hold(host, 1, "Towel", "CrocodileDirt_0", 2.2f);
        Assert.Equal(1f, dirt.f_GetProgressValue(1));
    }
}
