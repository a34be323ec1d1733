// Stand-in for the Unity player: makes the streaming assets, builds the scene, runs frames paced to the clock, and reads
// typed input as the touch screen: `click NAME` (a touch on the active object of that name or path), `type NAME TEXT`
// (the text of the active label of that name or path set, as the phone's keyboard types into it), `tree` (the screen),
// `pause`/`resume` (the app sent to the background and back), `logout` (the user's logout in the SDK's own float button),
// `quit`. The game's log goes to stderr.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            UnityEngine.Debug.writer = Console.Error;
            Scene.MakeStreamingAssets();
            Engine.levelLoader = level => Scene.Build();
            Scene.Build();

            var input = new BlockingCollection<string>();
            new Thread(() => { string line; while ((line = Console.ReadLine()) != null) input.Add(line); input.Add("quit"); }) { IsBackground = true }.Start();

            var clock = Stopwatch.StartNew();
            long frames = 0;
            while (!Engine.quitRequested)
            {
                Engine.Step();
                frames++;
                while (input.TryTake(out string line)) Command(line.Trim());
                int wait = (int)(frames * Engine.frameStep * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
            }
            Engine.Quit();
            return 0;
        }

        static void Command(string line)
        {
            string verb = line.Split(' ')[0], arg = line.Length > verb.Length ? line.Substring(verb.Length + 1).Trim() : "";
            switch (verb)
            {
                case "click":
                    GameObject go = Touch.Find(arg);
                    if (go == null) Console.WriteLine("no active object " + arg);
                    else { Touch.Click(go); Console.WriteLine("clicked " + Touch.PathOf(go)); }
                    break;
                case "type":
                    string name = arg.Split(' ')[0];
                    GameObject field = Touch.Find(name);
                    if (field == null || field.GetComponent<UILabel>() == null) Console.WriteLine("no active label " + name);
                    else { Touch.Type(field, arg.Substring(name.Length).Trim()); Console.WriteLine("typed into " + Touch.PathOf(field)); }
                    break;
                case "tree": Console.Write(Touch.Tree()); break;
                case "pause": Engine.SetPaused(true); break;
                case "resume": Engine.SetPaused(false); break;
                case "logout": NtUniSdk.Unity3d.SdkU3d.ntLogout(); break;
                case "quit": Engine.quitRequested = true; break;
                case "": break;
                default: Console.WriteLine("commands: click NAME, type NAME TEXT, tree, pause, resume, logout, quit"); break;
            }
            Console.Out.Flush();
        }
    }

    // The touch screen: NGUI's UICamera sends a touch to the object under the finger as press, release and click.
    public static class Touch
    {
        public static GameObject Find(string nameOrPath)
        {
            GameObject go = GameObject.Find(nameOrPath);
            if (go != null) return go;
            return Engine.rootObjects.SelectMany(r => r.GetComponentsInChildren<Transform>())
                .Select(t => t.gameObject).FirstOrDefault(g => g.activeInHierarchy && PathOf(g).EndsWith("/" + nameOrPath.TrimStart('/')));
        }

        public static void Click(GameObject go)
        {
            UICamera.Notify(go, "OnPress", true);
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
        }

        // The phone's keyboard: the text typed into a label (as NGUI's input fills its label).
        public static void Type(GameObject go, string text)
        {
            go.GetComponent<UILabel>().text = text;
        }

        public static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? "/" + go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        // The active objects, indented by depth, with each label's text and each sprite's name.
        public static string Tree()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in Engine.rootObjects) if (root.activeInHierarchy) Write(sb, root.transform, 0);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, Transform t, int depth)
        {
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            UILabel label = t.GetComponent<UILabel>();
            if (label != null) sb.Append(" [label \"").Append(label.text.Replace("\n", "\\n")).Append("\"]");
            UISprite sprite = t.GetComponent<UISprite>();
            if (sprite != null) sb.Append(" [sprite ").Append(sprite.spriteName).Append("]");
            sb.Append('\n');
            foreach (Transform child in t) if (child.gameObject.activeSelf) Write(sb, child, depth + 1);
        }
    }
}
