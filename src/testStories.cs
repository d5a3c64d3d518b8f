using UnityEngine;

/// <summary>
/// Plays a list of stories one after another, each for a fixed time, and restarts a timer when each
/// one ends.
/// </summary>
public class testStories : MonoBehaviour
{
    [SerializeField] private C_Story[] mmc_stories;
    [SerializeField] private testStoriesTimer mc_timer;
    private System.Collections.IEnumerator m_storyLength;

    private void Awake()
    {
        foreach(C_Story story in mmc_stories)
        {
            story.f_ResetStory();
        }
    }

    /// <summary>
    /// storyID is one-based here: 0 stops the pending story wait and the timer, 1 plays the first
    /// story. Every story is reset first so only one is active.
    /// </summary>
    public void f_StartStory(int storyID)
    {
        foreach(C_Story story in mmc_stories)
        {
            story.f_ResetStory();
        }

        if(storyID > 0)
        {
            mmc_stories[storyID - 1].f_SetStoryState(true);
            // The wait uses the zero-based index, so storyLength sees 0 for the first story.
            f_WaitStory(storyID - 1);
        }
        else
        {
            if (m_storyLength != null)
            {
                StopCoroutine(m_storyLength);
            }
            mc_timer.f_ResetTimer();
        }
    }

    private void f_WaitStory(int storyID)
    {
        if (m_storyLength != null)
        { 
            StopCoroutine(m_storyLength);
        }
        // Any earlier wait is stopped first so two chains never advance stories at once.
        m_storyLength = storyLength(storyID);
        StartCoroutine(m_storyLength);
    }

    private System.Collections.IEnumerator storyLength(int storyID)
    {
       switch(storyID)
        {
            // Story 1
            case 0:
                yield return new WaitForSeconds(13f);
                break;

            // Story 2
            case 1:
                yield return new WaitForSeconds(8f);
                break;

            // Story 3
            case 2:
                yield return new WaitForSeconds(18f);
                break;

            // Story 4
            case 3:
                yield return new WaitForSeconds(9.5f);
                break;

            // Story 5
            case 4:
                yield return new WaitForSeconds(10.5f);
                break;

            default:
                break;
        }
        // f_StartStory is one-based, so the next story after index storyID is storyID + 2, e.g.
        // index 0 after 13 seconds starts story 2. Past the last case the default waits nothing
        // and the next call indexes past the array.
        f_StartStory(storyID + 2);

        mc_timer.f_StartTimer();
    }
}
