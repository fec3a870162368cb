// The character in the Game scene (idle, walking, talk, feed, injection, syringes over time,
// evolution), played through the player.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the player on a prefs file set up by Play.Opened and checks the Game scene through its
/// printed show lines: sprite names, alpha, positions, labels, sounds and plugin calls. After each
/// run Play.Run points PlayerPrefs back at the file, so DBHandler asserts read what the player
/// saved. X, Y and Left pull numbers out of show lines, and Near allows 2 units of slack. One test
/// drives InProcess with real sleeps, because the syringe clock counts in real time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// X takes the first number after the last "at" and Y the second.
    /// </summary>
    private static float X(string line) { return Play.Value(line, "at"); }
    private static float Y(string line) { return Play.Value(line, "at", 1); }

    // The seconds left on the syringe clock's "mm:ss" label.
    private static int Left(string line)
    {
        // The groups are minutes and seconds, so "05:30" gives 5 * 60 + 30 = 330.
        Match time = Regex.Match(line, "label \"(\\d\\d):(\\d\\d)\"");
        return int.Parse(time.Groups[1].Value) * 60 + int.Parse(time.Groups[2].Value);
    }

    // The shadow follows the character's place of the frame before, at most 2 units away.
    private static void Near(float expected, float actual) { Assert.InRange(actual, expected - 2, expected + 2); }

    [Fact]
    public void IdleFramesSwapThenTheCharacterWalksAndFollowsATap()
    {
        // Stage 1 draws chara02 sprites, as the asserts below expect.
        string prefs = Play.Opened(1);
        // Screen (120, 668) is (-200, 100) in the walk area.
        string output = Play.Run(prefs, Play.ToGame + "show\nwait 0.2\nshow\nwait 2\nshow\ntap 120 668\nwait 0.5\nshow\n");
        string[] chara = Play.Lines(output, "Chara");
        string[] shadow = Play.Lines(output, "Shadow");
        Assert.StartsWith("Chara sprite chara02_wait0", chara[0]);
        // After 0.2 s the idle frame has changed, and the character is still at the origin.
        Assert.NotEqual(chara[0], chara[1]);
        Assert.EndsWith("at (0, 0)", chara[1]);

        // The route starts towards the right column, facing right: character 1's shadow sits left.
        Assert.StartsWith("Chara sprite chara02_walk0", chara[2]);
        // Walking right, the shadow trails about 50 to the left and 100 below.
        Assert.True(X(chara[2]) > 0);
        Near(X(chara[2]) - 50, X(shadow[2]));
        Near(Y(chara[2]) - 100, Y(shadow[2]));

        // The tap turns it left towards the tap; the shadow moves to its right.
        Assert.True(X(chara[3]) < X(chara[2]) - 50);
        Near(X(chara[3]) + 50, X(shadow[3]));
    }

    [Fact]
    public void CharacterZeroStaysPut()
    {
        string output = Play.Run(Play.Opened(), Play.ToGame + "wait 3\ntap 120 668\nwait 1\nshow\n");
        // At stage 0 neither waiting nor a tap moves the character from the origin, and its shadow
        // stays 140 below.
        Assert.Matches("^Chara sprite chara01_wait0[12] alpha 1 at \\(0, 0\\)$", Play.Last(output, "Chara"));
        Assert.EndsWith("at (0, -140)", Play.Last(output, "Shadow"));
    }

    [Fact]
    public void TalkTypesARandomLineBesideThePlayersThenEnds()
    {
        string prefs = Play.Opened();
        string output = Play.Run(prefs, Play.ToGame + "click Chara\nwait 0.35\nshow\nwait 1\nshow\nwait 2\nshow\n");
        // The player's line carries the id of the talk that was picked, which lies between 0 and
        // 24.
        int id = int.Parse(Regex.Match(Play.Lines(output, "PlayerText")[0], "Player (\\d+)\\.").Groups[1].Value);
        Assert.InRange(id, 0, 24);
        // At 0.35 s the label is only partly typed; by 1.35 s it is the full line for stage 0 and
        // that id.
        Assert.StartsWith("TalkText label \"Talk\"", Play.Lines(output, "TalkText")[0]);
        Assert.StartsWith("TalkText label \"Talk 0-" + id + ".\"", Play.Lines(output, "TalkText")[1]);
        Assert.StartsWith("Chara sprite chara01_talk0", Play.Lines(output, "Chara")[1]);
        // After 3 s the bubbles are gone and the character waits again.
        Assert.Equal(2, Play.Lines(output, "TalkText").Length);
        Assert.StartsWith("Chara sprite chara01_wait0", Play.Last(output, "Chara"));
        // The talk's bit is saved in CharaTalk0; for id 5 that is 32.
        Assert.Equal(1 << id, PlayerPrefs.GetInt("CharaTalk0"));
    }

    [Fact]
    public void FeedPlaysTheEatFramesAndAddsOneStep()
    {
        string prefs = Play.Opened();
        string output = Play.Run(prefs, Play.ToGame + "click Eat\nwait 0.1\nshow\nwait 0.2\nshow\nwait 1\nshow\n");
        string[] chara = Play.Lines(output, "Chara");
        Assert.Contains("AudioSource play once se_eat", output);
        // The frames go eat01 at 0.1 s, eat02 at 0.3 s, then back to waiting at 1.3 s.
        Assert.StartsWith("Chara sprite chara01_eat01", chara[0]);
        Assert.StartsWith("Chara sprite chara01_eat02", chara[1]);
        Assert.StartsWith("Chara sprite chara01_wait0", chara[2]);
        Assert.StartsWith("EvolveSlider slider 0.25 ", Play.Last(output, "EvolveSlider"));
        Assert.StartsWith("FeedNum label \"25252525\"", Play.Last(output, "FeedNum"));
        // One feed from an empty gauge gives 0.25, and the FeedNum pref stays 0.
        Assert.Equal(0.25f, DBHandler.GetEvolveGauge());
        Assert.Equal(0, PlayerPrefs.GetInt("FeedNum"));
    }

    [Fact]
    public void AFeedThatFillsTheGaugeStartsTheEvolutionAndRefusesMore()
    {
        string prefs = Play.Opened();
        DBHandler.SetEvolveGauge(0.8f);
        // 0.8 plus a feed fills the gauge, so the second click plays no se_eat and the evolution
        // event is sent.
        string output = Play.Run(prefs, Play.ToGame + "click Eat\nclick Eat\nwait 1.5\nshow\n");
        Assert.Single(Regex.Matches(output, "se_eat"));
        Assert.Contains("NativePlugin.GASendEvent Evolve chara1", output);
        Assert.True(Y(Play.Last(output, "Chara")) < 0);
    }

    [Fact]
    public void InjectionFliesTheSyringeAndAddsEightSteps()
    {
        // Stage 1 is used so the injection frames are chara02 ones.
        string prefs = Play.Opened(1);
        string output = Play.Run(prefs, Play.ToGame + "click Inj\nwait 0.1\nshow\nwait 0.2\nshow\nwait 0.3\nshow\nwait 0.5\nshow\n");
        string[] syringe = Play.Lines(output, "Syringe");
        string[] chara = Play.Lines(output, "Chara");
        // Only the shows at 0.1 s and 0.3 s print a Syringe, and it moves down and to the left
        // between them.
        Assert.Equal(2, syringe.Length);
        Assert.True(X(syringe[1]) < X(syringe[0]) && Y(syringe[1]) < Y(syringe[0]));
        Assert.StartsWith("Chara sprite chara02_drug01", chara[0]);
        Assert.StartsWith("Chara sprite chara02_drug02", chara[2]);
        Assert.StartsWith("Chara sprite chara02_wait0", chara[3]);
        Assert.Contains("AudioSource play once se_drug", output);
        // One syringe is used, 3 to 2, and the gauge rises from 0 to 0.8.
        Assert.StartsWith("DrugNum label \"2\"", Play.Last(output, "DrugNum"));
        Assert.StartsWith("EvolveSlider slider 0.8 ", Play.Last(output, "EvolveSlider"));
        Assert.Equal(2, DBHandler.GetDrugNum());
    }

    [Fact]
    public void NoSyringeNoInjection()
    {
        string prefs = Play.Opened(1);
        // Three subtractions empty the syringes, so the Inj click below does nothing.
        for (int i = 0; i < 3; i++) DBHandler.SubDrugNum();
        string output = Play.Run(prefs, Play.ToGame + "click Inj\nwait 1\nshow\n");
        Assert.Null(Play.Last(output, "Syringe"));
        Assert.DoesNotContain("se_drug", output);
        Assert.StartsWith("EvolveSlider slider 0 ", Play.Last(output, "EvolveSlider"));
    }

    [Fact]
    public void HoursAwayAddSyringesAndTheCountdownRuns()
    {
        string prefs = Play.Opened();
        for (int i = 0; i < 3; i++) DBHandler.SubDrugNum();
        // 70 minutes away is one full hour, worth one syringe, plus 10 minutes already counted
        // into the next hour, leaving 50:00 less the start-up seconds.
        ExtendPrefs.SetString("DrugTime", DateTime.Now.AddMinutes(-70).Ticks.ToString());
        string output = Play.Run(prefs, Play.ToGame + "show\nwait 2\nshow\npause\nresume\nwait 1\nshow\n");
        string[] time = Play.Lines(output, "DrugTime");
        // Ten minutes of the hour went by while away (a second more when the start was slow).
        Assert.InRange(Left(time[0]), 49 * 60 + 58, 49 * 60 + 59);
        // Two seconds of waiting take 2 off the clock; the pause and resume lose nothing, so the
        // next second takes 1 more.
        Assert.Equal(Left(time[0]) - 2, Left(time[1]));
        Assert.Equal(Left(time[0]) - 3, Left(time[2]));
        Assert.StartsWith("DrugNum label \"1\"", Play.Last(output, "DrugNum"));
        Assert.Equal(1, DBHandler.GetDrugNum());
    }

    [Fact]
    public void AnHourOfPlayAddsASyringeAndAFullCountHidesTheClock()
    {
        string prefs = Play.Opened();
        DBHandler.SubDrugNum();
        // With 3598 of the hour's 3600 seconds counted and the 1 s ToGame wait, the clock shows 0
        // or 1 s. The syringe it gives brings the count back to 3, and the clock's label goes
        // blank.
        DBHandler.SetNextDrugTime(3598);
        string output = Play.Run(prefs, Play.ToGame + "show\nwait 2\nshow\n");
        Assert.InRange(Left(Play.Lines(output, "DrugTime")[0]), 0, 1);
        Assert.StartsWith("DrugTime label \"\"", Play.Last(output, "DrugTime"));
        Assert.StartsWith("DrugNum label \"3\"", Play.Last(output, "DrugNum"));
    }

    [Fact]
    public void TheRealClockAndTheCountdownShareOneHourAcrossAStartAndAResume()
    {
        string prefs = Play.Opened();
        for (int i = 0; i < 3; i++) DBHandler.SubDrugNum();
        // No syringes, and 3597 s of the countdown's hour already counted.
        DBHandler.SetNextDrugTime(3597);
        using InProcess game = new InProcess(prefs);
        // At the start the real clock goes on from the countdown's part hour, and its syringe
        // starts the countdown again.
        game.Do(Play.ToGame);
        // Thread.Sleep lets real time pass outside the scripted waits.
        System.Threading.Thread.Sleep(3000);
        game.Do("wait 0.02\nshow");
        // The real clock's syringe restarted the countdown at a full hour, which shows as 59:59.
        Assert.Equal(1, DBHandler.GetDrugNum());
        Assert.StartsWith("DrugTime label \"59:59\"", Play.Last(game.Output, "DrugTime"));

        // A resume keeps the part hour too.
        game.Do("pause");
        DBHandler.SetNextDrugTime(3598);
        game.Do("resume");
        System.Threading.Thread.Sleep(2000);
        game.Do("wait 0.02");
        // After 2 s of real time, the 3598 s counted before the pause plus the real time give the
        // second syringe.
        Assert.Equal(2, DBHandler.GetDrugNum());

        // The countdown's own syringe starts the real clock's hour again: one syringe, not two.
        game.Do("pause");
        DBHandler.SetNextDrugTime(3599);
        // The count drops to 1, so the countdown's last second gives the syringe after the 1.1 s
        // wait.
        DBHandler.SubDrugNum();
        game.Do("resume\nwait 1.1");
        Assert.Equal(2, DBHandler.GetDrugNum());
        System.Threading.Thread.Sleep(1500);
        game.Do("wait 0.02");
        // 1.5 s later the real clock has not added another, because the countdown's syringe
        // restarted its hour.
        Assert.Equal(2, DBHandler.GetDrugNum());
    }

    [Fact]
    public void EvolutionFadesToTheNextStageAndCarriesTheOverflow()
    {
        string prefs = Play.Opened();
        // 0.5 plus the injection goes past full, and the part over full is carried: the gauge ends
        // at 0.6 rather than 0.
        DBHandler.SetEvolveGauge(0.5f);
        string output = Play.Run(prefs, Play.ToGame + "click Inj\nwait 1\nshow\nwait 1.5\nshow\nwait 3\nshow\nwait 4\nshow\ntap 320 1000\nwait 0.1\nshow\n");
        string[] chara = Play.Lines(output, "Chara");
        // At 1 s the character has sunk partway, between 0 and -100.
        Assert.True(Y(chara[0]) < 0 && Y(chara[0]) > -100);
        // At 2.5 s the old stage's sprite is fading out.
        Assert.StartsWith("Chara sprite chara01_wait01", chara[1]);
        Assert.True(Play.Value(chara[1], "alpha") < 1);
        // At 5.5 s the new stage's sprite stands at y -100.
        Assert.StartsWith("Chara sprite chara02_wait01", chara[2]);
        Assert.Equal(-100f, Y(chara[2]), 2);
        Assert.StartsWith("EvolveText0 label \"Stage 1 speech, line 1.\"", Play.Last(output, "EvolveText0"));
        Assert.StartsWith("EvolveText1 label \"Stage 1 speech, line 2.\"", Play.Last(output, "EvolveText1"));
        // The stage's two speech lines show, and the tap prompt is printed once.
        Assert.Single(Play.Lines(output, "EvolveTap"));
        Assert.Equal(2, Play.Lines(output, "EvolveBubbleSprite").Length);
        Assert.Contains("NativePlugin.GASendEvent Evolve chara1", output);
        Assert.StartsWith("EvolveSlider slider 0.6 ", Play.Last(output, "EvolveSlider"));
        // The stage advances to 1, which is marked as got.
        Assert.Equal(1, DBHandler.GetCharaID());
        Assert.True(DBHandler.IsCharaGet(1));
        Assert.Equal(0.6f, DBHandler.GetEvolveGauge(), 3);
    }
}
