/*
 * Drives the stories preview without the full game, sending its output to a StringWriter and
 * stepping the player loop, then checks which story is shown and what the timer prints.
 */
using System.IO;
using System.Linq;
using Xunit;

public class C_StoriesTests
{
    [Fact]
    public void StoryPreview_ResetsOnStart_ThenStoryTwoFollowsStoryOne_AndTheTimerCountsUp()
    {
        C_ExampleStories preview = new C_ExampleStories();
        Assert.Equal("none", preview.f_Shown());
        StringWriter output = new StringWriter();
        preview.f_Play(output, 17f);
        string[] lines = output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        Assert.Equal(new[] { "story: Story1", "story: Story2" }, lines.Where(l => l.StartsWith("story:")));
        Assert.Equal("Story2", preview.f_Shown());
        Assert.False(preview.mmc_Stories[0].gameObject.activeSelf);
        string[] timer = lines.Where(l => l.StartsWith("timer:")).ToArray();
        // The first two timer lines are skipped, and the next three must count up one second at a
        // time.
        Assert.Equal(new[] { "timer: 0.00 minutes : 1.00 seconds", "timer: 0.00 minutes : 2.00 seconds", "timer: 0.00 minutes : 3.00 seconds" }, timer.Skip(2).Take(3));
    }

    [Fact]
    public void StoryZero_StopsThePendingWait_SoNoStoryOrTimerStartsLater()
    {
        C_ExampleStories preview = new C_ExampleStories();
        preview.f_Play(new StringWriter(), 5f);
        preview.mc_Stories.f_StartStory(0);
        // Stepping the player loop 600 times gives any wait still pending time to fire.
        for (int i = 0; i < 600; i++) UnityEngine.PlayerLoop.Step(C_ExampleHost.STEP);
        Assert.Equal("none", preview.f_Shown());
        Assert.Equal("", preview.mh_Text.text);
    }
}
