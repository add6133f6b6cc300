using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Plays the engine's part: builds the scenes, runs the frame loop and feeds it the commands a
    /// player types, one a line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefs = "game.prefs";
            int seed = Environment.TickCount;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
                else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
                else if (args[i] == "--mobile") Application.isMobilePlatform = true;
            }
            Start(seed, prefs);
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!Run(line)) return 0;
            Run("quit");
            return 0;
        }

        /// <summary>Starts at the first scene, with prefs from the file (none when null).</summary>
        public static void Start(int seed, string prefsFile)
        {
            UnityEngine.Random.InitState(seed);
            PlayerPrefs.UseFile(prefsFile);
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            // The first frame builds the scene; the second runs its Starts, before anything is seen.
            Engine.Frame();
            Engine.Frame();
        }

        static readonly Vector2 Middle = new Vector2(540, 960);
        static readonly string[] Inputs = { "click", "key", "hold", "swipe", "touch", "share", "pause", "resume", "quit" };

        /// <summary>Runs one command; false once the player quits.</summary>
        public static bool Run(string line)
        {
            int hash = line.IndexOf('#');
            string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string arg = string.Join(" ", words.Skip(1));
            // Input and quitting come after the Starts of a scene loaded at the end of the last frame.
            if (Inputs.Contains(words[0])) Engine.RunStarts();
            try
            {
                switch (words[0])
                {
                    case "wait": Engine.Run(Seconds(words[1])); break;
                    case "click": Click(arg); break;
                    case "key": Key(Parse(words[1]), 0); break;
                    case "hold": Key(Parse(words[1]), Seconds(words[2])); break;
                    case "swipe": Swipe(words[1]); break;
                    case "touch": Touch(words[1], Seconds(words[2])); break;
                    case "share": Share(); break;
                    case "pause": Focus(false); break;
                    case "resume": Focus(true); break;
                    case "screen": Console.WriteLine(Screen()); break;
                    case "quit": Engine.Quit(); return false;
                    default: Console.WriteLine("Unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("Cannot run '" + line.Trim() + "': " + e.Message);
            }
            return true;
        }

        static float Seconds(string s)
        {
            return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
        }

        static void Share()
        {
            var share = AppAdvisory.SharingSystem.VSSHARE.self;
            if (share == null || share.state != ButtonShareState.isShareWindows) Console.WriteLine("Nothing to share here: no share window is open");
            else AppAdvisory.SharingSystem.VSSHARE.Share(ShareType.Native);
            Engine.Frame();
        }

        static KeyCode Parse(string key)
        {
            return (KeyCode)Enum.Parse(typeof(KeyCode), key, true);
        }

        static void Key(KeyCode key, float seconds)
        {
            Input.SetKey(key, true);
            Engine.Frame();
            Engine.Run(seconds);
            Input.SetKey(key, false);
            Engine.Frame();
        }

        /// <summary>A quick drag across the middle of the screen.</summary>
        static void Swipe(string direction)
        {
            Vector2 d = direction == "left" ? new Vector2(-300, 0) : direction == "right" ? new Vector2(300, 0)
                : direction == "up" ? new Vector2(0, 300) : direction == "down" ? new Vector2(0, -300)
                : throw new ArgumentException("swipe left, right, up or down");
            Press(Middle, Middle + d, 0);
        }

        /// <summary>A press that moves from one point to another and stays there for that long, then
        /// lifts: a finger on a phone (--mobile), else the mouse.</summary>
        static void Press(Vector2 from, Vector2 to, float seconds)
        {
            if (Application.isMobilePlatform)
            {
                Finger(TouchPhase.Began, from);
                Engine.Frame();
                Finger(TouchPhase.Moved, to);
                Engine.Frame();
                Engine.Run(seconds);
                Finger(TouchPhase.Ended, to);
                Engine.Frame();
                Input.touches = new Touch[0];
                return;
            }
            Input.mousePosition = from;
            Input.SetMouseButton(0, true);
            Engine.Frame();
            Input.mousePosition = to;
            Engine.Frame();
            Engine.Run(seconds);
            Input.SetMouseButton(0, false);
            Engine.Frame();
        }

        static void Finger(TouchPhase phase, Vector2 at)
        {
            Input.touches = new[] { new Touch { phase = phase, position = at, rawPosition = at } };
        }

        /// <summary>The active scene objects, in hierarchy order.</summary>
        static IEnumerable<GameObject> Visible()
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
                .SelectMany(t => t.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
        }

        static string LabelOf(GameObject g)
        {
            Text t = g.GetComponentInChildren<Text>();
            return t == null ? null : t.text;
        }

        static GameObject Named(string name)
        {
            var all = Visible().ToList();
            Func<Text, bool> says = t => string.Equals(t.text, name, StringComparison.OrdinalIgnoreCase);
            var buttons = all.Where(g => g.GetComponent<Button>() != null).ToList();
            // By name, by label, then the button of the row that shows the name.
            return all.FirstOrDefault(g => g.name == name)
                ?? buttons.FirstOrDefault(g => string.Equals(LabelOf(g), name, StringComparison.OrdinalIgnoreCase))
                ?? buttons.FirstOrDefault(g => g.transform.parent != null && g.transform.parent.Cast<Transform>()
                    .Select(t => t.GetComponent<Text>()).Any(t => t != null && says(t)));
        }

        static void Click(string name)
        {
            GameObject g = Named(name);
            Button b = g == null ? null : g.GetComponent<Button>();
            var handlers = g == null ? new IPointerClickHandler[0] : g.GetComponents<IPointerClickHandler>();
            if (b != null && !b.interactable) Console.WriteLine(name + " can't be pressed now");
            else if (b != null) b.onClick.Invoke();
            else if (handlers.Length > 0)
                foreach (var h in handlers) Engine.Listen(new Action<PointerEventData>(h.OnPointerClick), new PointerEventData(null) { position = Middle });
            else Console.WriteLine("Nothing to click named " + name);
            Engine.Frame();
        }

        /// <summary>A press held on the on-screen control NAME, or on the left or right half of the
        /// screen.</summary>
        static void Touch(string name, float seconds)
        {
            bool half = name == "left" || name == "right";
            GameObject g = half ? null : Named(name);
            if (!half && (g == null || g.GetComponent<IPointerEnterHandler>() == null))
            {
                Console.WriteLine("Nothing to touch named " + name);
                return;
            }
            // On a control, the press is where the control is.
            Vector2 at = half ? new Vector2(name == "left" ? 270 : 810, Middle.y) : Middle + (Vector2)g.transform.position;
            var data = new PointerEventData(null) { position = at };
            if (g != null)
                foreach (var h in g.GetComponents<IPointerEnterHandler>()) Engine.Listen(new Action<PointerEventData>(h.OnPointerEnter), data);
            Press(at, at, seconds);
            if (g != null)
                foreach (var h in g.GetComponents<IPointerExitHandler>()) Engine.Listen(new Action<PointerEventData>(h.OnPointerExit), data);
            Engine.Frame();
        }

        /// <summary>The app goes to the background or comes back.</summary>
        static void Focus(bool back)
        {
            foreach (GameObject g in Visible().ToList())
            {
                Engine.SendToObject(g, "OnApplicationPause", !back);
                Engine.SendToObject(g, "OnApplicationFocus", back);
            }
            Engine.Frame();
        }

        /// <summary>What a player sees: the scene, the active texts and buttons.</summary>
        public static string Screen()
        {
            var lines = new List<string> { "== " + SceneManager.GetActiveScene().name + " ==" };
            foreach (GameObject g in Visible())
            {
                Button b = g.GetComponent<Button>();
                AbstractSettings s = g.GetComponent<AbstractSettings>();
                Text t = g.GetComponent<Text>();
                if (b != null)
                    lines.Add("[" + g.name + "] " + (LabelOf(g) ?? "") + (s != null ? (s.CurrentStatus ? " (on)" : " (off)") : "")
                        + (b.interactable ? "" : " (can't press)"));
                else if (t != null && !string.IsNullOrEmpty(t.text) && (g.transform.parent == null || g.transform.parent.GetComponent<Button>() == null))
                    lines.Add(g.name + ": " + t.text);
            }
            lines.AddRange(Around());
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>In a run, what lies just ahead of the husky, nearest first.</summary>
        static IEnumerable<string> Around()
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player == null) yield break;
            Vector3 p = player.transform.position;
            yield return "husky at x " + p.x.ToString("F1") + ", heading " + player.transform.eulerAngles.y.ToString("F0");
            var near = UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c.gameObject != player)
                .Select(c => new { c.name, d = c.transform.position - p }).Where(o => o.d.z > -1 && o.d.z < 15 && Math.Abs(o.d.x) < 6)
                .OrderBy(o => o.d.z).Take(8);
            foreach (var o in near)
                yield return "  " + o.name.Replace("(Clone)", "") + " " + o.d.z.ToString("F0") + " m ahead, " + Math.Abs(o.d.x).ToString("F1") + " m " + (o.d.x < 0 ? "left" : "right");
        }
    }
}
