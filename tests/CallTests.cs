// The calls that no scene makes, and the button pulse and the Ending button's reset, each run in
// the test process through the player's own start and scenes.
using System.Linq;
using UnityEngine;
using Xunit;

public class CallTests
{
    private static T Find<T>(string name) where T : Component
    {
        return Engine.Objects.First(go => go.name == name).GetComponent<T>();
    }

    [Fact]
    public void WaitActionOutlivesALoadAndFadeInClearsTheScreen()
    {
        using InProcess game = new InProcess(Play.Prefs());
        bool ran = false;
        // The one-second wait must still fire after "click Start" loads Event, and only then.
        GameManager.WaitAction(1f, () => ran = Application.loadedLevelName == "Event");
        game.Do("click Start\nwait 0.9");
        Assert.False(ran);
        game.Do("wait 0.1");
        Assert.True(ran);

        Fade.FadeIn(0.1f, Color.black);
        game.Do("wait 0.05");
        // At 0.05 s of the 0.1 s fade the alpha reads 0.7; after the fade it is 0.
        Assert.Equal(0.7f, Find<UISprite>("Fade").color.a, 3);
        game.Do("wait 0.2");
        Assert.Equal(0f, Find<UISprite>("Fade").color.a, 3);
        Assert.Same(Singleton<SoundPlayer>.instance, Singleton<SoundPlayer>.instance);
    }

    [Fact]
    public void AndroidIconRectHalfAndReset()
    {
        using InProcess game = new InProcess(Play.Prefs(), "--os", "Android OS 4.4", "--screen", "1080x2160");
        // The numbers fit a scale of 1080 / 640 / 2 = 0.84375: 500 × 0.84375 = 421.875 and 128 ×
        // 0.84375 = 108. For y, half the letterbox ((2160 − 1136 × 1.6875) / 2 / 2 = 60.75) is
        // added to 30 × 0.84375 = 25.3125, giving 86.0625.
        Rect half = RectSet.GetRectHalf(500, 30, 128, 128);
        Assert.Equal(421.875f, half.x, 3);
        Assert.Equal(86.0625f, half.y, 2);
        Assert.Equal(108f, half.width, 3);
        Assert.Equal(108f, half.height, 3);
        IconInit.ResetIcon();
        string plugin = "Android jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin.";
        // Three 150 × 150 icon ads, 135 apart from x 80, all at y 900, are placed before they are
        // shown.
        Assert.EndsWith(plugin + "setIconAd(currentActivity, 150, 150, 80, 900)\n" + plugin + "setIconAd(currentActivity, 150, 150, 215, 900)\n"
            + plugin + "setIconAd(currentActivity, 150, 150, 350, 900)\n" + plugin + "visibleIconAd(currentActivity)\n", game.Output);
    }

    [Fact]
    public void GameSceneCallsMoveTheSpeechSpeedThePanelAndToggleTheSyringe()
    {
        using InProcess game = new InProcess(Play.Opened());
        game.Do(Play.ToGame);
        EvolveTalkManager.SetPositionY(100);
        Assert.Equal(100f, Find<EvolveTalkManager>("EvolveTalk").transform.localPosition.y);
        Assert.Equal(10, TalkManager.getExcelTalk().sheets.Count);

        PanelMoveControl panel = Find<PanelMoveControl>("InfoPanel");
        panel.SetSpeed(60, 10);
        game.Do("click Info");
        Assert.Equal(1f, panel.transform.localScale.x, 3);

        Active syringe = Find<Active>("Syringe");
        syringe.ChangeActive();
        Assert.True(syringe.GetActive() && syringe.gameObject.activeSelf);
        syringe.ChangeActive();
        Assert.False(syringe.GetActive() || syringe.gameObject.activeSelf);
    }

    [Fact]
    public void ButtonActionPulsesAndTheEndingsButtonClearsTheSelections()
    {
        string prefs = Play.Opened();
        DBHandler.EndingGet(2);
        using InProcess game = new InProcess(prefs);
        game.Do(Play.ToGame + "click Eat\nwait 0.07");
        // Part way through the pulse the button reads 140; by 0.17 s it reads 120.
        Assert.Equal(140f, Find<EatBtn>("Eat").transform.localScale.x, 3);
        game.Do("wait 0.1");
        Assert.Equal(120f, Find<EatBtn>("Eat").transform.localScale.y, 3);

        // Opening Ending2 from the book marks it as seen from the picture; Back turns that off and
        // sets the ending back to 1.
        game.Do("click PictureBook\nwait 1\nclick Ending2\nwait 1");
        Assert.True(GameManager.IsSeeFromPicture());
        Assert.Equal(2, GameManager.GetEndingId());
        game.Do("click Back");
        Assert.False(GameManager.IsSeeFromPicture());
        Assert.Equal(1, GameManager.GetEndingId());
    }

    [Fact]
    public void ViewportTakesItsRectFromTwoCornersAndTiledSpritesTile()
    {
        using InProcess game = new InProcess(Play.Prefs());
        GameObject view = new GameObject("Viewport");
        UIViewport viewport = view.AddComponent<UIViewport>();
        viewport.topLeft = new GameObject("TopLeft").transform;
        viewport.topLeft.localPosition = new Vector3(-220, 332);
        viewport.bottomRight = new GameObject("BottomRight").transform;
        viewport.bottomRight.localPosition = new Vector3(180, -268);
        game.Do("wait 0.02");
        Camera cam = view.GetComponent<Camera>();
        // On the 640 × 1136 screen the corners (-220, 332) and (180, -268) give left 320 − 220 =
        // 100, bottom 568 − 268 = 300, and a 400 × 600 size, each divided by the screen size.
        Assert.Equal(new Rect(100f / 640, 300f / 1136, 400f / 640, 600f / 1136), cam.rect);
        // The orthographic size equals the rect's height fraction, 600 / 1136.
        Assert.Equal(600f / 1136, cam.orthographicSize, 4);
        Assert.Equal(UISprite.Type.Tiled, view.AddComponent<UITiledSprite>().type);
    }
}
