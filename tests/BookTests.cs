// The picture book and the picture detail, played through the player.
using UnityEngine;
using Xunit;

public class BookTests
{
    private const string ToBook = Play.ToGame + "click PictureBook\nwait 1\n";

    [Fact]
    public void BookShowsUnlockedIconsAndOpensTheirDetail()
    {
        string prefs = Play.Opened(2);
        DBHandler.EndingGet(1);
        // Icon5 is clicked while still locked, so the next show is still the book; Icon2 then
        // opens the detail.
        string output = Play.Run(prefs, ToBook + "show\nclick Icon5\nclick Ending3\nwait 1\nshow\nclick Icon2\nwait 1\nshow\n");
        Assert.StartsWith("Icon0 sprite diary_chara01_2 ", Play.Lines(output, "Icon0")[0]);
        Assert.StartsWith("Icon2 sprite diary_chara03 ", Play.Lines(output, "Icon2")[0]);
        Assert.StartsWith("Icon5 sprite diary_secret ", Play.Lines(output, "Icon5")[0]);
        Assert.StartsWith("Ending1 sprite book_endbutton_1 ", Play.Lines(output, "Ending1")[0]);
        Assert.StartsWith("Ending3 sprite book_endbutton1 ", Play.Lines(output, "Ending3")[0]);
        Assert.Contains(" off ", Play.Lines(output, "Ending4")[0]);
        // A locked icon does nothing; an unlocked one opens its detail with the button sound.
        Assert.Equal(2, Play.Lines(output, "Icon5").Length);
        Assert.Contains("AudioSource play once se_push\nscene PictureDetail\n", output);
        // Icon2 opens the third character, so the detail starts on chara03's idle frame.
        Assert.StartsWith("Chara sprite chara03_wait0", Play.Last(output, "Chara"));
    }

    [Fact]
    public void DetailTalksOverTheWholeSheetAndEatsAndInjectsForFree()
    {
        string prefs = Play.Opened(2);
        DBHandler.EndingGet(1);
        // Having 101 makes the detail count the whole sheet of 30 lines, not only the first 25.
        DBHandler.CharaGet(101);
        string output = Play.Run(prefs, ToBook + "click Icon1\nwait 1\nshow\nclick Chara\nwait 3.5\nshow\n"
            + "click Eat\nwait 0.3\nshow\nwait 1\nclick Inj\nwait 0.3\nshow\nwait 1\nshow\n");
        string[] chara = Play.Lines(output, "Chara");
        Assert.StartsWith("TalkPercent label \"0%\"", Play.Lines(output, "TalkPercent")[0]);
        // One line seen of the whole sheet of 30.
        Assert.StartsWith("TalkPercent label \"3%\"", Play.Last(output, "TalkPercent"));
        Assert.StartsWith("Chara sprite chara02_wait0", chara[0]);
        Assert.StartsWith("Chara sprite chara02_eat0", chara[2]);
        Assert.StartsWith("Chara sprite chara02_drug01", chara[3]);
        Assert.StartsWith("Chara sprite chara02_wait0", chara[4]);
        Assert.Contains("se_eat", output);
        Assert.Contains("se_drug", output);
        // The detail's eat and injection leave the syringe count at 3 and the gauge at 0, and
        // write no FeedNum.
        Assert.Equal(3, DBHandler.GetDrugNum());
        Assert.Equal(0f, DBHandler.GetEvolveGauge());
        Assert.False(PlayerPrefs.HasKey("FeedNum"));

        // Without the +100 look, the first 25 lines count.
        prefs = Play.Opened(2);
        output = Play.Run(prefs, ToBook + "click Icon1\nwait 1\nclick Chara\nwait 1\nshow\n");
        // 1 of 25 is 4%.
        Assert.StartsWith("TalkPercent label \"4%\"", Play.Last(output, "TalkPercent"));
    }
}
