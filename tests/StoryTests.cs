// The story evolutions, the endings and the Ending scene, played through the player.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the story: gauge-filling feeds that reach event stages, the endings and their unlocks, and
/// the Ending scene as opened from the PictureBook. Each test presets the stage, gauge and endings
/// through DBHandler before it runs the player.
/// </summary>
public class StoryTests
{
    // Taps through an ending of the given number of lines, and once more to leave it.
    private static string TapThrough(int lines)
    {
        // For 5 lines this gives "wait 1.5", then five taps each followed by "wait 1", then "wait
        // 1".
        return "wait 1.5\n" + string.Concat(System.Linq.Enumerable.Repeat("tap 320 568\nwait 1\n", lines)) + "wait 1\n";
    }

    [Fact]
    public void StageSixPlaysEventOneAndEvolvesOnTheWayBack()
    {
        // At stage 6, 0.9 plus a feed fills the gauge and plays event 1.
        string prefs = Play.Opened(6);
        DBHandler.SetEvolveGauge(0.9f);
        string output = Play.Run(prefs, Play.ToGame + "click Eat\nwait 2\nshow\nclick Skip\nwait 7\nshow\n");
        Assert.StartsWith("EventText label \"Event 1, line 1.", Play.Last(output, "EventText"));
        Assert.Contains("scene Event\nAudioSource play bgm_oped\nscene Event", output);
        // After Skip the evolution to stage 7 runs, with its own background and chara08 sprite.
        Assert.Contains("NativePlugin.GASendEvent Evolve chara7\n", output);
        Assert.StartsWith("Background sprite logcabin_background", Play.Last(output, "Background"));
        Assert.StartsWith("Chara sprite chara08_wait01", Play.Last(output, "Chara"));
        Assert.Equal(7, DBHandler.GetCharaID());
    }

    [Fact]
    public void AfterTheFirstEndingSixSevenAndEightPlayEventsTwoThreeAndFour()
    {
        string[] events = { "Event 2", "Event 3", "Event 4" };
        for (int stage = 6; stage <= 8; stage++)
        {
            string prefs = Play.Opened(stage);
            // After ending 1 the events shift to 2, 3 and 4, and the evolution events gain a "_2"
            // suffix.
            DBHandler.EndingGet(1);
            DBHandler.SetEvolveGauge(0.9f);
            string output = Play.Run(prefs, Play.ToGame + "click Eat\nwait 2\nshow\nclick Skip\nwait 7\nshow\nclick Eat\nwait 1\n");
            Assert.StartsWith("EventText label \"" + events[stage - 6], Play.Last(output, "EventText"));
            if (stage < 8)
            {
                Assert.Contains("NativePlugin.GASendEvent Evolve chara" + (stage + 1) + "_2\n", output);
                Assert.Equal(stage + 1, DBHandler.GetCharaID());
            }
            else
            {
                // The choice panel opens and the game's buttons are shut.
                Assert.NotNull(Play.Last(output, "MaskingOK"));
                Assert.NotNull(Play.Last(output, "MaskingNG"));
                Assert.StartsWith("Chara sprite chara09_wait0", Play.Last(output, "Chara"));
                Assert.DoesNotContain("se_eat", output.Substring(output.LastIndexOf("scene Event")));
                Assert.Equal(8, DBHandler.GetCharaID());
            }
        }
    }

    [Fact]
    public void FirstEndingResetsAndRestartsAtTheAfterEndingLookWithTheReviewPromptOnce()
    {
        string prefs = Play.Opened(7);
        DBHandler.SetEvolveGauge(0.9f);
        // From stage 7 the feed leads to ending 1's five lines, then back to the Game scene with
        // ReviewAlert.
        string output = Play.Run(prefs, Play.ToGame + "click Eat\nwait 2\n" + TapThrough(5) + "show\n");
        Assert.Contains("NativePlugin.GASendEvent EndingGet ending1\nscene Ending\n", output);
        Assert.Contains("scene Game\nAudioSource play bgm_home\nNativePlugin.ReviewAlert\n", output);
        // The reset lands on stage 9, with an empty gauge, the chara10 sprite and 100 marked.
        Assert.StartsWith("Chara sprite chara10_wait0", Play.Last(output, "Chara"));
        Assert.StartsWith("EvolveSlider slider 0 ", Play.Last(output, "EvolveSlider"));
        Assert.True(DBHandler.IsEndingGet(1));
        Assert.Equal(9, DBHandler.GetCharaID());
        Assert.True(DBHandler.IsCharaGet(100));

        // A new launch does not show ReviewAlert again.
        output = Play.Run(prefs, Play.ToGame);
        Assert.DoesNotContain("ReviewAlert", output);
    }

