// The Title, the opening story event and the first-launch help, played through the player from a
// fresh prefs file.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the Title, the opening Event and the first-launch help from fresh prefs files. Between
/// runs the tests mark DBHandler state directly to check what a later launch skips.
/// </summary>
public class StartTests
{
    [Fact]
    public void TitlePulsesThenFirstLaunchGivesSyringesAndTheOpening()
    {
        string prefs = Play.Prefs();
        string output = Play.Run(prefs, "show\nwait 0.5\nshow\nwait 1.5\nshow\nclick Start\nwait 0.2\nshow\nwait 0.5\n");
        float[] alpha = System.Array.ConvertAll(Play.Lines(output, "Start"), line => Play.Value(line, "alpha"));
        // The Start button's alpha is 1 at start and 0.46 at 0.5 s, then higher again by 2 s.
        Assert.Equal(new[] { 1f, 0.46f }, alpha[..2]);
        Assert.True(alpha[2] > alpha[1]);
        // 0.2 s after the click the alpha is 0.87.
        Assert.Equal(0.87f, alpha[3]);
        Assert.Contains("AudioSource play bgm_home", output);
        Assert.Contains("AudioSource play once se_push", output);
        Assert.EndsWith("scene Event\nAudioSource play bgm_oped\n", output);
        // The first launch grants 3 syringes and sets their clock.
        Assert.Equal(3, DBHandler.GetDrugNum());
        Assert.NotNull(DBHandler.GetDrugTime());

        // Once the opening is marked as looked, Start skips the Event scene and grants no more
        // syringes.
        DBHandler.OpeningLooked();
        output = Play.Run(prefs, Play.ToGame);
        Assert.Contains("scene Game", output);
        Assert.DoesNotContain("scene Event", output);
        Assert.Equal(3, DBHandler.GetDrugNum());
    }

    [Fact]
    public void OpeningScrollsUpThenLoadsTheGame()
    {
        string output = Play.Run(Play.Prefs(), "click Start\nwait 1\nshow\nwait 1\nshow\nwait 22\n");
        string[] lines = Play.Lines(output, "EventText");
        Assert.StartsWith("EventText label \"Opening, line 1.\\nOpening, line 2.", lines[0]);
        // The text starts below -440 and rises 50 units in one second.
        Assert.True(Play.Value(lines[0], "at", 1) < -440);
        Assert.Equal(50f, Play.Value(lines[1], "at", 1) - Play.Value(lines[0], "at", 1), 2);
        Assert.EndsWith("scene Game\nAudioSource play bgm_home\n", output);
    }

    [Fact]
    public void SkipGoesToTheGameAtOnce()
    {
        string output = Play.Run(Play.Prefs(), "click Start\nwait 1\nclick Skip\nwait 0.5\n");
        // Skip pushes straight into the Game scene and its music.
        Assert.EndsWith("AudioSource play once se_push\nscene Game\nAudioSource play bgm_home\n", output);
    }

    [Fact]
    public void FirstGameShowsTheHelpUntilItsButtonReturnsToTheGame()
    {
        string prefs = Play.Prefs();
        string output = Play.Run(prefs, "click Start\nwait 1\nclick Skip\nwait 1\nshow\nwait 0.5\nshow\nclick Eat\nclick Chara\nclick HelpBack\nwait 1\nshow\nclick Eat\n");
        string[] prompt = Play.Lines(output, "HelpTap");
        Assert.Equal(2, prompt.Length);
        // The tap prompt blinks between the two shows.
        Assert.NotEqual(prompt[0].Contains(" off "), prompt[1].Contains(" off "));
        Assert.Matches("^Chara sprite chara01_wait0[12] alpha 1 at \\(0, 0\\)$", Play.Lines(output, "Chara")[0]);
        Assert.StartsWith("DrugNum label \"3\"", Play.Last(output, "DrugNum"));
        Assert.StartsWith("EvolveSlider slider 0 ", Play.Last(output, "EvolveSlider"));
        Assert.True(DBHandler.IsOpeningLooked());
        Assert.True(DBHandler.IsCharaGet(0));
        // The game's buttons and the character took no tap while the help showed.
        string beforeBack = output.Substring(0, output.LastIndexOf("scene Game"));
        Assert.DoesNotContain("se_eat", beforeBack);
        Assert.DoesNotContain("TalkText", beforeBack);
        Assert.Equal(2, Play.Lines(output, "HelpBoard").Length);
        // After HelpBack the Eat works again.
        Assert.EndsWith("AudioSource play once se_eat\n", output);

        // A second launch shows no help.
        output = Play.Run(prefs, Play.ToGame + "show\n");
        Assert.Null(Play.Last(output, "HelpBoard"));
    }
}
