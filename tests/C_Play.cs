using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through example/'s host and plays it as a player would.</summary>
public static class C_Play
{
    public static C_ExampleHost f_Start(int seed = 1)
    {
        C_ExampleHost host = new C_ExampleHost(null, seed);
        host.f_Wait(2);
        return host;
    }

    public static C_ExampleHost f_ToWaitingRoom(int seed = 1)
    {
        C_ExampleHost host = f_Start(seed);
        host.f_Tap("Play");
        host.f_Wait(4);
        Assert.Equal(C_Enums.SceneType.WaitingRoom, host.f_Scenes().f_GetCurrentMainScene());
        return host;
    }

    public static string f_Waiting(C_Enums.Animal animal) { return "Waiting" + animal; }

    /// <summary>Taps the patient on chair 0, waits for the office, and accepts the story.</summary>
    public static C_ExampleHost f_ToOffice(C_Enums.Animal animal)
    {
        for (int seed = 1; ; seed++)
        {
            C_ExampleHost host = f_ToWaitingRoom(seed);
            if (!host.f_Scenes().f_GetAnimalsOnChairs().Values.Contains((int)animal)) continue;
            host.f_Tap(f_Waiting(animal));
            host.f_Wait(6);
            host.f_Tap("AcceptStory");
            host.f_Wait(2);
            return host;
        }
    }

    /// <summary>Takes the tool from its inventory slot and holds it on a wound, a dirt patch or the nose.</summary>
    public static void f_Hold(C_ExampleHost host, int slot, string tool, string on, float seconds)
    {
        host.f_Tap("InventorySlot_" + slot);
        host.f_Wait(1);
        host.f_Drag(tool, on, seconds);
    }

    public static int f_Count(C_ExampleHost host, string line) { return host.ml_lines.Count(l => l == line); }

    public static C_UIElement f_Element(C_ExampleHost host, C_Enums.UIElement element)
    {
        return host.mc_Scene.mc_UIPanel.f_GetElement(element);
    }
}

public static class C_Files
{
    /// <summary>Plays a committed command file from example/ through a fresh host, up to the first line that starts with the mark.</summary>
    public static C_ExampleHost f_Play(string file, string until = null)
    {
        string dir = System.AppContext.BaseDirectory;
        while (!System.IO.File.Exists(System.IO.Path.Combine(dir, "example", file))) dir = System.IO.Path.GetDirectoryName(dir);
        string[] lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(dir, "example", file));
        C_ExampleHost host = new C_ExampleHost();
        host.f_Play(new System.IO.StringReader(string.Join("\n", lines.TakeWhile(l => until == null || !l.StartsWith(until)))));
        Assert.DoesNotContain(host.ml_lines, l => l.StartsWith("error") || l.StartsWith("log: error"));
        return host;
    }

    /// <summary>The animal is counted as cured, play is back in the waiting room, and its chair has a new patient.</summary>
    public static void f_AssertCured(C_ExampleHost host, C_Enums.Animal animal, int chair)
    {
        Assert.Contains("sound: Happy" + (animal == C_Enums.Animal.Pinguin ? "Penguin" : animal.ToString()), host.ml_lines);
        Assert.Equal(new[] { (int)animal }, host.f_Scenes().f_GetCuredAnimals());
        Assert.Equal(C_Enums.SceneType.WaitingRoom, host.f_Scenes().f_GetCurrentMainScene());
        int[] seated = host.f_Scenes().f_GetAnimalsOnChairs().Values.ToArray();
        Assert.NotEqual((int)animal, seated[chair]);
        Assert.Equal(3, seated.Distinct().Count());
        Assert.True(host.mc_Scene.mmc_WaitingAnimals[seated[chair]].gameObject.activeInHierarchy);
        Assert.False(host.mc_Scene.mmc_WaitingAnimals[(int)animal].gameObject.activeInHierarchy);
    }
}
