/*
 * Base class for the game's scenes. It holds each scene's type and root object and hides the root
 * in f_Init. f_LoadScene resets the camera and an extra fader, shows the root, then calls
 * f_ResetScene before f_StartScene. Base f_StartScene registers the scene as current, so overrides
 * must call it. The step methods are empty defaults.
 */
using UnityEngine;
using System;
using System.Collections;

public abstract class C_Scene : MonoBehaviour, IScene
{
    private C_Scene m_this;

    [SerializeField]private C_Enums.SceneType me_sceneType;

    [SerializeField]private GameObject mh_objThis = null;

    public void f_Init()
    {
        m_this = this;
        mh_objThis.SetActive(false);
    }

    public virtual void f_LoadScene()
    {
        // Every load puts the camera back to size 1 at the origin, keeping its z so it still sees
        // the sprites.
        Camera.main.orthographicSize = 1;
        Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);

        C_Core.f_GetAdditionalFadder().f_SetValue(0);
        mh_objThis.SetActive(true);
        f_ResetScene();
        f_StartScene();
    }

    public virtual void f_StartScene() 
    {
        C_Core.f_GetGameScenes().f_SetCurrentMainScene(f_GetSceneType());
    }

    public virtual void f_ResetScene() { }

    public void f_GoNextScene()
    {
        mh_objThis.SetActive(false);
    }

    public void f_ReturnScene()
    {
        mh_objThis.SetActive(true);
    }

    public virtual void f_EndScene()
    {
        // The string overload finds the coroutine by name, so overrides must keep the name
        // endScene.
        StartCoroutine("endScene");
    }

    public virtual IEnumerator endScene()
    {
        yield return null;
    }

    public C_Enums.SceneType f_GetSceneType() { return me_sceneType; }
    public C_Scene f_GetThis() { return m_this; }

    public virtual void f_SwitchToNextStep(bool update) { }
    public virtual void f_SwitchToStep(System.Enum step) { }
    public virtual System.Enum f_GetStep() { return null; }
}
