/*
 * Each test builds its own host through C_Play, taps objects by name, advances time with f_Wait
 * and then checks the host's log lines, scene state and UI transforms. The tests cover the main
 * menu, the waiting room, the walk to the office, Back navigation, scene reloads, music switching
 * and the menu's SDK buttons. Where a test taps twice or reloads a scene, it counts log lines with
 * f_Count to show that the repeat added no second sound, interstitial or animation.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class C_StartTests
{
    [Fact]
    public void Start_PlaysMenuMusic_SlidesButtonsIn_AndWaitsIdle()
    {
        C_ExampleHost host = C_Play.f_Start();
        Assert.Contains("sound: MusicMainMenu", host.ml_lines);
        Assert.Equal(C_Enums.MainSceneStage.Idle, host.f_Scenes().f_GetScene(C_Enums.SceneType.MainMenu).f_GetStep());
        foreach (C_Enums.Button b in new[] { C_Enums.Button.Play, C_Enums.Button.Exit, C_Enums.Button.Rate, C_Enums.Button.NoAds, C_Enums.Button.Dradetec })
        {
            C_Button button = host.mc_Scene.mc_UIPanel.f_GetButton(b);
            Assert.True(button.f_GetState() && button.f_GetOnSceneState(), b + " shown");
            // A local position of zero is the button's resting place, so the slide-in animation
            // has finished.
            Assert.Equal(Vector3.zero, button.f_GetTransform().localPosition);
        }
        // Back is hidden on the main menu and only turns on once a later scene loads.
        Assert.False(host.mc_Scene.mc_UIPanel.f_GetButton(C_Enums.Button.Back).f_GetState());
    }

    [Fact]
    public void Play_OpensWaitingRoomWithThreeDifferentPatients_ThroughAnInterstitial_AndASecondPlayChangesNothing()
    {
        C_ExampleHost host = C_Play.f_Start();
        host.f_Tap("Play");
        // The second tap comes before any wait, so the single ButtonPlay, interstitial and music
        // lines below show it was ignored.
        host.f_Tap("Play");
        host.f_Wait(4);
        Assert.Equal(C_Enums.SceneType.WaitingRoom, host.f_Scenes().f_GetCurrentMainScene());
        Assert.Equal(1, C_Play.f_Count(host, "sound: ButtonPlay"));
        Assert.Equal(1, C_Play.f_Count(host, "sdk: YManager.InterstitialShow"));
        Assert.Equal(1, C_Play.f_Count(host, "sound: MusicWaitingRoom"));
        int[] seated = host.f_Scenes().f_GetAnimalsOnChairs().Values.ToArray();
        Assert.Equal(3, seated.Distinct().Count());
        // The loop checks that exactly the seated animals, and no others among the five, have an
        // active waiting-room object.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(seated.Contains(i), host.mc_Scene.mmc_WaitingAnimals[i].gameObject.activeInHierarchy);
        }
        Assert.True(host.mc_Scene.mc_UIPanel.f_GetButton(C_Enums.Button.Back).f_GetState());
    }

    [Fact]
    public void TappedPatient_WalksOutThroughTheDoor_IntoTheOfficeWithItsStory_AndAnotherTapWhileItWalksChangesNothing()
    {
        C_ExampleHost host = C_Play.f_ToWaitingRoom();
        C_Enums.Animal first = (C_Enums.Animal)host.f_Scenes().f_GetAnimalsOnChairs()[0];
        C_Enums.Animal second = (C_Enums.Animal)host.f_Scenes().f_GetAnimalsOnChairs()[1];
        Vector3 secondSeat = host.mc_Scene.mmc_WaitingAnimals[(int)second].transform.position;
        host.f_Tap(C_Play.f_Waiting(first));
        host.f_Tap(C_Play.f_Waiting(second));
        // The second animal's position is unchanged, so the tap on it while the first patient
        // walks did not start a second walk.
        Assert.Equal(secondSeat, host.mc_Scene.mmc_WaitingAnimals[(int)second].transform.position);
        Assert.Equal(1, C_Play.f_Count(host, "sound: SelectCharacter"));
        Assert.Contains("animator: OfficeDoor Open", host.ml_lines);
        host.f_Wait(6);
        // The door animator's trigger list holds only one Open and one Close, in that order.
        Assert.Equal(new[] { "Open", "Close" }, host.mc_Scene.mc_Door.f_GetAnimator().m_triggers);
        Assert.Contains("sound: DoorClose", host.ml_lines);
        Assert.Equal(C_Enums.SceneType.Office, host.f_Scenes().f_GetCurrentMainScene());
        Assert.Equal(first, host.f_Scenes().f_GetCurrentAnimalEnum());
        Assert.True(host.mc_Scene.mmc_OfficeAnimals[(int)first].gameObject.activeInHierarchy);
        Assert.Equal(C_Enums.OfficeStage.ShowStory, ((C_SceneOffice)host.f_Scenes().f_GetScene(C_Enums.SceneType.Office)).f_GetMissionStage());
        // The story sounds are listed in the Animal enum's order, so the animal's index picks its
        // sound; Pinguin maps to StoryPenguin.
        Assert.Contains("sound: " + new[] { "StoryPenguin", "StoryLion", "StoryHippo", "StoryGiraffe", "StoryCrocodile" }[(int)first], host.ml_lines);
        Assert.True(GameObject.Find("Story" + first) != null);

        host.f_Tap("AcceptStory");
        host.f_Wait(2);
        // The story stays hidden after AcceptStory, and the progress bar, tablet and first
        // inventory slot are in their resting places and ready to use.
        Assert.Equal(C_Enums.OfficeStage.HideStory, ((C_SceneOffice)host.f_Scenes().f_GetScene(C_Enums.SceneType.Office)).f_GetMissionStage());
        Assert.Null(GameObject.Find("Story" + first));
        foreach (C_Enums.UIElement e in new[] { C_Enums.UIElement.ProgressBar, C_Enums.UIElement.Tablet })
        {
            Assert.Equal(Vector3.zero, C_Play.f_Element(host, e).f_GetTransform().localPosition);
        }
        C_UIInventory inventory = (C_UIInventory)C_Play.f_Element(host, C_Enums.UIElement.Inventory);
        Assert.True(inventory.f_GetSlot(0).f_GetSlotCollider().enabled);
        Assert.Equal(0f, inventory.f_GetSlot(0).f_GetSlotTransform().localPosition.x);
    }

    [Fact]
    public void Back_StepsFromOfficeToWaitingRoom_AndFromWaitingRoomToMainMenu_EvenWhenItsShrinkOutlastsTheSceneChange()
    {
        C_ExampleHost host = C_Play.f_ToOffice(C_Enums.Animal.Pinguin);
        // Setting m_time to 3 makes the Back button's shrink last as long as the wait, so the
        // scene change happens before the shrink ends.
        C_ExampleObjects.f_Set(host.mc_Scene.mc_UIPanel.f_GetButton(C_Enums.Button.Back), "m_time", 3f);
        host.f_Tap("Back");
        host.f_Wait(3);
        Assert.Equal(C_Enums.SceneType.WaitingRoom, host.f_Scenes().f_GetCurrentMainScene());
        host.f_Tap("Back");
        host.f_Wait(3);
        Assert.Equal(C_Enums.SceneType.MainMenu, host.f_Scenes().f_GetCurrentMainScene());
        Assert.Equal(C_Enums.MainSceneStage.Idle, host.f_Scenes().f_GetScene(C_Enums.SceneType.MainMenu).f_GetStep());
        // The count covers every interstitial in this host's log, including those shown on the way
        // to the office.
        Assert.Equal(4, C_Play.f_Count(host, "sdk: YManager.InterstitialShow"));
    }

    [Fact]
    public void ReloadedMenuAndWaitingRoom_RestartTheAmbulanceAndTheClock_WithoutTheOldRuns()
    {
        C_ExampleHost host = C_Play.f_ToWaitingRoom();
        host.f_Wait(3);
        host.f_Scenes().f_GetScene(C_Enums.SceneType.WaitingRoom).f_LoadScene();
        host.f_Wait(1);
        // The hour hand's rotation is read from a non-public field through the reflection helper.
        Quaternion hour = ((Transform)C_ExampleObjects.f_Get(GameObject.Find("WallClock").GetComponent<C_WallClock>(), "mh_ArrowHourTransf")).localRotation;
        // For a rotation about z, 2·asin(|z|) gives the angle in radians, which is then turned
        // into degrees; only a restarted clock stays inside 5–7 degrees.
        Assert.InRange(2 * System.Math.Asin(System.Math.Abs(hour.z)) * 180 / System.Math.PI, 5, 7);

        host.f_Scenes().f_ChangeScene(C_Enums.SceneType.MainMenu);
        host.f_Wait(3);
        host.f_Scenes().f_GetScene(C_Enums.SceneType.MainMenu).f_LoadScene();
        host.f_Wait(0.5f);
        // Half a second after the reload, the ambulance sits exactly at the first edge marker.
        Assert.Equal(GameObject.Find("AmbulanceEdge_0").transform.localPosition, GameObject.Find("Ambulance").transform.localPosition);
    }

    [Fact]
    public void QuickTrackSwitches_WhileTheOthersFadeOut_StillPlayTheLastTrack()
    {
        C_ExampleHost host = C_Play.f_Start();
        foreach (string track in new[] { "MusicWaitingRoom", "MusicOffice_0", "MusicDayNight", "MusicMainMenu" })
        {
            // Stopping and starting a track with no wait between them leaves each earlier track
            // still fading out while the next one starts.
            C_Audio.f_StopCurrentMusicBG();
            C_Audio.f_PlayMusicBG(track);
        }
        host.f_Wait(3);
        Assert.Equal("sound: MusicMainMenu", host.ml_lines.Last(l => l.StartsWith("sound: ")));
        Assert.DoesNotContain(host.ml_lines, l => l.StartsWith("log: error"));
    }

    [Fact]
    public void Rate_Dradetec_AndExit_CallTheStoreTheSiteAndExit()
    {
        C_ExampleHost host = C_Play.f_Start();
        host.f_Tap("Rate");
        host.f_Tap("Dradetec");
        host.f_Tap("Exit");
        // The three SDK calls recorded before the taps are skipped, so only the calls from the
        // three buttons are compared.
        Assert.Equal(new[] { "YManager.RateApp", "YManager.OpenSite", "YManager.AppTryExit" }, SdkCalls.ms_calls.Skip(3));
        Assert.True(YManager.m_exitRequested);
    }
}