    [Fact]
    public void TheChoiceGivesEndingTwoOrThreeAndBothUnlockFour()
    {
        string[] buttons = { "MaskingOK", "MaskingNG" };
        string prefs = Play.Opened();
        DBHandler.EndingGet(1);
        // One ending seen is counted, so each ending below raises the count to 2, then 3.
        DBHandler.AddEndingLookCount();
        for (int ending = 2; ending <= 3; ending++)
        {
            // From 0, eight advances reach 8. On the second pass from 9, the first advance wraps
            // to 1 and seven more reach 8.
            for (int i = 0; i < 8; i++) DBHandler.AddCharaID();
            DBHandler.SetEvolveGauge(0.9f);
            string output = Play.Run(prefs, Play.ToGame + "click Eat\nwait 2\nclick Skip\nwait 1.5\nclick " + buttons[ending - 2] + "\nwait 1\n" + TapThrough(3));
            Assert.Contains("NativePlugin.GASendEvent EndingGet ending" + ending + "\n", output);
            Assert.Contains("scene Ending\nAudioSource play bgm_oped\n", output);
            Assert.EndsWith("scene Title\nAudioSource play bgm_home\n", output);
            Assert.True(DBHandler.IsEndingGet(ending));
            // Ending 4 unlocks only once both 2 and 3 are got.
            Assert.Equal(ending == 3, DBHandler.IsEndingGet(4));
            Assert.Equal(ending, DBHandler.GetEndingLookCount());
            Assert.Equal(0f, DBHandler.GetEvolveGauge());
            // Each of these endings returns to the Title with the gauge at 0 and the stage at 9.
            Assert.Equal(9, DBHandler.GetCharaID());
        }
    }

    [Fact]
    public void EndingFadesInEachLineOnATapWithItsStillAndBlinkingPrompt()
    {
        string prefs = Play.Opened();
        DBHandler.EndingGet(1);
        string output = Play.Run(prefs, Play.ToGame + "click PictureBook\nwait 1\nclick Ending1\nwait 0.5\nshow\nwait 1\nshow\nwait 0.5\nshow\n"
            + "tap 320 568\nwait 1\ntap 320 568\nwait 0.3\nshow\nwait 1\nshow\ntap 320 568\nwait 1\ntap 320 568\nwait 1\ntap 320 568\nwait 2\n");
        string[] text = Play.Lines(output, "EndingText");
        string[] prompt = Play.Lines(output, "TapPrompt");
        // At 0.5 s the first line is still fading in, and it is full by 1.5 s.
        Assert.True(Play.Value(text[0], "alpha") < 1);
        Assert.StartsWith("EndingText label \"Ending one, line one.\" alpha 1 ", text[1]);
        // The prompt blinks while a line waits for a tap.
        Assert.NotEqual(prompt[1].Contains(" off "), prompt[2].Contains(" off "));
        // The second line fades in after the tap.
        Assert.StartsWith("EndingText label \"Ending one, line two.\"", text[3]);
        Assert.True(Play.Value(text[3], "alpha") < 1);
        // After the last line the still shows in full with an empty label, and Back appears.
        Assert.StartsWith("Still sprite ending1_still alpha 1 ", Play.Lines(output, "Still")[4]);
        Assert.StartsWith("EndingText label \"\"", text[4]);
        Assert.NotNull(Play.Last(output, "Back"));
        // Leaving the ending returns to the PictureBook and its music.
        Assert.EndsWith("scene PictureBook\nAudioSource play bgm_picturebook\n", output);
    }
}
