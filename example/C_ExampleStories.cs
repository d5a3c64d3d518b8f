using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static C_ExampleObjects;

/// <summary>
/// The story preview scene: a testStories with the five stories and a testStoriesTimer with its
/// text. It presses story 1 as the scene's button would and prints the story shown and the timer's
/// text as they change.
/// </summary>
public class C_ExampleStories
{
    public testStories mc_Stories;
    public C_Story[] mmc_Stories = new C_Story[5];
    public Text mh_Text;

    public C_ExampleStories()
    {
        PlayerLoop.Reset();
        mh_Text = f_Add<Text>("TimerText", null, 0, 0);
        testStoriesTimer timer = f_Set(f_Add<testStoriesTimer>("Timer", null, 0, 0), "mh_text", mh_Text);
        for (int i = 0; i < 5; i++)
        {
            mmc_Stories[i] = f_Add<C_Story>("Story" + (i + 1), null, 0, 0);
            f_Set(mmc_Stories[i], "mh_objThis", mmc_Stories[i].gameObject);
        }
        mc_Stories = f_Set(f_Add<testStories>("Stories", null, 0, 0), "mmc_stories", mmc_Stories, "mc_timer", timer);
        PlayerLoop.Step(C_ExampleHost.STEP);
    }

    public string f_Shown()
    {
        foreach (C_Story story in mmc_Stories) { if (story.gameObject.activeSelf) return story.name; }
        return "none";
    }

    public void f_Play(TextWriter output, float seconds)
    {
        mc_Stories.f_StartStory(1);
        string shown = null, text = null;
        int second = -1;
        for (int i = 0; i < seconds / C_ExampleHost.STEP; i++)
        {
            PlayerLoop.Step(C_ExampleHost.STEP);
            if (f_Shown() != shown) { shown = f_Shown(); output.WriteLine("story: " + shown); }
            if ((int)Time.time == second || mh_Text.text == text) continue;
            second = (int)Time.time;
            text = mh_Text.text;
            output.WriteLine("timer: " + text);
        }
    }
}
