// The info panel, sound, buttons, the Android ads and back key, and saving, played through the
// player.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the shell around the Game scene: the info panel's scale animation and tap blocker, the
/// sound toggle, button fades, Android ad plugin calls and the back key, and saving across runs.
/// The Android tests pass --os and --screen so the player takes that platform's paths. Most asserts
/// compare exact runs of printed lines, so the order of scene, audio and plugin output matters.
/// </summary>
public class ShellTests
{
    [Fact]
    public void InfoGrowsWithAnOvershootAndItsBlockerCatchesTapsUntilItShrinks()
    {
        string output = Play.Run(Play.Opened(), Play.ToGame + "click Info\nwait 0.1\nshow\nwait 0.15\nshow\nwait 1\nshow\n"
            + "click Eat\nclick InfoBack\nwait 1\nshow\nclick Info\nwait 1\nclick Info\nwait 1\nclick Eat\n");
        // The back button sits at -300 times the panel's scale.
        float[] y = System.Array.ConvertAll(Play.Lines(output, "InfoBack"), line => Play.Value(line, "at", 1));
        // At 0.1 s the panel's scale is below 1, so the button sits between 0 and -300.
        Assert.InRange(y[0], -299, -1);
        // At 0.25 s the scale overshoots past 1, and then it settles back up.
        Assert.True(y[1] < -300);
        Assert.InRange(y[2], y[1] + 1, -200);
        // One second after InfoBack the panel has shrunk to nothing.
        Assert.Equal(0f, y[3]);
        Assert.StartsWith("InfoText label \"Character 0: placeholder info text.\"", Play.Last(output, "InfoText"));
        // Start and the four panel clicks each play se_push. The Eat under the open panel is
        // caught, so the only se_eat is from the last Eat, at the very end.
        Assert.Equal(5, Regex.Matches(output, "se_push").Count);
        Assert.Single(Regex.Matches(output, "se_eat"));
        Assert.EndsWith("se_eat\n", output);
    }

    [Fact]
    public void SoundButtonTurnsMusicAndEffectsOffAndOn()
    {
        string prefs = Play.Opened();
        string output = Play.Run(prefs, Play.ToGame + "click Sound\nshow\nclick Eat\nwait 1.5\nclick Sound\nshow\nclick Eat\n");
        // Sound off pauses the home music before the Game scene prints.
        Assert.EndsWith("AudioSource pause bgm_home\nscene Game\n", output.Substring(0, output.IndexOf("Fade sprite")));
        Assert.StartsWith("Sound sprite btn_sound_off ", Play.Lines(output, "Sound")[0]);
        Assert.StartsWith("Sound sprite btn_sound_on ", Play.Lines(output, "Sound")[1]);
        // The Eat with sound off is silent, so only the second one is heard.
        Assert.Single(Regex.Matches(output, "se_eat"));
        // Turning the sound back on plays the music again.
        Assert.EndsWith("AudioSource play bgm_home\nscene Game\n", output.Substring(0, output.LastIndexOf("Fade sprite")));
        // The flag is saved as on.
        Assert.True(DBHandler.GetSoundFlag());
    }

    [Fact]
    public void AButtonFadesToItsSceneWithItsSound()
    {
        string output = Play.Run(Play.Opened(), Play.ToGame + "click PictureBook\nwait 0.2\nshow\nwait 0.25\nshow\n");
        // At 0.2 s the fade has reached an alpha of about 0.52.
        Assert.Equal(0.52f, Play.Value(Play.Lines(output, "Fade")[0], "alpha"), 2);
        Assert.EndsWith("AudioSource play once se_push\nscene Game\n", output.Substring(0, output.IndexOf("Fade sprite")));
        // The PictureBook scene starts its own music and clears the fade.
        Assert.Contains("scene PictureBook\nAudioSource play bgm_picturebook\nscene PictureBook\nFade sprite fade alpha 0 ", output);
    }

