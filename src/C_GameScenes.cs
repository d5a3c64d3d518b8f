/*
 * Owns the four scene components and moves between them. f_ChangeScene sets the changing flag,
 * cancels a pending change coroutine, stops all audio and starts the target's music. After 0.55 s
 * it hands off to C_Fader, which sends "OnNext" back to this object once the screen is opaque.
 * OnNext hides the current scene, sets the UI panel and loads the target, whose f_StartScene
 * records it as current; the fader clears the flag after fading out. It also keeps the patient
 * state shared by scenes: the current animal and the animals assigned to chairs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_GameScenes : MonoBehaviour
{
    /// <summary>
    /// Static so that C_Fader's callback target (m_objThis) is available; both are set in f_Init,
    /// which must run before any scene change.
    /// </summary>
    private static C_GameScenes mc_this;
    private static GameObject m_objThis;

    [SerializeField] private C_SceneMainMenu mc_SceneMainMenu;
    [SerializeField] private C_SceneWaitingRoom mc_SceneWaitingRoom;
    [SerializeField] private C_SceneOffice mc_SceneOffice;
    [SerializeField] private C_SceneDayNight mc_SceneDayNight;
    /// <summary>
    /// Until a scene's f_StartScene sets it, this holds the enum's default, MainMenu.
    /// </summary>
    private C_Enums.SceneType me_currentMainScene;

    /// <summary>
    /// True from f_ChangeScene until C_Fader finishes fading out; input clicks are ignored while it
    /// is set.
    /// </summary>
    private bool m_isChangingScene = false;

    // Saa arvokseen elaimen counttina, esim indexi 0 = elain nro 1
    private C_Enums.Animal m_currentAnimal;

    // Lista eläimistä jotka ovat vaihtoehtoja jonossa
    private Dictionary<int, int> md_animalsOnChairs = new Dictionary<int, int>();
    private List<int> ml_animalsCured = new List<int>();
    private List<int> ml_animalsUsed = new List<int>();

    /// <summary>
    /// Kept so a second f_ChangeScene can stop the first one during its 0.55 s wait; once the fader
    /// has started, stopping this coroutine no longer affects it.
    /// </summary>
    private IEnumerator m_changeScene = null;

    public void f_Init()
    {
        mc_this = this;
        m_objThis = mc_this.gameObject;
        m_changeScene = null;

        mc_SceneMainMenu.f_Init();
        mc_SceneWaitingRoom.f_Init();
        mc_SceneOffice.f_Init();
        mc_SceneDayNight.f_Init();
    }

    public C_Scene f_GetScene(C_Enums.SceneType scenetype)
    {
        switch (scenetype)
        {
            case C_Enums.SceneType.MainMenu:
                {
                    return mc_SceneMainMenu;
                }
            case C_Enums.SceneType.WaitingRoom:
                {
                    return mc_SceneWaitingRoom;
                }
            case C_Enums.SceneType.Office:
                {
                    return mc_SceneOffice;
                }
            case C_Enums.SceneType.DayNight:
                {
                    return mc_SceneDayNight;
                }
        }
        // Reached only for a SceneType value that none of the cases lists.
        return null;
    }

    // Status
    public void f_SetCurrentMainScene(C_Enums.SceneType currentSceneType)
    {
        me_currentMainScene = currentSceneType;
    }

    public C_Enums.SceneType f_GetCurrentMainScene() { return me_currentMainScene; }

    // 1st method: MEthod for calling the other Methods in order.
    public void f_ChangeScene (C_Enums.SceneType to) 
    {
        f_SetIsChangingSceneState(true);

        if (m_changeScene != null){
            StopCoroutine(m_changeScene);
        }

        // Storing the enumerator before starting it lets a later call pass the same instance to
        // StopCoroutine.
        m_changeScene = changeScene(to);
        StartCoroutine(m_changeScene);
    }

    public bool f_GetIsChangingSceneState() { return m_isChangingScene; }

    public void f_SetIsChangingSceneState(bool state) { m_isChangingScene = state; }

    // 2nd method.
    private IEnumerator changeScene (C_Enums.SceneType to) 
    {
        C_Audio.f_StopCurrentMusicBG();
        C_Audio.f_StopFXAll();
        C_Audio.f_StopDPAll();

        C_Audio.f_PlayMusicBG(f_SceneTypeToSoundInt(to));
        yield return new WaitForSeconds(0.55f);

        // The target type travels as the fader's object parameter and comes back as OnNext's
        // argument, so OnNext must keep this name and take a SceneType.
        C_Fader.f_Start(m_objThis, "OnNext",to);
    }

    public static string f_SceneTypeToSoundInt(C_Enums.SceneType to)
    {
        switch (to)
        {
            case C_Enums.SceneType.MainMenu:
                {
                    return "MusicMainMenu";
                }
            case C_Enums.SceneType.WaitingRoom:
                {
                    return "MusicWaitingRoom";
                }
            case C_Enums.SceneType.Office:
                {
                    // Integer Random.Range excludes the maximum, so this yields one of
                    // MusicOffice_0 to MusicOffice_4.
                    return "MusicOffice_" + UnityEngine.Random.Range(0, 5);
                }
            case C_Enums.SceneType.DayNight:
                {
                    return "MusicDayNight";
                }
        }
        return "MusicMainMenu";
    }

    // 3rd method: Method that runs the other methods.
    private void OnNext(C_Enums.SceneType to)
    {
        // The current scene is still the old one here, because only the new scene's f_StartScene,
        // run inside f_LoadScene below, updates it; swapping these lines would hide the newly
        // loaded scene.
        f_GetScene(f_GetCurrentMainScene()).f_GoNextScene();
        C_Core.f_GetUIPanel().f_SetPanelForScene(to);
        f_GetScene(to).f_LoadScene();
    }

    // --- For passing the animal between 3 different scenes ---
    public void f_SetCurrentAnimal (C_Enums.Animal animal) { m_currentAnimal = animal; }
    /// <summary>
    /// The int is cast without a range check, so a value outside 0 to 4 is stored as an unnamed
    /// Animal.
    /// </summary>
    public void f_SetCurrentAnimal (int animal) { m_currentAnimal = (C_Enums.Animal)animal; }

    public int f_GetCurrentAnimalInt() { return (int)m_currentAnimal; }
    public C_Enums.Animal f_GetCurrentAnimalEnum() { return m_currentAnimal; }
    public C_Animal f_GetCurrentAnimalObject()
    {
        // Only the Office scene has animal objects to return; in any other scene the result is
        // null.
        switch (f_GetCurrentMainScene())
        {
            case C_Enums.SceneType.Office:
                {
                    return mc_SceneOffice.f_GetCharacters().f_GetAnimal(f_GetCurrentAnimalInt());
                }
        }

        return null;
    }

    /// <summary>
    /// Empties the chair, cured and used collections, then assigns three different animals to
    /// chairs 0, 1 and 2. Draws that repeat an earlier pick are redrawn; for example, draws 3, 3,
    /// 1, 4 give chairs {0:3, 1:1, 2:4}. The loop always ends because 3 picks fit within the 5
    /// possible values.
    /// </summary>
    public void f_SetChairs()
    {
        md_animalsOnChairs.Clear();
        ml_animalsCured.Clear();
        ml_animalsUsed.Clear();

        int randomnum = 0;
        List<int> list = new List<int>();

        for(int i = 0; i < 3; i++)
        {
            do
            {
                randomnum = Random.Range(0, 5);
            } while (list.Contains(randomnum));

            list.Add(randomnum);

            // Dictionary.Add throws on an existing key, which cannot happen here because the
            // dictionary was cleared above.
            f_GetAnimalsOnChairs().Add(i, randomnum);
            f_GetAnimalsUsed().Add(randomnum);
        }
    }

    public Dictionary<int, int> f_GetAnimalsOnChairs() { return md_animalsOnChairs; }
    public List<int> f_GetCuredAnimals() { return ml_animalsCured; }
    public List<int> f_GetAnimalsUsed() { return ml_animalsUsed; }
}
