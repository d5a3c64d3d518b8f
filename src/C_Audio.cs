/*
 * Loads named clips from Resources into static tables and plays them on fixed pools of scene audio
 * sources. f_Init must run once before anything else: it sets the static instance that every
 * coroutine-starting call goes through, and it fills the pools; a second call would throw, because
 * Dictionary.Add rejects the keys already in the static tables. UI, FX and story sounds take an
 * idle source from their pool. Music fades a fresh source in over two seconds while the previous
 * one can be faded out on its own. The stop-all calls fade a pool to silence over half a second,
 * then stop it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Audio : MonoBehaviour {

	/// <summary>
	/// Static methods that start coroutines reach MonoBehaviour through this, so calling them
	/// before f_Init throws.
	/// </summary>
	public static C_Audio mc_this;

	[SerializeField]
	private AudioSource[] au_soundsEnvironmentMainMenu;
	[SerializeField]
	private AudioSource[] au_soundsWaitingRoomAnimals;
	[SerializeField]
	private AudioSource[] au_soundsOfficeInstruments;

	/// <summary>
	/// Fixed pool sizes of 7 UI, 3 music and 20 FX sources. f_Init fills slot i from the scene
	/// object named with the prefix plus i, e.g. "au_soundUI_0" through "au_soundUI_6".
	/// </summary>
	private static AudioSource[] au_soundsUI = new AudioSource[7];
	private static AudioSource[] au_musicBG = new AudioSource[3];
	private static AudioSource[] au_soundsFX = new AudioSource[20];
	/// <summary>
	/// Clip tables keyed by short names. An unknown key throws KeyNotFoundException in every lookup
	/// below.
	/// </summary>
	public static Dictionary<string, AudioClip> md_clipUI = new Dictionary<string, AudioClip>();
	public static Dictionary<string, AudioClip> md_clipBG = new Dictionary<string, AudioClip>();
	public static Dictionary<string, AudioClip> md_clipFX = new Dictionary<string, AudioClip>();
	public static Dictionary<string, AudioClip> md_clipStory = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Source of the last started track. stopCurrentMusicBG fades this one, and f_GetSourceBG
	/// refuses to reuse it.
	/// </summary>
	private static AudioSource m_currentBG;

	public void f_Init(){
		mc_this = this;

		for (int i = 0; i < au_soundsUI.Length; i++) {
			// GameObject.Find only finds active objects, so every numbered source object must
			// exist and be active when f_Init runs.
			au_soundsUI[i] = GameObject.Find("au_soundUI_"+i).GetComponent<AudioSource>();
		}
		for (int i = 0; i < au_musicBG.Length; i++) {
			au_musicBG[i] = GameObject.Find("au_musicBG_"+i).GetComponent<AudioSource>();
		}
		for (int i = 0; i < au_soundsFX.Length; i++) {
			au_soundsFX[i] = GameObject.Find("au_soundFX_"+i).GetComponent<AudioSource>();
		}

		// Paths are relative to a Resources folder. The key is the name callers pass to f_PlayUI.
		md_clipUI.Add("ButtonBack",Resources.Load<AudioClip>("Audio/UI/ButtonBack"));
		md_clipUI.Add("ButtonExit",Resources.Load<AudioClip>("Audio/UI/ButtonExit"));
		md_clipUI.Add("ButtonNoAds",Resources.Load<AudioClip>("Audio/UI/ButtonNoAds"));
		md_clipUI.Add("ButtonPlay",Resources.Load<AudioClip>("Audio/UI/ButtonPlay"));
		md_clipUI.Add("ButtonRate",Resources.Load<AudioClip>("Audio/UI/ButtonRate"));
		md_clipUI.Add("ButtonDradetec",Resources.Load<AudioClip>("Audio/UI/ButtonDradetec"));
		md_clipUI.Add("ButtonAcceptStory",Resources.Load<AudioClip>("Audio/UI/ButtonAcceptStory"));
		md_clipUI.Add("InventorySlotClick",Resources.Load<AudioClip>("Audio/UI/InventorySlotClick"));
		md_clipUI.Add("InventorySlotHide",Resources.Load<AudioClip>("Audio/UI/InventorySlotHide"));
		md_clipUI.Add("InventorySlotShow",Resources.Load<AudioClip>("Audio/UI/InventorySlotShow"));
		md_clipUI.Add("SelectCharacter",Resources.Load<AudioClip>("Audio/UI/SelectCharacter"));
		md_clipUI.Add("StoryHide",Resources.Load<AudioClip>("Audio/UI/StoryHide"));
		md_clipUI.Add("StoryShow",Resources.Load<AudioClip>("Audio/UI/StoryShow"));
		md_clipUI.Add("TabletCheck",Resources.Load<AudioClip>("Audio/UI/TabletCheck"));
		md_clipUI.Add("TrayHide",Resources.Load<AudioClip>("Audio/UI/TrayHide"));
		md_clipUI.Add("TrayShow",Resources.Load<AudioClip>("Audio/UI/TrayShow"));
		md_clipUI.Add("XRaysHide",Resources.Load<AudioClip>("Audio/UI/XRaysHide"));
		md_clipUI.Add("XRaysShow",Resources.Load<AudioClip>("Audio/UI/XRaysShow"));
		md_clipUI.Add("WrongInventorySlot",Resources.Load<AudioClip>("Audio/UI/WrongInventorySlot"));

		md_clipFX.Add("DayBirds",Resources.Load<AudioClip>("Audio/FX/MainMenuDayNight/DayBirds"));
		md_clipFX.Add("NightGrigs",Resources.Load<AudioClip>("Audio/FX/MainMenuDayNight/NightGrigs"));
		md_clipFX.Add("BoneFragmentPutDown",Resources.Load<AudioClip>("Audio/FX/Office/BoneFragmentPutDown"));
		md_clipFX.Add("CottonPickUp",Resources.Load<AudioClip>("Audio/FX/Office/CottonPickUp"));
		md_clipFX.Add("CreamUse",Resources.Load<AudioClip>("Audio/FX/Office/CreamUse"));
		md_clipFX.Add("Cure",Resources.Load<AudioClip>("Audio/FX/Office/Cure"));
		md_clipFX.Add("ItemPutDown",Resources.Load<AudioClip>("Audio/FX/Office/ItemPutDown"));
		md_clipFX.Add("FanPickUp",Resources.Load<AudioClip>("Audio/FX/Office/FanPickUp"));
		md_clipFX.Add("FanPutDown",Resources.Load<AudioClip>("Audio/FX/Office/FanPutDown"));
		md_clipFX.Add("IcePickUp",Resources.Load<AudioClip>("Audio/FX/Office/IcePickUp"));
		md_clipFX.Add("IcePutDown",Resources.Load<AudioClip>("Audio/FX/Office/IcePutDown"));
		md_clipFX.Add("ItemOnTray",Resources.Load<AudioClip>("Audio/FX/Office/ItemOnTray"));
		md_clipFX.Add("ItemPickUp",Resources.Load<AudioClip>("Audio/FX/Office/ItemPickUp"));
		md_clipFX.Add("ItemShake",Resources.Load<AudioClip>("Audio/FX/Office/ItemShake"));
		md_clipFX.Add("Microbe",Resources.Load<AudioClip>("Audio/FX/Office/Microbe"));
		md_clipFX.Add("MixtureDrop",Resources.Load<AudioClip>("Audio/FX/Office/MixtureDrop"));
		md_clipFX.Add("NasalSprayUse",Resources.Load<AudioClip>("Audio/FX/Office/NasalSprayUse"));
		md_clipFX.Add("NeedleThread",Resources.Load<AudioClip>("Audio/FX/Office/NeedleThread"));
		md_clipFX.Add("PaperTowelPickUp",Resources.Load<AudioClip>("Audio/FX/Office/PaperTowelPickUp"));
		md_clipFX.Add("PaperTowelUse",Resources.Load<AudioClip>("Audio/FX/Office/PaperTowelUse"));
		md_clipFX.Add("PatchPutOn",Resources.Load<AudioClip>("Audio/FX/Office/PatchPutOn"));
		md_clipFX.Add("PatchRemove",Resources.Load<AudioClip>("Audio/FX/Office/PatchRemove"));
		md_clipFX.Add("SplintPutOn",Resources.Load<AudioClip>("Audio/FX/Office/SplintPutOn"));
		md_clipFX.Add("SprayUse",Resources.Load<AudioClip>("Audio/FX/Office/SprayUse"));
		md_clipFX.Add("SyringeUse",Resources.Load<AudioClip>("Audio/FX/Office/SyringeUse"));
		md_clipFX.Add("ThermometerPickUp",Resources.Load<AudioClip>("Audio/FX/Office/ThermometerPickUp"));
		md_clipFX.Add("ThermometerSmileAngry",Resources.Load<AudioClip>("Audio/FX/Office/ThermometerSmileAngry"));
		md_clipFX.Add("TweezersUse",Resources.Load<AudioClip>("Audio/FX/Office/TweezersUse"));
		md_clipFX.Add("XRaysSignal",Resources.Load<AudioClip>("Audio/FX/Office/XRaysSignal"));
		md_clipFX.Add("HappyPenguin",Resources.Load<AudioClip>("Audio/FX/Office/HappyPenguin"));
		md_clipFX.Add("HappyLion",Resources.Load<AudioClip>("Audio/FX/Office/HappyLion"));
		md_clipFX.Add("HappyHippo",Resources.Load<AudioClip>("Audio/FX/Office/HappyHippo"));
		md_clipFX.Add("HappyGiraffe",Resources.Load<AudioClip>("Audio/FX/Office/HappyGiraffe"));
		md_clipFX.Add("HappyCrocodile",Resources.Load<AudioClip>("Audio/FX/Office/HappyCrocodile"));
		md_clipFX.Add("DoorClose",Resources.Load<AudioClip>("Audio/FX/WaitingRoom/DoorClose"));
		md_clipFX.Add("DoorOpen",Resources.Load<AudioClip>("Audio/FX/WaitingRoom/DoorOpen"));

		// Music clips are started by key through f_PlayMusicBG.
		md_clipBG.Add("MusicMainMenu",Resources.Load<AudioClip>("Audio/BG/MusicMainMenu"));
		md_clipBG.Add("MusicWaitingRoom",Resources.Load<AudioClip>("Audio/BG/MusicWaitingRoom"));
		md_clipBG.Add("MusicOffice_0",Resources.Load<AudioClip>("Audio/BG/Office/MusicOffice_0"));
		md_clipBG.Add("MusicOffice_1",Resources.Load<AudioClip>("Audio/BG/Office/MusicOffice_1"));
		md_clipBG.Add("MusicOffice_2",Resources.Load<AudioClip>("Audio/BG/Office/MusicOffice_2"));
		md_clipBG.Add("MusicOffice_3",Resources.Load<AudioClip>("Audio/BG/Office/MusicOffice_3"));
		md_clipBG.Add("MusicOffice_4",Resources.Load<AudioClip>("Audio/BG/Office/MusicOffice_4"));
		md_clipBG.Add("MusicDayNight",Resources.Load<AudioClip>("Audio/BG/MusicDayNight"));

		// Story clips are played on the FX pool by f_PlayStoryFX.
		md_clipStory.Add("StoryPenguin",Resources.Load<AudioClip>("Audio/Stories/StoryPenguin"));
		md_clipStory.Add("StoryLion",Resources.Load<AudioClip>("Audio/Stories/StoryLion"));
		md_clipStory.Add("StoryHippo",Resources.Load<AudioClip>("Audio/Stories/StoryHippo"));
		md_clipStory.Add("StoryGiraffe",Resources.Load<AudioClip>("Audio/Stories/StoryGiraffe"));
		md_clipStory.Add("StoryCrocodile",Resources.Load<AudioClip>("Audio/Stories/StoryCrocodile"));
	}

	public static AudioClip f_GetUIAudioClip(string name){
		return md_clipUI [name];
	}

	/// <summary>
	/// Always plays at full volume. When every UI source is busy, source 0 is taken and its current
	/// sound is cut off.
	/// </summary>
	public static void f_PlayUI(string name){
		AudioSource audioReady = f_GetSourceUI ();
		audioReady.clip = md_clipUI[name];
		audioReady.volume = 1.0f;
		audioReady.Play ();
	}

	public static void f_StopUIAll(){
		mc_this.StartCoroutine ("stopUIAll");
	}

	private System.Collections.IEnumerator stopUIAll(){
		// Step grows by twice the frame time, so the fade lasts half a second: at 60 fps that is
		// about 0.033 per frame, or roughly 30 frames. The clamp makes the last frame set volume
		// exactly 0.
		float step = 0.0f;
		while(step < 1){
			step += Time.deltaTime * 2.0f;
			step = step > 1 ? 1 : step;
			// Every source is written each frame, so a UI sound started during the fade is faded
			// and stopped with the rest.
			foreach (var audio in au_soundsUI) {
				audio.volume = 1 - step;
			}
			yield return null;
		}
		// Restores full volume and drops the clip, leaving the pool ready for f_PlayUI.
		foreach (var audio in au_soundsUI) {
			audio.Stop ();
			audio.volume = 1.0f;
			audio.clip = null;
		}
	}

	/// <summary>
	/// Takes the highest-index idle source, not the first one found; with none idle, source 0 is
	/// taken over.
	/// </summary>
	private static AudioSource f_GetSourceUI(){
		AudioSource audioReady = au_soundsUI [0];
		for (int i = 0; i < au_soundsUI.Length; i++) {
			if (!au_soundsUI [i].isPlaying) {
				audioReady = au_soundsUI [i];
			}
		}
		return audioReady;
	}

	public static AudioClip f_GetFXAudioClip(string name){
		return md_clipFX [name];
	}

	/// <summary>
	/// Same pattern as f_PlayUI, drawing from the 20-source FX pool.
	/// </summary>
	public static void f_PlayFX(string name){
		AudioSource audioReady = f_GetSourceFX ();
		audioReady.clip = md_clipFX[name];
		audioReady.volume = 1.0f;
		audioReady.Play ();
	}

	/// <summary>
	/// Stories share the FX pool, so f_StopFXAll also fades them out.
	/// </summary>
	public static void f_PlayStoryFX(string story){
		AudioSource audioReady = f_GetSourceFX ();
		audioReady.clip = md_clipStory[story];
		audioReady.volume = 1.0f;
		audioReady.Play ();
	}

	/// <summary>
	/// Matches on clip.name. For a clip loaded from Resources this is the asset file name, so
	/// "StoryLion" matches the clip loaded from Audio/Stories/StoryLion. Unity's implicit bool
	/// skips sources with no clip. The story stops at once, without a fade.
	/// </summary>
	public static void f_StopStoryFX(string story){
		for (int i = 0; i < au_soundsFX.Length; i++) {
			if (au_soundsFX [i].clip && au_soundsFX [i].clip.name.Equals(story)) {
				au_soundsFX [i].Stop ();
				au_soundsFX [i].clip = null;
			}
		}
	}

	public static void f_StopFXAll(){
		mc_this.StartCoroutine ("stopFXAll");
	}

	private System.Collections.IEnumerator stopFXAll(){
		float step = 0.0f;
		while(step < 1){
			step += Time.deltaTime * 2.0f;
			step = step > 1 ? 1 : step;
			foreach (var audio in au_soundsFX) {
				audio.volume = 1 - step;
			}
			yield return null;
		}
		foreach (var audio in au_soundsFX) {
			audio.Stop ();
			audio.volume = 1.0f;
			audio.clip = null;
		}
	}

	/// <summary>
	/// Same pick as f_GetSourceUI: the highest-index idle FX source, or source 0 when all twenty
	/// are playing.
	/// </summary>
	private static AudioSource f_GetSourceFX(){
		AudioSource audioReady = au_soundsFX [0];
		for (int i = 0; i < au_soundsFX.Length; i++) {
			if (!au_soundsFX [i].isPlaying) {
				audioReady = au_soundsFX [i];
			}
		}
		return audioReady;
	}

	/// <summary>
	/// Started by method name so the track name can be passed as the single coroutine argument.
	/// </summary>
	public static void f_PlayMusicBG(string track){
		mc_this.StartCoroutine("playMusicBG", track);
	}

	public static void f_StopCurrentMusicBG(){
		mc_this.StartCoroutine("stopCurrentMusicBG");
	}

	/// <summary>
	/// Cuts all three pool sources at once, with no fade, leaving each at volume 0 with no clip.
	/// </summary>
	public static void f_StopAllMusicBG(){
		foreach (var audio in au_musicBG) {
			audio.Stop ();
			audio.volume = 0.0f;
			audio.clip = null;
		}
	}

	/// <summary>
	/// True only when none of the three pool sources is playing.
	/// </summary>
	public static bool f_CheckIfNoMusic(){
		foreach (var audio in au_musicBG) {
			if (audio.isPlaying) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Skips the current track's source so a new track can fade in while the old one fades out.
	/// While every other source is still fading out, a copy of the first source is made for it.
	/// </summary>
	public static AudioSource f_GetSourceBG(){
		AudioSource audioReady = null;
		for (int i = 0; i < au_musicBG.Length; i++) {
			// Example: with source 1 current and sources 0 and 2 idle, the loop ends on 2.
			if (au_musicBG [i] != m_currentBG && !au_musicBG [i].isPlaying) {
				audioReady = au_musicBG [i];
			}
		}
		// Instantiate on a component clones its whole GameObject and returns the matching
		// component on the clone.
		return audioReady != null ? audioReady : Instantiate (au_musicBG [0]);
	}

	private System.Collections.IEnumerator playMusicBG(string name){
		float step = 0.0f;
		AudioSource audio = f_GetSourceBG ();
		// Marked current before the fade starts, so a stop requested during the fade-in targets
		// this new source.
		m_currentBG = audio;
		audio.clip = md_clipBG [name];
		audio.Play ();
		while(step < 1){
			// Rate 0.5 per second makes the fade-in last two seconds. The first frame already
			// lifts the volume slightly above 0.
			step += Time.deltaTime * 0.5f;
			step = step > 1 ? 1 : step;
			audio.volume = Mathf.Lerp (0.0f,1.0f,step);
			yield return null;
		}
	}

	private System.Collections.IEnumerator stopCurrentMusicBG(){
		float step = 0.0f;
		// Captured once, so if another track starts mid-fade, this coroutine still finishes fading
		// the old source. Needs a track to have been played first, otherwise m_currentBG is null.
		AudioSource audio = m_currentBG;
		// Fades from the volume the source has now. A track stopped halfway through its fade-in
		// still takes a full two seconds to go from its partial level to 0.
		float start = audio.volume;
		float end = 0.0f;
		while(step < 1){
			step += Time.deltaTime * 0.5f;
			step = step > 1 ? 1 : step;
			audio.volume = Mathf.Lerp (start,end,step);
			yield return null;
		}
		audio.Stop ();
		audio.clip = null;
	}

	public static void f_StopDPAll(){
		// Started with an IEnumerator rather than by name.
		mc_this.StartCoroutine (mc_this.stopAllDP ());
	}

	/// <summary>
	/// Fades the three inspector-assigned ambient arrays together over half a second. It then stops
	/// them and restores full volume but keeps their clips, so they can be played again as they
	/// are.
	/// </summary>
	private System.Collections.IEnumerator stopAllDP(){
		float step = 0.0f;
		while (step < 1) {
			step += Time.deltaTime * 2.0f;
			if (step > 1) {
				step = 1;
			}
			foreach (var audio in au_soundsEnvironmentMainMenu) {
				audio.volume = 1 - step;
			}
			foreach (var audio in au_soundsWaitingRoomAnimals) {
				audio.volume = 1 - step;
			}
			foreach (var audio in au_soundsOfficeInstruments) {
				audio.volume = 1 - step;
			}
			yield return null;
		}
		foreach (var audio in au_soundsEnvironmentMainMenu) {
			audio.Stop ();
			audio.volume = 1.0f;
		}
		foreach (var audio in au_soundsWaitingRoomAnimals) {
			audio.Stop ();
			audio.volume = 1.0f;
		}
		foreach (var audio in au_soundsOfficeInstruments) {
			audio.Stop ();
			audio.volume = 1.0f;
		}
	}

}
