/*
 * Runs the main menu scene. Starting it starts the sky scroll, the hospital door, the ambulance
 * and the plant animations, then enters the Intro stage. Resetting it sets the stage to None and
 * resets all of those components. Stages act through f_SetStage, which starts the button coroutine
 * for Intro and Ending and hands over to the waiting room for GoNext. The intro and ending
 * coroutines share the m_moveButtons handle, so starting one stops the other, and each ends by
 * advancing one stage in the enum's numeric order.
 */
using System.Collections;
using UnityEngine;

public class C_SceneMainMenu : C_Scene
{
    /// <summary>
    /// MainMenu Scene Components
    /// </summary>
    //Components
    [SerializeField]
    private C_ScrollBg mc_ScrollSky;
    [SerializeField]
    private C_DoorsHospital mc_DoorHospital;
    [SerializeField]
    private C_AmbulanceVehicle mc_AmbulanceVehicle;
    [SerializeField]
    private C_BrushesAnimation mc_BrushesAnimation;
    [SerializeField]
    private C_GrassAnimation mc_GrassAnimation;
    [SerializeField]
    private C_RoseAnimation mc_RoseAnimation;

    /// <summary>
    /// Current stage; f_SwitchToNextStep moves it by adding or subtracting one from its integer
    /// value.
    /// </summary>
    private C_Enums.MainSceneStage me_MainSceneStage;

    #region Coroutines
    /// <summary>
    /// Handle of whichever of the intro or ending coroutines started last, kept so that a new one,
    /// a reset or f_EndScene can stop it first.
    /// </summary>
    private IEnumerator m_moveButtons;
    #endregion

    /// <summary>
    /// MainMenu Methods
    /// </summary>

    public override void f_StartScene()
    {
        base.f_StartScene();

        //Start Components
        mc_ScrollSky.f_StartLevel();
        mc_DoorHospital.f_StartDoor();
        mc_AmbulanceVehicle.f_Start();
        mc_BrushesAnimation.f_Start();
        mc_GrassAnimation.f_Start();
        mc_RoseAnimation.f_Start();

        // Intro is entered last, so every component is already started when the buttons begin to
        // move.
        f_SwitchToStep(C_Enums.MainSceneStage.Intro);
    }

    public override void f_ResetScene()
    {
        base.f_ResetScene();

        // None matches no case in f_SetStage, so this only records the stage.
        f_SwitchToStep(C_Enums.MainSceneStage.None);

        // A button coroutine still running is stopped before its handle is cleared.
        if (m_moveButtons != null)
        {
            StopCoroutine(m_moveButtons);
        }
        m_moveButtons = null;

        mc_ScrollSky.f_ResetLevel();
        mc_DoorHospital.f_ResetDoor();
        mc_AmbulanceVehicle.f_Reset();
        mc_BrushesAnimation.f_Reset();
        mc_GrassAnimation.f_Reset();
        mc_RoseAnimation.f_Reset();
    }

    #region MainMenu Scene Stages

    public override void f_SwitchToStep(System.Enum step)
    {
        // The stage's action runs before the field is updated; this works because intro and
        // endScene both yield before calling f_SwitchToNextStep, which reads the field.
        f_SetStage((C_Enums.MainSceneStage)step);
        me_MainSceneStage = (C_Enums.MainSceneStage)step;
    }

    public override void f_SwitchToNextStep(bool update)
    {
        if (update)
        {
            // Example: from Intro the stage becomes whichever value follows it numerically; a
            // value outside the enum matches no case of f_SetStage and so does nothing.
            me_MainSceneStage = (C_Enums.MainSceneStage)((int)me_MainSceneStage + 1);
        }
        else
        {
            me_MainSceneStage = (C_Enums.MainSceneStage)((int)me_MainSceneStage - 1);
        }
        f_SetStage(me_MainSceneStage);
    }
    #endregion

