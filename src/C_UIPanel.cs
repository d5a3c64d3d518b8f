/*
 * Central registry for the UI. It holds the scene's UI elements and buttons, finds them by type,
 * and sets which buttons are on for each scene. f_Init must run first, because the lookups and the
 * scene setup go through the static m_this and not through the instance they are called on.
 * Setting up a scene first resets every element and button, then turns on that scene's buttons;
 * for the office it also starts the story window and the lens. Elements are shown by moving them
 * to Vector3.zero and hidden by moving them to their own hide point.
 */
using UnityEngine;


public class C_UIPanel : MonoBehaviour
{

    /// <summary>
    /// Set by f_Init; the getters read from it, so calls through any reference reach the registered
    /// instance.
    /// </summary>
    static C_UIPanel m_this;

    [SerializeField]
    C_UIElement[] mmc_UIElements;
    [SerializeField]
    C_Button[] mmc_Buttons;

    /// <summary>
    /// True means ads are disabled; the main menu turns on the NoAds button only while this is
    /// false.
    /// </summary>
    bool m_isAdsDisabled;

    public void f_Init()
    {
        m_this = this;
    }


    public void f_StartUIPanel()
    {

    }
    /// <summary>
    /// Calls reset methods of all UIElements in UIElements
    /// </summary>
    public void f_ResetUIPanel()
    {
        foreach (C_UIElement element in mmc_UIElements)
        {
            element.f_ResetElement();
        }
        foreach (C_Button button in mmc_Buttons)
        {
            button.f_ResetButton();
        }
    }

    /// <summary>
    /// Sets panel (windows, buttons) to current scene
    /// </summary>
    /// <param name="sceneType"></param>
    public void f_SetPanelForScene(C_Enums.SceneType sceneType)
    {
        // Every scene starts from a full reset, so only the buttons turned on below end up active.
        m_this.f_ResetUIPanel();
        switch (sceneType)
        {
            case C_Enums.SceneType.MainMenu:
                f_GetButton(C_Enums.Button.Play).f_SetState(true);
                f_GetButton(C_Enums.Button.Exit).f_SetState(true);
                f_GetButton(C_Enums.Button.Dradetec).f_SetState(true);
                f_GetButton(C_Enums.Button.Rate).f_SetState(true);

                if (!f_GetAdsState())
                {
                    f_GetButton(C_Enums.Button.NoAds).f_SetState(true);
                }

                break;

            case C_Enums.SceneType.WaitingRoom:
                f_GetButton(C_Enums.Button.Back).f_SetState(true);
                break;

            case C_Enums.SceneType.Office:
                f_GetButton(C_Enums.Button.Back).f_SetState(true);
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.StoryWindow).f_StartElement();
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Lens).f_StartElement();
                break;
        }
    }

    /// <summary>
    /// Shows or hides selected element
    /// </summary>
    /// <param name="element"></param>
    /// <param name="state"></param>
    public void f_SetElementsState(C_Enums.UIElement element, bool state)
    {
        if (state == false)
        {
            f_GetElement(element).f_Move(f_GetElement(element).f_GetHidePoint().position, false);
        }
        else if (state == true)
        {
            f_GetElement(element).f_Move(Vector3.zero, true);
        }
    }

    /// <summary>
    /// Getters
    /// </summary>
    public C_UIElement f_GetElement(C_Enums.UIElement element)
    {
        // Linear search that returns the first element of the requested type, or null when none
        // matches.
        foreach (C_UIElement uiElement in m_this.mmc_UIElements)
        {
            if (uiElement.f_GetElementType() == element)
            {
                return uiElement;
            }
        }
        return null;
    }

    public C_Button f_GetButton(C_Enums.Button buttonType)
    {
        // Same first-match search as f_GetElement, over the buttons.
        foreach (C_Button button in m_this.mmc_Buttons)
        {
            if (button.f_GetButtonType() == buttonType)
            {
                return button;
            }
        }
        return null;
    }

    public Transform f_GetTransform()
    {
        return m_this.transform;
    }

    public bool f_GetAdsState()
    {
        return m_isAdsDisabled;
    }

    public void f_SetAdsState(bool state)
    {
        m_isAdsDisabled = state;
    }
}
