/*
 * Runs the office scene where the current animal is treated. Starting it brings in the inventory,
 * X-ray and tray UI, starts the animal chosen by the current animal index and enters Intro. Intro
 * waits two seconds. ShowStory moves the story window in, and HideStory moves it out and brings in
 * the progress bar, inventory and tablet. Ending plays the animal's happy reaction before GoNext.
 * GoNext records the animal as cured, refills or clears its chair, and returns to the waiting
 * room, or to the day-night scene once five animals are cured.
 */
using System.Collections;
using UnityEngine;

public class C_SceneOffice : C_Scene
{
    /// <summary>
    /// Office Scene Components
    /// </summary>
    [SerializeField]
    private C_CharactersOffice mc_CharactersOffice;

    #region Coroutines
    private IEnumerator m_intro;
    #endregion

    private C_Enums.OfficeStage me_OfficeStage;

    /// <summary>
    /// Office Methods
    /// </summary>
    public override void f_ResetScene()
    {
        base.f_ResetScene();
        f_SwitchToStep(C_Enums.OfficeStage.None);
        if(m_intro!= null)
        {
            StopCoroutine(m_intro);
            m_intro = null;
        }
        // All four UI elements are reset, including Instuments, which f_StartScene does not start.
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory).f_ResetElement();
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Instuments).f_ResetElement();
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.XRay).f_ResetElement();
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tray).f_ResetElement();

        mc_CharactersOffice.f_ResetCharacters();
    }
    public override void f_StartScene()
    {
        base.f_StartScene();
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory).f_StartElement();
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.XRay).f_StartElement();
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tray).f_StartElement();
        mc_CharactersOffice.f_GetAnimal(C_Core.f_GetGameScenes().f_GetCurrentAnimalInt()).f_StartAnimal();
        f_SwitchToStep(C_Enums.OfficeStage.Intro);

    }
    #region Office Scene Stages
    public override void f_SwitchToStep(System.Enum step)
    {
        f_SetStage((C_Enums.OfficeStage)step);
        // As in the main menu, f_SetStage runs before the field changes; intro and endScene yield
        // before they read it.
        me_OfficeStage = (C_Enums.OfficeStage)step;
    }

    public override void f_SwitchToNextStep(bool update)
    {
        if (update)
        {
            me_OfficeStage = (C_Enums.OfficeStage)((int)me_OfficeStage + 1);
        }
        else
        {
            me_OfficeStage = (C_Enums.OfficeStage)((int)me_OfficeStage - 1);
        }
        f_SetStage(me_OfficeStage);
    }
    #endregion

    private void f_Intro()
    {
        if(m_intro != null)
        {
            StopCoroutine(m_intro);
        }
        m_intro = intro();
        StartCoroutine(m_intro);
    }
    private IEnumerator intro()
    {
        // Two seconds after the intro starts, the stage advances one step in the enum's numeric
        // order.
        yield return new WaitForSeconds(2.0f);
        f_SwitchToNextStep(true);
    }
    
    private void f_SetStage(C_Enums.OfficeStage stage)
    {
        switch (stage)
        {
            case C_Enums.OfficeStage.Intro:
                f_Intro();
                break;
            case C_Enums.OfficeStage.ShowStory:
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.StoryWindow).f_Move(Vector3.zero,true);
                break;
            case C_Enums.OfficeStage.HideStory:
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.StoryWindow).f_Move(Vector3.zero, false);
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.ProgressBar).f_Move(Vector3.zero, true);
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory).f_Move(0, true);
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet).f_Move(Vector3.zero, true);
                break;
            case C_Enums.OfficeStage.Treatment:
                break;
            case C_Enums.OfficeStage.Ending:
                f_EndScene();
                break;
            case C_Enums.OfficeStage.GoNext:
                f_GoNext();
                break;
        }
    }

    public override IEnumerator endScene()
    {
        // The happy trigger is picked by the current animal index, while the sound is picked by
        // the current animal enum value.
        mc_CharactersOffice.f_GetAnimal(C_Core.f_GetGameScenes().f_GetCurrentAnimalInt()).f_GetAnimator().SetTrigger("happy");
        C_Audio.f_PlayFX(f_GetHappyAudio(C_Core.f_GetGameScenes().f_GetCurrentAnimalEnum()));
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet).f_Move(C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Tablet).f_GetHidePoint().position, false);
        C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory).f_Move(6,false);

        // The four-second wait leaves time for the reaction before the stage advances to whatever
        // follows Ending.
        yield return new WaitForSeconds(4.0f);

        f_SwitchToNextStep(true);
    }

    public void f_GoNext()
    {
        StartCoroutine("goNext");
    }
    private IEnumerator goNext()
    {
        // The cured list grows by one before the checks below, so its count includes this animal.
        C_Core.f_GetGameScenes().f_GetCuredAnimals().Add(C_Core.f_GetGameScenes().f_GetCurrentAnimalInt());

        int animal=0;
        // Only the first of the three chairs holding the current animal is updated, because of the
        // break.
        for (int i = 0; i < 3; i++)
        {
            if (C_Core.f_GetGameScenes().f_GetAnimalsOnChairs()[i].Equals(C_Core.f_GetGameScenes().f_GetCurrentAnimalInt()))
            {
                // Example: with 2 cured after this add, the chair gets a new animal; with 3 or
                // more it is set to -1.
                if (C_Core.f_GetGameScenes().f_GetCuredAnimals().Count < 3)
                {
                    do
                    {
                        // Random.Range with ints excludes the upper bound, so draws run from 0 to
                        // 4. Each draw waits one frame, and the loop repeats until the draw is not
                        // in the used list.
                        animal = Random.Range(0, 5);
                        yield return null;
                    } while (C_Core.f_GetGameScenes().f_GetAnimalsUsed().Contains(animal));
                    C_Core.f_GetGameScenes().f_GetAnimalsOnChairs()[i] = animal;                    
                    C_Core.f_GetGameScenes().f_GetAnimalsUsed().Add(animal);

                }
                else
                {
                    C_Core.f_GetGameScenes().f_GetAnimalsOnChairs()[i] = -1;

                }
                break;
            }
        }

        // Exactly five cured switches to the day-night scene; any other count returns to the
        // waiting room.
        if (C_Core.f_GetGameScenes().f_GetCuredAnimals().Count == 5)
        {
            C_Core.f_GetGameScenes().f_ChangeScene(C_Enums.SceneType.DayNight);
        }
        else
        {
            C_Core.f_GetGameScenes().f_ChangeScene(C_Enums.SceneType.WaitingRoom);
        }
        yield return null;
    }

    public C_Enums.OfficeStage f_GetMissionStage()
    {
        return me_OfficeStage;
    }

    public C_CharactersOffice f_GetCharacters()
    {
        return mc_CharactersOffice;
    }

    /// <summary>
    /// Maps the animal to the name passed to C_Audio.f_PlayFX; any unlisted animal falls back to
    /// the penguin sound.
    /// </summary>
    private string f_GetHappyAudio(C_Enums.Animal animal)
    {
        switch (animal)
        {
            case C_Enums.Animal.Pinguin:
                return "HappyPenguin";
            case C_Enums.Animal.Lion:
                return "HappyLion";
            case C_Enums.Animal.Hippo:
                return "HappyHippo";
            case C_Enums.Animal.Giraffe:
                return "HappyGiraffe";
            case C_Enums.Animal.Crocodile:
                return "HappyCrocodile";
            default:
                return "HappyPenguin";
        }
    }
}