    private void f_Intro()
    {
        if(m_moveButtons != null)
        {
            StopCoroutine(m_moveButtons);
        }
        m_moveButtons = intro();
        StartCoroutine(m_moveButtons);
    }
    private IEnumerator intro()
    {
        // All five buttons are snapped to their hide points first, so the intro always starts from
        // hidden even if an earlier ending was cut short.
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Play).f_GetTransform().position = C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Play).f_GetHidePoint().position;
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Exit).f_GetTransform().position = C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Exit).f_GetHidePoint().position;
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.NoAds).f_GetTransform().position = C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.NoAds).f_GetHidePoint().position;
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Rate).f_GetTransform().position = C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Rate).f_GetHidePoint().position;
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Dradetec).f_GetTransform().position = C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Dradetec).f_GetHidePoint().position;

        // Buttons then arrive staggered: Play at 0.5 s, Exit and Dradetec at 0.75 s, Rate at 1.0 s,
        // NoAds at 1.25 s.
        yield return new WaitForSeconds(0.5f);

        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Play).f_Move(Vector3.zero,true);
        yield return new WaitForSeconds(0.25f);
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Exit).f_Move(Vector3.zero, true);
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Dradetec).f_Move(Vector3.zero, true);

        yield return new WaitForSeconds(0.25f);
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Rate).f_Move(Vector3.zero,true);
        yield return new WaitForSeconds(0.25f);

        // The NoAds button only comes in when f_GetAdsState returns false.
        if (!C_Core.f_GetUIPanel().f_GetAdsState())
        {
            C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.NoAds).f_Move(Vector3.zero, true);
        }
        // Advancing from Intro starts whatever stage follows it in f_SetStage.
        f_SwitchToNextStep(true);
    }

    public override void f_EndScene()
    {
        if (m_moveButtons != null)
        {
            StopCoroutine(m_moveButtons);
        }
        m_moveButtons = endScene();
        StartCoroutine(m_moveButtons);
    }
    public override IEnumerator endScene()
    {
        // Buttons leave in the same staggered order they arrived, each moving toward its hide
        // point: Play at 0.5 s, Exit and Dradetec at 0.75 s, Rate at 1.0 s, and NoAds at 1.25 s
        // only when the ads state is false.
        yield return new WaitForSeconds(0.5f);
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Play).f_Move(C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Play).f_GetHidePoint().position, false);
        yield return new WaitForSeconds(0.25f);
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Exit).f_Move(C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Exit).f_GetHidePoint().position, false);
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Dradetec).f_Move(C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Dradetec).f_GetHidePoint().position, false);
        yield return new WaitForSeconds(0.25f);
        C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Rate).f_Move(C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.Rate).f_GetHidePoint().position, false);
        yield return new WaitForSeconds(0.25f);
        if (!C_Core.f_GetUIPanel().f_GetAdsState())
        {
            C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.NoAds).f_Move(C_Core.f_GetUIPanel().f_GetButton(C_Enums.Button.NoAds).f_GetHidePoint().position, false);
        }
        f_SwitchToNextStep(true);
    }

    public void f_GoNext()
    {
        // This coroutine is started by name and not stored in m_moveButtons, so the StopCoroutine
        // calls on that handle never stop it.
        StartCoroutine("goNext");
    }
    private IEnumerator goNext()
    {
        // Chairs are set before the scene changes to the waiting room.
        C_Core.f_GetGameScenes().f_SetChairs();
        C_Core.f_GetGameScenes().f_ChangeScene(C_Enums.SceneType.WaitingRoom);
        yield return null;
    }
    /// <summary>
    /// Manage Stages
    /// </summary>
    /// <param name="stage"></param>
    private void f_SetStage(C_Enums.MainSceneStage stage)
    {
        // Idle, and any stage without a case such as None, does nothing here.
        switch (stage)
        {
            case C_Enums.MainSceneStage.Intro:
                f_Intro();
                break;
            case C_Enums.MainSceneStage.Idle:
                break;
            case C_Enums.MainSceneStage.Ending:
                f_EndScene();
                break;
            case C_Enums.MainSceneStage.GoNext:
                f_GoNext();
                break;
        }
    }

    public override System.Enum f_GetStep()
    {
        return me_MainSceneStage;
    }
}
