/*
 * Story window that scales in while fading up an extra overlay and plays the current animal's
 * story audio. After a wait that depends on the animal, it moves the current main scene to its
 * next step. Hiding scales the window back down, fades the overlay to zero, stops the story audio
 * and turns the story object off. The story array is indexed by the current animal's integer, so
 * its order must follow that numbering.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.UI;

public class C_UIStoryWindow : C_UIElement
{
    [SerializeField]
    AnimationCurve m_AnimationScale;
    [SerializeField]
    C_Story[] mmc_Stories;

    IEnumerator m_move;

    public override void f_StartElement()
    {

    }

    public override void f_ResetElement()
    {
        base.f_ResetElement();

        foreach (C_Story story in mmc_Stories)
        {
            story.f_ResetStory();
        }

        f_GetTransform().localScale = new Vector3(0, 0, 1);
    }

    public override void f_Move(Vector3 endPosition, bool show)
    {
        if (m_move != null)
        {
            StopCoroutine(m_move);
        }

        object[] parms = new object[] { show };
        m_move = move(parms);
        StartCoroutine(m_move);
    }

    public override IEnumerator move(object[] parms)
    {
        // Both show and hide turn this animal's story on first; only a finished hide turns it off.
        mmc_Stories[C_Core.f_GetGameScenes().f_GetCurrentAnimalInt()].f_SetStoryState(true);

        foreach (Collider2D colliders in f_GetColliders())
        {
            colliders.enabled = false;
        }

        float step = 0;
        float time = 1 / f_GetMoveTime();

        bool show = (bool)parms[0];

        Vector3 scaleFrom = Vector3.one;
        Vector3 scaleTo = Vector3.one;
        if (show)
        {
            float alphaFrom = 0;
            // InverseLerp(0, 0.5, step) reaches 1 at step 0.5, so the overlay reaches 0.75 alpha
            // halfway through the scale animation and stays there.
            float alphaTo = 0.75f;

            scaleFrom = new Vector3(0, 0, 1);

            C_Audio.f_PlayUI("StoryShow");
            C_Audio.f_PlayStoryFX(f_AnimalToStoryName(C_Core.f_GetGameScenes().f_GetCurrentAnimalEnum()));

            while (step < 1)
            {
                step += Time.smoothDeltaTime * time;
                step = step > 1 ? 1 : step;


                f_GetTransform().localScale = C_Math.Berp(scaleFrom, scaleTo, step);
                C_Core.f_GetAdditionalFadder().f_SetValue(Mathf.Lerp(alphaFrom, alphaTo, C_Math.Coserp(0, 1, Mathf.InverseLerp(0, 0.5f, step))));

                yield return null;
            }

            // Colliders are on only during the per-animal wait below.
            foreach (Collider2D colliders in f_GetColliders())
            {
                colliders.enabled = true;
            }
            switch (C_Core.f_GetGameScenes().f_GetCurrentAnimalEnum())
            {
                // Each wait subtracts twice the move time; for example, a move time of 0.5 gives
                // 12 seconds for the penguin. Any animal value not listed skips the wait.
                case C_Enums.Animal.Pinguin:
                    yield return new WaitForSeconds(13 - f_GetMoveTime() * 2);
                    break;
                case C_Enums.Animal.Lion:
                    yield return new WaitForSeconds(8 - f_GetMoveTime() * 2);
                    break;
                case C_Enums.Animal.Hippo:
                    yield return new WaitForSeconds(18 - f_GetMoveTime() * 2);
                    break;
                case C_Enums.Animal.Giraffe:
                    yield return new WaitForSeconds(9.5f - f_GetMoveTime() * 2);
                    break;
                case C_Enums.Animal.Crocodile:
                    yield return new WaitForSeconds(10.5f - f_GetMoveTime() * 2);
                    break;
            }


            foreach (Collider2D colliders in f_GetColliders())
            {
                colliders.enabled = false;
            }

            // Clearing the handle before the step switch means an f_Move call made during the
            // switch starts a new move and does not stop this coroutine, which is still running.
            m_move = null;

            C_Core.f_GetGameScenes().f_GetScene(C_Core.f_GetGameScenes().f_GetCurrentMainScene()).f_SwitchToNextStep(true);
        }
        else
        {
            // Hide fades from the overlay's current alpha, so it also works after a partial show.
            float alphaFrom = C_Core.f_GetAdditionalFadder().f_GetValueAlpha();
            float alphaTo = 0;


            scaleTo = new Vector3(0, 0, 1);

           

            C_Audio.f_PlayUI("StoryHide");
            C_Audio.f_StopStoryFX(f_AnimalToStoryName(C_Core.f_GetGameScenes().f_GetCurrentAnimalEnum()));

            while (step < 1)
            {
                step += Time.smoothDeltaTime * time;
                step = step > 1 ? 1 : step;

                f_GetTransform().localScale = Vector3.Lerp(scaleFrom, scaleTo, C_Math.Sinerp(0, 1, step));
                C_Core.f_GetAdditionalFadder().f_SetValue( Mathf.Lerp(alphaFrom, alphaTo, C_Math.Sinerp(0, 1, Mathf.InverseLerp(0, 0.5f, step))));

                yield return null;
            }

            mmc_Stories[C_Core.f_GetGameScenes().f_GetCurrentAnimalInt()].f_SetStoryState(false);

            m_move = null;

        }

    }

    /// <summary>
    /// Maps each animal to the story sound name used both to play and to stop its story audio; any
    /// other value falls through to the default name.
    /// </summary>
    string f_AnimalToStoryName(C_Enums.Animal animal)
    {
        switch (animal)
        {
            case C_Enums.Animal.Pinguin:
                return "StoryPenguin";
            case C_Enums.Animal.Lion:
                return "StoryLion";
            case C_Enums.Animal.Hippo:
                return "StoryHippo";
            case C_Enums.Animal.Giraffe:
                return "StoryGiraffe";
            case C_Enums.Animal.Crocodile:
                return "StoryCrocodile";
            default:
                return "StoryPenguine";
        }
    }
}
