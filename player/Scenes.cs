// The player's scenes: it does Unity's part by loading the data assets, registering the Resources
// and building each scene's objects in code, with the components and serialized fields that the
// scripts name. Objects are built in the order that lets each Start find what it reaches.
// Positions are in the 640x1136 design pixels, centre origin; a widget's size is its scale.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Setup has to run once before Build, since Build and its helpers read the three data assets
    /// and the Resources that Setup registers; Build takes a scene name and lays out that scene's
    /// objects.
    /// </summary>
    public static class Scenes
    {
        // The help and the choice panel sit on the second UI camera's layer.
        private const int GameLayer = 0;
        /// <summary>
        /// Layers reach the cameras as 1 &lt;&lt; layer in their culling masks: the game's UI
        /// camera sees only layer 0 and TopUICamera only layer 1.
        /// </summary>
        private const int TopLayer = 1;

        /// <summary>
        /// Null until Setup runs; the same instances are handed to every component that takes them,
        /// scene after scene.
        /// </summary>
        private static CharaData s_Chara;
        private static ExcelTalk s_Talk;
        private static OtherTexts s_Texts;

        /// <summary>Loads the data assets and registers the Resources.</summary>
        public static void Setup()
        {
            s_Chara = Load<CharaData>("CharaData.json");
            s_Talk = Load<ExcelTalk>("ExcelTalk.json");
            s_Texts = Load<OtherTexts>("OtherTexts.json");

            GameObject ad = new GameObject("Advertisement");
            Resources.Register("Prefabs/Common/Advertisement", ad);
            ad.AddComponent<IconInit>();
            ad.AddComponent<RectSet>();
            // One atlas object for each row of the first character sheet, named and registered by
            // that row's AtlasesName.
            foreach (CharaData.Param param in s_Chara.sheets[0].list)
            {
                GameObject atlas = new GameObject(param.AtlasesName);
                Resources.Register("Art/Atlases/" + param.AtlasesName, atlas);
                atlas.AddComponent<UIAtlas>();
            }
            // Common loads Sounds/ plus the music name, so any music it is given must be one of
            // these clips.
            foreach (string clip in new[] { "bgm_home", "bgm_field", "bgm_picturebook", "bgm_oped", "se_push", "se_eat", "se_field1", "se_field2", "se_drug" })
            {
                Resources.Register("Sounds/" + clip, new AudioClip { name = clip });
            }
        }

        private static T Load<T>(string file)
        {
            // Files are read from a data folder beside the program; a missing file or bad JSON
            // throws and stops Setup.
            string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file));
            // IncludeFields lets the serializer fill public fields, which it otherwise skips.
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }

        public static void Build(string scene)
        {
            // An unknown name is printed but builds nothing.
            Console.WriteLine("scene " + scene);
            switch (scene)
            {
                case "Title":
                    Title();
                    break;
                case "Event":
                    Common("bgm_oped");
                    GameObject text = Label("EventText", "", 0, 0, 30);
                    Add<EventManager>(text, "m_Label", text.GetComponent<UILabel>(), "m_Excel", s_Texts);
                    Add<OPEDSkip>(Button("Skip", 230, -500, 100));
                    break;
                case "Game":
                    Game();
                    break;
                case "PictureBook":
                    PictureBook();
                    break;
                case "PictureDetail":
                    CharaSet(Common("bgm_picturebook"));
                    Add<TalkPercent>(Label("TalkPercent", "", 200, 420, 40));
                    SceneButton("Back", "PictureBook", 200, -470);
                    break;
                case "Ending":
                    Ending();
                    break;
            }
        }

        /// <summary>What every scene holds; returns the game's UI camera.</summary>
        private static UICamera Common(string music)
        {
            GameObject camera = New("UICamera");
            // With orthographicSize 568, half of the 1136 design height, one world unit is one
            // design pixel: on a 640x1136 screen the camera's half width is 568 * 640 / 1136 =
            // 320. The mask 1 << 0 limits it to layer 0.
            Add<Camera>(camera, "orthographicSize", 568f, "cullingMask", 1 << GameLayer);
            UICamera uiCamera = Add<UICamera>(camera);
            Add<AudioListener>(camera);
            GameObject fade = New("Fade");
            Add<UISprite>(fade, "spriteName", "fade", "color", Color.black);
            Add<Fade>(fade);
            Add<GameManager>(New("GameManager"));
            Add<AdvertisementInit>(New("AdvertisementInit"));
            GameObject bgm = New("BGM");
            Add<AudioSource>(bgm, "clip", Resources.Load("Sounds/" + music));
            Add<BGMPlayer>(bgm);
            // The sound button starts on the btn_sound_on sprite and is given btn_sound_off as its
            // off sprite.
            Add<AudioButton>(Button("Sound", -250, 500, 100, "btn_sound_on"), "m_OffSoundSprite", "btn_sound_off");
            return uiCamera;
        }

        private static void Title()
        {
            // Only the Title scene creates DBHandler and AudioManager, and it makes them before
            // the objects Common adds.
            Add<DBHandler>(New("DBHandler"));
            Add<AudioManager>(New("AudioManager"));
            Common("bgm_home");
            GameObject start = Label("Start", "TAP TO START", 0, -300, 48);
            Add<BoxCollider>(start);
            Add<TitleStart>(start);
            Add<TitleSceneChange>(start, "m_SEName", "SE_Btn");
            Add<ButtonAction>(Add<OfferWall>(Button("OfferWall", 200, -470, 120)).gameObject);
            Add<StageInit>(New("StageInit"));
        }

        private static void Game()
        {
            UICamera uiCamera = Common("bgm_home");
            GameObject topCamera = New("TopUICamera");
            // A second camera of the same size that sees only TopLayer, so taps on the help and
            // the choice panel are tested by its UICamera.
            Add<Camera>(topCamera, "orthographicSize", 568f, "cullingMask", 1 << TopLayer);
            Add<UICamera>(topCamera);
            // The slider and the labels come before the character, whose Start may reach them.
            Add<EvolveSlider>(Add<UISlider>(New("EvolveSlider", 0, 430, 400, 30)).gameObject);
            Add<FeedNumView>(Label("FeedNum", "", -200, 360, 32));
            Add<DrugNumView>(Label("DrugNum", "", 60, 360, 32));
            Add<DrugTimeView>(Label("DrugTime", "", 200, 360, 32));
            Add<InjectionManager>(New("InjectionManager"));

            GameObject evolveTalk = New("EvolveTalk", 0, 250);
            GameObject bubble = New("EvolveBubble", 0, 0, 1, 1, evolveTalk.transform);
            Sprite("EvolveBubbleSprite", 0, 0, 560, 180, bubble.transform);
            UILabel[] labels = new UILabel[4];
            for (int i = 0; i < 4; i++)
            {
                // The four text lines sit 40 apart inside the bubble: i = 0 to 3 gives y 60, 20,
                // -20 and -60.
                labels[i] = Label("EvolveText" + i, "", 0, 60 - 40 * i, 28, bubble.transform).GetComponent<UILabel>();
            }
            GameObject tap = Sprite("EvolveTap", 0, -120, 200, 50, evolveTalk.transform);
            Add<EvolveTalkManager>(evolveTalk, "m_Labels", labels, "m_Obj", bubble, "m_TapObj", tap);

            CharaSet(uiCamera);
            SceneButton("PictureBook", "PictureBook", 200, -470);

            // A 0 by 0 scale gives the panel and its children no area, so UICamera's hit test,
            // which needs the tap strictly within half the scale, misses InfoBack until the scale
            // grows.
            GameObject infoPanel = New("InfoPanel", 0, 0, 0, 0);
            // z -20 puts the panel in front of the blocker at -10 and the game at 0, since
            // UICamera sends the tap to the smallest z under it.
            infoPanel.transform.localPosition.z = -20;
            PanelMoveControl panelMove = Add<PanelMoveControl>(infoPanel, "m_MoveSpeed", 6f, "m_DownSpeed", 1f);
            Sprite("InfoBoard", 0, 0, 520, 760, infoPanel.transform);
            GameObject infoText = Label("InfoText", "", 0, 200, 28, infoPanel.transform);
            Add<InfoBack>(Button("InfoBack", 0, -300, 100, "btn_back", infoPanel.transform), "m_PanelObj", panelMove);
            GameObject infoButton = Button("Info", -110, 500, 100);
            // The Info button is also at -20, so it stays tappable while the full-screen blocker
            // is active.
            infoButton.transform.localPosition.z = -20;
            Add<InfoBtn>(infoButton, "m_PanelObj", panelMove, "m_GoalPos", 1f);
            // The blocker covers the screen in front of the game and behind the panel.
            GameObject blocker = New("InfoBlocker", 0, 0, 640, 1136);
            blocker.transform.localPosition.z = -10;
            Add<BoxCollider>(blocker);
            blocker.SetActive(false);
            Add<InfoManager>(New("InfoManager"), "m_ColliderPanel", blocker, "m_ExcelData", s_Texts, "m_InfoLabel", infoText.GetComponent<UILabel>());

            GameObject choice = New("ChoicePanel");
            // The layer is set before the buttons are made, because New copies a parent's layer
            // only when a child is created.
            choice.layer = TopLayer;
            Add<EndingSelectBtn>(Button("MaskingOK", -150, -200, 160, "btn_select", choice.transform));
            Add<EndingSelectBtn>(Button("MaskingNG", 150, -200, 160, "btn_select", choice.transform));
            choice.SetActive(false);
            Add<SelectPanelController>(New("SelectPanelController"), "m_SelectPanel", Add<UIPanel>(choice));

            GameObject help = New("Help");
            help.layer = TopLayer;
            // The help is frontmost on its layer, and its HelpBack button loads the Game scene
            // itself.
            help.transform.localPosition.z = -30;
            Sprite("HelpBoard", 0, 0, 600, 900, help.transform);
            GameObject prompt = Sprite("HelpTap", 0, -360, 200, 50, help.transform);
            Blinking blinking = Add<Blinking>(prompt);
            SceneButton("HelpBack", "Game", 0, -470, help.transform);
            // HelpControl is given the game's UI camera, not TopUICamera.
            Add<HelpControl>(help, "m_Bliking", blinking, "m_UICamera", uiCamera);
        }

        /// <summary>The character in its panel with its shadow, talk bubbles, syringe and the Eat and
        /// Inj buttons, as the Game and PictureDetail scenes hold them.</summary>
        private static void CharaSet(UICamera uiCamera)
        {
            // The full-screen background sits behind everything at z 10 and is handed to
            // CharaManager as m_BackGround.
            UISprite background = Sprite("Background", 0, 0, 640, 1136).GetComponent<UISprite>();
            background.transform.localPosition.z = 10;
            GameObject manBubble = New("TalkBubble", 0, 280);
            Sprite("TalkBubbleSprite", 0, 0, 440, 100, manBubble.transform);
            GameObject manText = Label("TalkText", "", 0, 0, 28, manBubble.transform);
            GameObject playerBubble = New("PlayerBubble", 0, -300);
            Sprite("PlayerBubbleSprite", 0, 0, 440, 80, playerBubble.transform);
            GameObject playerText = Label("PlayerText", "", 0, 0, 28, playerBubble.transform);
            Add<TalkManager>(New("TalkManager"), "m_Excel", s_Talk, "m_ManLabel", manText.GetComponent<UILabel>(), "m_ManObj", manBubble,
                "m_PlayerLabel", playerText.GetComponent<UILabel>(), "m_PlayerObj", playerBubble);

            GameObject panel = New("CharaPanel");
            UIPanel uiPanel = Add<UIPanel>(panel);
            // The shadow comes before the character: CharaManager's Start may hide it.
            GameObject shadow = Sprite("Shadow", 0, 0, 136, 76, panel.transform, "shadow");
            ShadowController shadowController = Add<ShadowController>(shadow);
            GameObject chara = Sprite("Chara", 0, 0, 1, 1, panel.transform, "chara01_wait01");
            Add<BoxCollider>(chara);
            Add<CharaManager>(chara, "m_UICamera", uiCamera, "m_Excel", s_Chara, "m_BackGround", background);
            Add<CharaWait>(chara);
            Add<CharaEat>(chara);
            Add<CharaInjection>(chara);
            Add<CharaTalk>(chara);
            Add<CharaWalk>(chara, "m_Camera", uiCamera.GetComponent<Camera>(), "m_Panel", uiPanel);
            // The shadow is built before the character, so its link to the character can only be
            // set here, once Chara exists.
            Set(shadowController, "m_CharaObj", chara);

            GameObject syringe = Sprite("Syringe", 0, 0, 60, 120, panel.transform, "syringe");
            // z -5 puts the syringe in front of the character, which is at 0 in the same panel.
            syringe.transform.localPosition.z = -5;
            Add<Injection>(syringe);
            Active active = Add<Active>(syringe);
            Add<ButtonAction>(Add<EatBtn>(Button("Eat", -200, -470, 120)).gameObject);
            // InjBtn gets the syringe's Active component as m_InjActive.
            Add<ButtonAction>(Add<InjBtn>(Button("Inj", 0, -470, 120), "m_InjActive", active).gameObject);
        }

        private static void PictureBook()
        {
            Common("bgm_picturebook");
            Sprite("Background", 0, 0, 640, 1136).transform.localPosition.z = 10;
            for (int i = 0; i < 9; i++)
            {
                // Nine icons in a 3 by 3 grid 180 apart: i % 3 picks the column and i / 3 the row,
                // so i = 4 sits at (0, 120) and i = 8 at (180, -60).
                GameObject icon = Button("Icon" + i, -180 + 180 * (i % 3), 300 - 180 * (i / 3), 150);
                Add<BookIcon>(icon);
                Add<ButtonAction>(icon);
            }
            for (int i = 1; i <= 4; i++)
            {
                // Ending icons 1 to 4 sit 150 apart at x -225, -75, 75 and 225.
                GameObject icon = Button("Ending" + i, -375 + 150 * i, -250, 130);
                Add<EndingIcon>(icon);
                Add<ButtonAction>(icon);
            }
            SceneButton("Back", "Game", 200, -470);
        }

        private static void Ending()
        {
            Common("bgm_oped");
            GameObject text = Label("EndingText", "", 0, -150, 30);
            GameObject still = Sprite("Still", 0, 200, 1, 1);
            UIAtlas stillAtlas = Add<UIAtlas>(New("StillAtlas"));
            foreach (OtherTexts.Sheet sheet in s_Texts.sheets)
            {
                foreach (OtherTexts.Param line in sheet.list)
                {
                    // Each text line holding the <still> marker adds a 480 by 320 sprite to the
                    // still atlas, named by the line with the marker removed.
                    if (line.text.Contains("<still>"))
                    {
                        stillAtlas.spriteList.Add(new UIAtlas.Sprite { name = line.text.Replace("<still>", ""), outer = new Rect(0, 0, 480, 320) });
                    }
                }
            }
            GameObject back = SceneButton("Back", "PictureBook", -200, -470);
            // The back button starts hidden; EndingManager gets it as m_BackButton.
            back.SetActive(false);
            Blinking prompt = Add<Blinking>(Sprite("TapPrompt", 0, -400, 200, 50));
            Add<OPEDSkip>(Button("Skip", 230, -500, 100));
            Add<EndingManager>(New("EndingManager"), "m_Label", text.GetComponent<UILabel>(), "m_Excel", s_Texts,
                "m_EndingStill", still.GetComponent<UISprite>(), "m_StillAtlas", stillAtlas, "m_BackButton", back, "m_Bliking", prompt);
        }

        private static GameObject New(string name, float x = 0, float y = 0, float width = 1, float height = 1, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            // The parent is set before position and scale, which are therefore local to it; a null
            // parent leaves the object at the root.
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y);
            go.transform.localScale = new Vector3(width, height, 1);
            // The layer is copied only here, at creation: a parent whose layer changes later does
            // not pass it on to children already made.
            if (parent != null) go.layer = parent.gameObject.layer;
            return go;
        }

        private static GameObject Sprite(string name, float x, float y, float width, float height, Transform parent = null, string sprite = "")
        {
            GameObject go = New(name, x, y, width, height, parent);
            // With no sprite name given, the object's name in lower case is used, so Background
            // gives background.
            Add<UISprite>(go, "spriteName", sprite == "" ? name.ToLowerInvariant() : sprite);
            return go;
        }

        private static GameObject Label(string name, string text, float x, float y, float size, Transform parent = null)
        {
            // A label's font size is given as its scale on both axes.
            GameObject go = New(name, x, y, size, size, parent);
            Add<UILabel>(go, "text", text);
            return go;
        }

        private static GameObject Button(string name, float x, float y, float size, string sprite = "", Transform parent = null)
        {
            // With no sprite name given, btn_ plus the lower-case name is used, so Eat gives
            // btn_eat; the BoxCollider makes the button a target for UICamera's taps.
            GameObject go = Sprite(name, x, y, size, size, parent, sprite == "" ? "btn_" + name.ToLowerInvariant() : sprite);
            Add<BoxCollider>(go);
            return go;
        }

        private static GameObject SceneButton(string name, string scene, float x, float y, Transform parent = null)
        {
            GameObject go = Button(name, x, y, 120, "", parent);
            // Each scene button is 120 across and gets the scene name and the SE_Btn sound name.
            Add<Button>(go, "m_SceneName", scene, "m_SEName", "SE_Btn");
            Add<ButtonAction>(go);
            return go;
        }

        /// <summary>Adds a component and sets its serialized fields, given as name and value pairs.</summary>
        private static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            T component = go.AddComponent<T>();
            // Fields come as name then value; an odd count leaves the last name without a value
            // and throws, and a name that is not a string fails the cast.
            for (int i = 0; i < fields.Length; i += 2)
            {
                Set(component, (string)fields[i], fields[i + 1]);
            }
            return component;
        }

        private static void Set(Component component, string field, object value)
        {
            // The field is looked up by name, public or not, on the component's runtime type,
            // where private fields of a base class are not found; an unknown name gives null and
            // the call then throws, as does a value of the wrong type.
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
    }
}
