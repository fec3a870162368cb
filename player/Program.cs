// The player: it does Unity's part for the game here. It takes the start settings, has the scenes
// built (Scenes.cs), runs the frames and turns typed commands, one a line, into taps, keys and the
// phone's pause, resume and quit.
using System;
using System.Globalization;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        /// <summary>
        /// Runs the commands from standard input, one a line, until the input ends or the game has
        /// quit; Engine.Quit is called after the loop either way, and the exit code is always 0.
        /// </summary>
        public static int Main(string[] args)
        {
            Start(args);
            string line;
            while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            {
                Command(line);
            }
            Engine.Quit();
            return 0;
        }

        /// <summary>Takes the options --prefs FILE, --os TEXT and --screen WxH, then starts at Title.</summary>
        public static void Start(string[] args)
        {
            // Options are read as name and value pairs: an unknown name is skipped along with the
            // word after it, and a name in last place with no value is ignored.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--prefs":
                        PlayerPrefs.path = args[i + 1];
                        break;
                    case "--os":
                        SystemInfo.operatingSystem = args[i + 1];
                        break;
                    case "--screen":
                        // For example 640x1136 gives width 640 and height 1136; text with no x
                        // leaves size[1] missing and the parse throws.
                        string[] size = args[i + 1].Split('x');
                        Screen.width = int.Parse(size[0]);
                        Screen.height = int.Parse(size[1]);
                        break;
                }
            }
            // Setup loads the data and registers the Resources that Build reads, so it runs before
            // the first scene is started.
            Scenes.Setup();
            Engine.SceneBuilder = Scenes.Build;
            Engine.Start("Title");
        }

        public static void Command(string line)
        {
            // Everything from a # on is dropped and words are split on single spaces, so a blank
            // or comment-only line does nothing; a command short of its arguments throws when
            // words[1] or words[2] is read.
            int comment = line.IndexOf('#');
            string[] words = (comment < 0 ? line : line.Substring(0, comment)).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            switch (words[0])
            {
                case "tap":
                    Engine.Tap(Number(words[1]), Number(words[2]));
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "wait":
                    // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames, and
                    // the loop stops early once the game quits.
                    for (int frames = (int)Math.Round(Number(words[1]) * 60); frames > 0 && !Engine.HasQuit; frames--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "key":
                    // Only escape is known; any other key name does nothing.
                    if (words[1] == "escape") Engine.Key(KeyCode.Escape);
                    break;
                case "pause":
                    Engine.Pause(true);
                    break;
                case "resume":
                    Engine.Pause(false);
                    break;
                case "quit":
                    Engine.Quit();
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }

        /// <summary>A tap on the centre of the active object of that name, as the UI camera that sees
        /// its layer puts it on the screen.</summary>
        private static void Click(string name)
        {
            // The first active object of that name is used even if others share it, and the first
            // camera with a UICamera whose mask holds its layer maps it, so objects on layer 1 go
            // through TopUICamera.
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name != name || !go.activeInHierarchy) continue;
                foreach (GameObject camObj in Engine.Objects)
                {
                    Camera cam = camObj.GetComponent<Camera>();
                    if (cam == null || camObj.GetComponent<UICamera>() == null || (cam.cullingMask & (1 << go.layer)) == 0) continue;
                    Vector3 p = cam.WorldToScreenPoint(go.transform.position);
                    Engine.Tap(p.x, p.y);
                    return;
                }
            }
            // Reached when no active object has the name or when no UI camera sees its layer.
            Console.WriteLine("no active object " + name);
        }

        private static void Show()
        {
            Console.WriteLine("scene " + Application.loadedLevelName);
            foreach (GameObject go in Engine.Objects)
            {
                UIWidget widget = go.GetComponent<UIWidget>();
                UISlider slider = go.GetComponent<UISlider>();
                if (!go.activeInHierarchy || (widget == null && slider == null)) continue;
                string text = go.name;
                // Newlines in label text are written as \n so each object stays on one line; a
                // disabled sprite is marked off.
                if (widget is UILabel label) text += " label \"" + label.text.Replace("\n", "\\n") + "\"";
                if (widget is UISprite sprite) text += " sprite " + sprite.spriteName + (sprite.enabled ? "" : " off");
                if (slider != null) text += " slider " + Number(slider.sliderValue);
                if (widget != null) text += " alpha " + Number(widget.color.a);
                Vector3 p = go.transform.position;
                Console.WriteLine(text + " at (" + Number(p.x) + ", " + Number(p.y) + ")");
            }
        }

        private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

        /// <summary>
        /// Rounds to two places; adding 0.0 turns a negative zero into 0, so -0.001 prints 0 rather
        /// than -0, and 0.456 prints 0.46.
        /// </summary>
        private static string Number(float value) { return (Math.Round(value, 2) + 0.0).ToString(CultureInfo.InvariantCulture); }
    }
}
