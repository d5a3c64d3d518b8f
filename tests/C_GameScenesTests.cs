using System.Linq;
using UnityEngine;
using Xunit;

public class C_GameScenesTests
{
    [Fact]
    public void f_SetChairs_SeatsThreeDifferentAnimalsOutOfFive()
    {
        PlayerLoop.Reset();
        C_GameScenes scenes = new GameObject("GameScenes").AddComponent<C_GameScenes>();
        for (int run = 0; run < 20; run++)
        {
            scenes.f_SetChairs();
            int[] seated = Enumerable.Range(0, 3).Select(i => scenes.f_GetAnimalsOnChairs()[i]).ToArray();
            Assert.Equal(3, seated.Distinct().Count());
            Assert.All(seated, a => Assert.InRange(a, 0, 4));
            Assert.Equal(seated, scenes.f_GetAnimalsUsed());
            Assert.Empty(scenes.f_GetCuredAnimals());
        }
    }
}
