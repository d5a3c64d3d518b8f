/*
 * Scene entry point. In Start it sets the static instance, creates the Y-prefixed services when
 * YManager.Create returns true, and initialises the subsystems in a fixed order before loading the
 * main menu and its music. The static accessors read components through mc_this, so they return
 * usable values only after Start has run. f_ActionOnButtonClick routes each button type to a scene
 * step, a scene change or a platform call.
 */
using UnityEngine;

public class C_Core : MonoBehaviour {

	public static C_Core mc_this;

	[SerializeField]
	private GameObject mh_objButtonAdsDisable;
	[SerializeField]
	private C_Audio mc_Audio;
	[SerializeField]
	private C_Fader mc_Fader;
	[SerializeField]
	private C_GameScenes mc_GameScenes;
	[SerializeField]
	private C_UIPanel mc_UIPanel;
	[SerializeField]
	private C_InputController mc_InputController;
	[SerializeField]
	private C_AdditionalFadder mc_AdditionalFader;
	private bool m_isAdsHide;

	void Start(){
		mc_this = this;
		if (YManager.Create ()) {
			YPurchaseBridge.Create ();
			YFirebase.Init ();
		}
		f_InitAll ();
	}

	private void f_InitAll(){
		// Keeps the screen from dimming and limits input to a single touch.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = false;
		mc_Fader.f_Init ();
		// Audio must be initialised before the f_PlayMusicBG call below, which starts its
		// coroutine on C_Audio's static instance.
		mc_Audio.f_Init ();
		mc_GameScenes.f_Init ();
		mc_UIPanel.f_Init ();
		mc_InputController.f_Init ();
		mc_AdditionalFader.f_Init ();
		mc_GameScenes.f_GetScene (C_Enums.SceneType.MainMenu).f_LoadScene ();
		C_Audio.f_PlayMusicBG ("MusicMainMenu");
		mc_UIPanel.f_SetPanelForScene(mc_GameScenes.f_GetCurrentMainScene());
		mc_InputController.f_SetClickedState (false);
	}

	public void AdsHide(){
		mh_objButtonAdsDisable.SetActive (false);
		// Once set, InterstitialShow shows nothing for the rest of the session.
		m_isAdsHide = true;
		mc_UIPanel.f_SetAdsState (true);
        YManager.BannerHide();
	}

	public void InterstitialShow(){
		if (!m_isAdsHide) {
			YManager.InterstitialShow();
		}
	}

	public static C_Core f_GetThis(){
		return mc_this;
	}

	public static C_InputController f_GetInputController(){
		return f_GetThis ().mc_InputController;
	}

	public static C_GameScenes f_GetGameScenes(){
		return f_GetThis ().mc_GameScenes;
	}

	public static C_UIPanel f_GetUIPanel(){
		return f_GetThis ().mc_UIPanel;
	}

	public static C_AdditionalFadder f_GetAdditionalFadder(){
		return f_GetThis ().mc_AdditionalFader;
	}

	public static void f_ActionOnButtonClick(C_Enums.Button button){
		switch (button) {
		case C_Enums.Button.Play:
			// Advances the main menu only from its Idle step, so repeated Play clicks during a
			// transition do nothing.
			if (f_GetGameScenes ().f_GetScene (C_Enums.SceneType.MainMenu).f_GetStep ().Equals (C_Enums.MainSceneStage.Idle)) {
				f_GetGameScenes ().f_GetScene (C_Enums.SceneType.MainMenu).f_SwitchToNextStep (true);
			}
			break;

		case C_Enums.Button.AcceptStory:
			f_GetGameScenes ().f_GetScene (f_GetGameScenes ().f_GetCurrentMainScene ()).f_SwitchToNextStep (true);
			break;

		case C_Enums.Button.Back:
			// Back steps Office → WaitingRoom → MainMenu. In any other scene it does nothing.
			switch (f_GetGameScenes().f_GetCurrentMainScene()) {
			case C_Enums.SceneType.Office:
				f_GetGameScenes().f_ChangeScene(C_Enums.SceneType.WaitingRoom);
				break;
			case C_Enums.SceneType.WaitingRoom:
				f_GetGameScenes().f_ChangeScene(C_Enums.SceneType.MainMenu);
				break;
			}
			break;

		case C_Enums.Button.Exit:
            YManager.AppTryExit();
			break;

		case C_Enums.Button.Rate:
            YManager.RateApp();
			break;

		case C_Enums.Button.NoAds:
            YPurchaseBridge.BuyNonConsumable(0);
			break;

		case C_Enums.Button.Dradetec:
            YManager.OpenSite();
			break;
		}
	}

	public static void f_ActionOnInstrumentClick(C_Enums.Item item){
		f_GetUIPanel ().f_GetElement (C_Enums.UIElement.Instuments).f_SetInstrument (item,true);
	}
}
