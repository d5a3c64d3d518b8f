/*
 * Drives the game through a host and checks its log of text lines, whose prefixes include "scene:
 * ", "sound: ", "animator: " and "status: ". The first test starts from day.txt and checks the
 * order of scenes and sounds through five cures, the night and the next day, then the waiting-room
 * chairs. The second reloads the night scene 3.5 s in and checks that the sky's night layer and
 * the star named Star_0 are transparent again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class C_DayTests
{
    [Fact]
    public void FiveCures_LeadThroughNightToANewDay_AndTheChairFreedAfterTheThirdCureStaysEmpty()
    {
        C_ExampleHost host = C_Files.f_Play("day.txt");
        string[] scenes = host.ml_lines.Where(l => l.StartsWith("scene: ")).ToArray();
        Assert.Equal(new[] { "scene: Office", "scene: WaitingRoom" }, scenes.Skip(2).Take(2));
        Assert.Equal(5, host.ml_lines.Count(l => l.StartsWith("sound: Happy")));
        // night is the first "scene: DayNight" line and must follow the last "sound: Happy"; after
        // keeps the log from there on, so the sound and animator order below is checked only from
        // the night onward.
        int night = System.Array.IndexOf(host.ml_lines.ToArray(), "scene: DayNight");
        Assert.True(night > host.ml_lines.FindLastIndex(l => l.StartsWith("sound: Happy")));
        string[] after = host.ml_lines.Skip(night).ToArray();
        Assert.True(System.Array.IndexOf(after, "sound: NightGrigs") < System.Array.IndexOf(after, "animator: Moon show"));
        Assert.True(System.Array.IndexOf(after, "animator: Moon show") < System.Array.IndexOf(after, "sound: DayBirds"));
        Assert.Equal("scene: WaitingRoom", after.Last(l => l.StartsWith("scene: ")));

        Assert.Equal(C_Enums.SceneType.WaitingRoom, host.f_Scenes().f_GetCurrentMainScene());
        Assert.Empty(host.f_Scenes().f_GetCuredAnimals());
        int[] seated = host.f_Scenes().f_GetAnimalsOnChairs().Values.ToArray();
        Assert.Equal(3, seated.Where(a => a >= 0).Distinct().Count());
        Assert.All(seated, a => Assert.True(host.mc_Scene.mmc_WaitingAnimals[a].gameObject.activeInHierarchy));

        string third = host.ml_lines.First(l => l.StartsWith("status: scene=WaitingRoom") && l.Contains("cured=3"));
        // Counts '-' from "chairs=" to the end of the line: one in the first WaitingRoom status
        // with cured=3, two in the first with cured=4.
        Assert.Equal(1, third.Substring(third.IndexOf("chairs=")).Count(c => c == '-'));
        string fourth = host.ml_lines.First(l => l.StartsWith("status: scene=WaitingRoom") && l.Contains("cured=4"));
        Assert.Equal(2, fourth.Substring(fourth.IndexOf("chairs=")).Count(c => c == '-'));
    }

    [Fact]
    public void ReloadedNight_StartsAgainFromADaySky_WithoutTheOldFades()
    {
        C_ExampleHost host = C_Play.f_Start();
        host.f_Scenes().f_ChangeScene(C_Enums.SceneType.DayNight);
        host.f_Wait(3.5f);
        host.f_Scenes().f_GetScene(C_Enums.SceneType.DayNight).f_LoadScene();
        host.f_Wait(1);
        Assert.Equal(0f, ((SpriteRenderer)C_ExampleObjects.f_Get(GameObject.Find("Sky").GetComponent<C_SkyDayNight>(), "mh_SkyNight")).color.a);
        Assert.Equal(0f, ((SpriteRenderer)C_ExampleObjects.f_Get(GameObject.Find("Star_0").GetComponent<C_NightStar>(), "mh_objThisSprRend")).color.a);
    }
}
