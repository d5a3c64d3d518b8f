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

    public static int f_Count(C_ExampleHost host, string line) { return host.ml_lines.Count(l => l == line); }

    public static C_UIElement f_Element(C_ExampleHost host, C_Enums.UIElement element)
    {
        return host.mc_Scene.mc_UIPanel.f_GetElement(element);
    }
}
