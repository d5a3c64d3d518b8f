/*
 * Starts and resets the waiting room as one scene. After the base start it starts the camera, wall
 * clock, door, chairs and characters, and reset handles all of them except the camera. The
 * characters component is exposed through f_GetCharacterWaitingRoom.
 */
using UnityEngine;

public class C_SceneWaitingRoom : C_Scene
{
    /// <summary>
    /// WaitingRoom Scene Components
    /// </summary>
    [SerializeField]
    private C_WallClock mc_WallClock;
    [SerializeField]
    private C_WaitingRoomDoor mc_WaitingRoomDoor;
    [SerializeField]
    private C_CharactersWaitingRoom mc_CharactersWaitingRoom;
    [SerializeField]
    private C_ChairsContainer mc_ChairsContainer;
    [SerializeField]
    private C_WaitingRoomCamera mc_WaitingRoomCamera;
    /// <summary>
    /// WaitingRoom Scene Methods
    /// </summary>
    public override void f_StartScene()
    {
        base.f_StartScene();
        mc_WaitingRoomCamera.f_Start();
        mc_WallClock.f_Start();
        mc_WaitingRoomDoor.f_Start();
        mc_ChairsContainer.f_Start();
        mc_CharactersWaitingRoom.f_StartCharacters();
    }

    public override void f_ResetScene()
    {
        base.f_ResetScene();
        mc_WallClock.f_Reset();
        mc_WaitingRoomDoor.f_Reset();
        mc_ChairsContainer.f_Reset();
        mc_CharactersWaitingRoom.f_ResetCharacters();
    }

    public C_CharactersWaitingRoom f_GetCharacterWaitingRoom()
    {
        return mc_CharactersWaitingRoom;
    }

}
