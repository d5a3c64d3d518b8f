/// <summary>
/// Holds the enumerations that the other scripts pass around: animals, buttons, directions,
/// treatment items, scene stages, scene types, swipe directions and UI elements. Their integer
/// values matter where code casts them. C_GameScenes converts Animal to and from int and picks
/// chair animals as random ints, so the order of members fixes which animal each number means.
/// </summary>
public class C_Enums : UnityEngine.MonoBehaviour {

    /// <summary>
    /// Members are 0 to 4 in this order. C_GameScenes.f_SetChairs draws Random.Range(0, 5), so an
    /// added animal would not be chosen unless that range also grows.
    /// </summary>
    public enum Animal
    {
        Pinguin,
        Lion,
        Hippo,
        Giraffe,
        Crocodile
    };

    public enum Button
    {
        Play,
        Back,
        NoAds,
        Dradetec,
        Rate,
        Exit,
        AcceptStory,
        DeclineStory,
        CloseLens
    };

    public enum Direction
    {
        up,
        down,
        left,
        right
    };

    public enum Item
    {
        Fan,
        Cotton,
        Patch,
        PaperTowel,
        NasalSpray,
        Cream,
        Ice,
        Spray,
        Lens,
        Needle,
        XRay,
        Thermometer,
        Mixture,
        Syringe,
        Splint,
        Tweezers,
        Towel,
    };

    /// <summary>
    /// C_InputController lets clicks through on the main menu only while its stage is Idle.
    /// </summary>
    public enum MainSceneStage
    {
        None,
        Intro,
        Idle,
        Ending,
        GoNext
    };

    public enum OfficeStage
    {
        None,
        Intro,
        ShowStory,
        HideStory,
        Treatment,
        Ending,
        GoNext
    };

    /// <summary>
    /// C_GameScenes maps each value to a scene component and a music name; an unlisted value gets a
    /// null scene and the main menu music.
    /// </summary>
    public enum SceneType
    {
        MainMenu,
        WaitingRoom,
        Office,
        DayNight
    };

    public enum SwipeDirection
    {
        Right,
        Left,
        Up,
        Down,
        Zero
    };

    public enum UIElement
    {
        StoryWindow,
        Tablet,
        Tray,
        ProgressBar,
        Inventory,
        XRay,
        Lens,
        Instuments,
    };
}
