// The DBHandler rules that the game rests on, through ExtendPrefs and the prefs file.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks DBHandler's saved rules on a fresh prefs file from Play.Prefs, one file per test. Reload
/// re-reads that file between steps, so each assert sees only what reached it. The tests cover the
/// stage counter and its wrap after an ending, the syringe bounds, the talk-seen bits and
/// percentages, the sound flag, the count of endings seen, and the feed time.
/// </summary>
public class DBHandlerTests
{
    // Reads the prefs file again, so only what was saved counts.
    private static void Reload() { PlayerPrefs.path = PlayerPrefs.path; }

    [Fact]
    public void StageAdvancesToEightThenWrapsAfterResetWithTheAfterEndingLook()
    {
        Play.Prefs();
        Assert.Equal(0, DBHandler.GetCharaID());
        // Nine advances from 0 expect 8, so the ninth is held at the top.
        for (int i = 0; i < 9; i++) DBHandler.AddCharaID();
        Reload();
        Assert.Equal(8, DBHandler.GetCharaID());
        // Every stage passed on the way, from 1 to 8, is marked as got; 101 is not.
        Assert.True(DBHandler.IsCharaGet(1) && DBHandler.IsCharaGet(8));
        Assert.False(DBHandler.IsCharaGet(101));

        DBHandler.EndingGet(1);
        // With ending 1 got, the reset puts the stage at 9 and marks 100.
        DBHandler.ResetCharaID();
        Reload();
        Assert.Equal(9, DBHandler.GetCharaID());
        Assert.True(DBHandler.IsCharaGet(100));

        // From 9 the next advance wraps to 1 and marks 101.
        DBHandler.AddCharaID();
        Reload();
        Assert.Equal(1, DBHandler.GetCharaID());
        Assert.True(DBHandler.IsCharaGet(101));
        // The test expects 100 * 8 / 9, about 88.889, checked to 3 decimal places.
        Assert.Equal(100f * 8 / 9, DBHandler.GetCharaPercent(), 3);
    }

    [Fact]
    public void SyringesStopAtThreeAndAtZero()
    {
        Play.Prefs();
        Assert.Equal(0, DBHandler.GetDrugNum());
        // Four adds from 0 stop at 3, and the four subtractions below stop at 0.
        for (int i = 0; i < 4; i++) DBHandler.AddDrugNum();
        Reload();
        Assert.Equal(3, DBHandler.GetDrugNum());
        for (int i = 0; i < 4; i++) DBHandler.SubDrugNum();
        Reload();
        Assert.Equal(0, DBHandler.GetDrugNum());
    }

    [Fact]
    public void TalkSeenBitsCountForTwentyFiveOrForBothKeys()
    {
        Play.Prefs();
        Assert.Equal(0f, DBHandler.GetTalkPercent(2, 25));
        // Ids 0 to 9 set ten bits, and the repeat of 3 adds none; 27 stays in the first key above
        // bit 24, while 35 lands in the second key as bit 3.
        for (int id = 0; id < 10; id++) DBHandler.TalkGet(2, id);
        DBHandler.TalkGet(2, 3);
        DBHandler.TalkGet(2, 27);
        DBHandler.TalkGet(2, 35);
        // Save writes the set values to the file before Reload reads it back.
        PlayerPrefs.Save();
        Reload();
        Assert.Equal(1 << 3, PlayerPrefs.GetInt("CharaTalk2_2"));
        // 25 counts the first 25 bits only; another size counts both keys.
        Assert.Equal(40f, DBHandler.GetTalkPercent(2, 25));
        // With size 25, ten of the first 25 bits give 40%; with size 30, both keys count 12 bits
        // (0 to 9, 27 and 35), and 12 of 30 is also 40%.
        Assert.Equal(40f, DBHandler.GetTalkPercent(2, 30));
        Assert.Equal(0f, DBHandler.GetTalkPercent(3, 30));
    }

    [Fact]
    public void SoundFlagStartsOnAndToggles()
    {
        Play.Prefs();
        Assert.True(DBHandler.GetSoundFlag());
        DBHandler.ChangeSoundFlag();
        Assert.False(DBHandler.GetSoundFlag());
        DBHandler.ChangeSoundFlag();
        Assert.True(DBHandler.GetSoundFlag());
    }

    [Fact]
    public void ReviewIsDueOncePerEndingSeen()
    {
        Play.Prefs();
        // With no ending seen and none looked at, nothing is due.
        Assert.True(DBHandler.IsAfterEndingReviewLooked());
        DBHandler.AddEndingLookCount();
        Assert.Equal(1, DBHandler.GetEndingLookCount());
        Assert.False(DBHandler.IsAfterEndingReviewLooked());
        DBHandler.AfterEndingReviewLooked();
        Assert.True(DBHandler.IsAfterEndingReviewLooked());
        DBHandler.AddEndingLookCount();
        Assert.False(DBHandler.IsAfterEndingReviewLooked());
    }

    [Fact]
    public void FeedTimeAndViewCountAreKeptUntilDeleteAll()
    {
        Play.Prefs();
        // A fresh file has no feed time.
        Assert.Null(DBHandler.GetFeedTime());
        DBHandler.SetFeedTime();
        DBHandler.SaveFeedViewNum(7);
        Reload();
        Assert.True(long.Parse(DBHandler.GetFeedTime()) > 0);
        Assert.Equal(7, DBHandler.GetFeedViewNum());
        // DeleteAll clears both values, and the view count then reads as 0.
        DBHandler.DeleteAll();
        Assert.Null(DBHandler.GetFeedTime());
        Assert.Equal(0, DBHandler.GetFeedViewNum());
    }
}