    [Fact]
    public void AndroidAdsFollowTheScenesFadesAndHelp()
    {
        const string plugin = "Android jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin.";
        // The Android OS string and the 1080x2160 screen select the plugin calls that follow.
        string output = Play.Run(Play.Prefs(), "click OfferWall\nclick Start\nwait 1\nclick Skip\nwait 1\nresume\n"
            + "click HelpBack\nwait 1\nclick PictureBook\nwait 1\nclick Icon0\nwait 1\n", "--os", "Android OS 4.4", "--screen", "1080x2160");
        string[] title =
        {
            "initIconAd(currentActivity)", "setIconAd(currentActivity, 216, 216, 843, 172)", "loadIconAd(currentActivity)",
            "invisibleIconAd(currentActivity)", "setPopupProbability(3)", "loadPopupAd(currentActivity, Main Camera)",
        };
        // The Title first sets up the icon ads and the popup in this order.
        Assert.StartsWith("scene Title\n" + plugin + string.Join("\n" + plugin, title) + "\n", output);
        Assert.Contains(plugin + "activateGF(currentActivity, False, True, True)\n", output);
        Assert.Contains("Android jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show(currentActivity)\n", output);
        // Hidden at the fade, shown in Game, hidden again by the help; on resume the wall and icons.
        Assert.Contains(plugin + "invisibleIconAd(currentActivity)\nAudioSource play once se_push\nscene Event\n", output);
        Assert.Contains("scene Game\n" + plugin + "visibleIconAd(currentActivity)\nAudioSource play bgm_home\n" + plugin + "invisibleIconAd(currentActivity)\n", output);
        // A resume prints the Android line, then activates the wall, starts the icons and reloads
        // the popup.
        Assert.Contains(plugin + "invisibleIconAd(currentActivity)\nAndroid\n" + plugin + "activateGF(currentActivity, False, True, True)\n"
            + plugin + "activateGF(currentActivity, False, True, False)\n" + plugin + "startIconAd(currentActivity)\n"
            + plugin + "setPopupProbability(3)\n" + plugin + "loadPopupAd(currentActivity, Main Camera)\n", output);
        Assert.Contains("scene PictureDetail\n" + plugin + "visibleIconAd(currentActivity)\n", output);
    }

    [Fact]
    public void AndroidBackKeyQuitsOncePressedAndSaves()
    {
        string prefs = Play.Opened();
        // Escape outside Android quits nothing, and the Title stays up.
        string output = Play.Run(prefs, "key escape\nshow\n");
        Assert.DoesNotContain("ApplicationQuit", output);
        Assert.NotNull(Play.Last(output, "Start"));

        output = Play.Run(prefs, Play.ToGame + "click Chara\nkey escape\nshow\n", "--os", "Android OS 4.4");
        // On Android, escape quits as the last output, after saving the talk bit from the Chara
        // click.
        Assert.EndsWith("AudioSource play bgm_home\nNativePlugin.ApplicationQuit\n", output);
        Assert.True(PlayerPrefs.HasKey("CharaTalk0"));
    }

    [Fact]
    public void SavedStateSurvivesAQuitAndANewStart()
    {
        string prefs = Play.Opened(1);
        DBHandler.EndingGet(2);
        // Only the first Sound click counts; the one after quit changes nothing.
        Play.Run(prefs, Play.ToGame + "click Chara\nclick Sound\nclick Inj\nwait 1\nquit\nclick Sound\n");
        string output = Play.Run(prefs, Play.ToGame + "show\n");
        // Sound off at start makes the player play and then pause the music in each scene.
        Assert.StartsWith("scene Title\nAudioSource play bgm_home\nAudioSource pause bgm_home\nscene Game\nAudioSource play bgm_home\nAudioSource pause bgm_home\n", output);
        Assert.StartsWith("Sound sprite btn_sound_off ", Play.Last(output, "Sound"));
        // The injection saved 2 syringes and a gauge of 0.8, still at stage 1.
        Assert.StartsWith("Chara sprite chara02_wait0", Play.Last(output, "Chara"));
        Assert.StartsWith("DrugNum label \"2\"", Play.Last(output, "DrugNum"));
        Assert.StartsWith("EvolveSlider slider 0.8 ", Play.Last(output, "EvolveSlider"));
        // With the opening seen, the help does not show again.
        Assert.Null(Play.Last(output, "HelpBoard"));
        Assert.True(DBHandler.IsCharaGet(1) && DBHandler.IsEndingGet(2));
        Assert.True(PlayerPrefs.HasKey("CharaTalk1"));
        Assert.False(DBHandler.GetSoundFlag());
    }
}
