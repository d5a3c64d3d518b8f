/*
 * Plays the night-passing cutscene between days. On start it resets and starts the moon, scrolling
 * background, stars and sky, then runs a timed sequence. At 2 s the sky darkens and the stars
 * appear; at 4 s the moon rises with a sound. At 8 s the sky brightens and the stars hide. At 10 s
 * new chair animals are rolled and the game changes to the waiting room.
 */
using UnityEngine;
using System.Collections;

public class C_SceneDayNight : C_Scene
{
    [SerializeField] private C_ScrollBg mc_ScrollBg;
    [SerializeField] private C_StarsContainer mc_StarsContainer;
    [SerializeField] private C_SkyDayNight mc_SkyDayNight;
    [SerializeField] private C_NightMoon mc_NightMoon;

    [SerializeField] private float m_cutSceneTimer = 0.0f;
    private IEnumerator m_cutScene;

    public override void f_LoadScene()
    {
        base.f_LoadScene();
    }

    public override void f_StartScene()
    {
        base.f_StartScene();
        // The coroutine's first action is a wait, so the component f_Start calls below run before
        // any sky or star change.
        f_PlayCutScene();

        mc_NightMoon.f_Start();
        mc_ScrollBg.f_StartLevel();
        mc_StarsContainer.f_Start();
        mc_SkyDayNight.f_Start();
    }

    public override void f_ResetScene()
    {
        base.f_ResetScene();
        mc_NightMoon.f_Reset();
        mc_ScrollBg.f_ResetLevel();
        mc_StarsContainer.f_Reset();
        mc_SkyDayNight.f_Reset();
    }

    private void f_PlayCutScene()
    {
        // Stopping a still-running sequence keeps a reload from running two timelines that would
        // each trigger a scene change.
        if (m_cutScene != null)
        {
            StopCoroutine(m_cutScene);
        }

        m_cutScene = cutScene();
        StartCoroutine(m_cutScene);
    }

    private IEnumerator cutScene()
    {
        yield return new WaitForSeconds(2.0f);

        // - Taivaan fade = heijasta.
        mc_SkyDayNight.f_ChangeSky(false);
        // Shows every star the container returns, the same set hidden again below.
        foreach(C_NightStar star in mc_StarsContainer.f_GetStars())
        {
            star.f_ShowStar(true);
        }

        yield return new WaitForSeconds(2.0f);

        // - Kuu nousee = heijasta.
        C_Audio.f_PlayFX("NightGrigs");
        mc_NightMoon.f_GetAnimator().SetTrigger("show");

        yield return new WaitForSeconds(4.0f);

        // - Taivaan fade ylos = heijasta.
        C_Audio.f_PlayFX("DayBirds");
        mc_SkyDayNight.f_ChangeSky(true);
        foreach (C_NightStar star in mc_StarsContainer.f_GetStars())
        {
            star.f_ShowStar(false);
        }

        yield return new WaitForSeconds(2.0f);

        m_cutScene = null;
        // Chairs are rolled before the change so the waiting room, loaded after the fade, sees the
        // new assignment with the cured list emptied.
        C_Core.f_GetGameScenes().f_SetChairs();
        C_Core.f_GetGameScenes().f_ChangeScene(C_Enums.SceneType.WaitingRoom);
    }
}
