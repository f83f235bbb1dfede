// Plays Unity's part for the game: makes the start object (a GameObject carrying SydaTia.Game.GameMgr, as
// the first scene would), then runs frames and input from the commands read on standard input.
// Only `show` writes to standard output; everything else reports on standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Looked up with GameObject.Find, so only an active object of this name counts as the UI
        /// root; show with no path fails without one.
        /// </summary>
        private const string UIRootName = "UIRoot";

        public static int Main(string[] args)
        {
            // Invariant culture on both current and future threads, so "wait 0.5" parses and
            // numbers print with a dot whatever the machine's locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            GameObject start = new GameObject("GameMgr");
            start.AddComponent<SydaTia.Game.GameMgr>();
            string line;
            // Reads commands one per line until end of input or quit; each line is trimmed before
            // Run sees it.
            while ((line = Console.ReadLine()) != null)
            {
                if (!Run(line.Trim()))
                {
                    break;
                }
            }
            // Reached both at end of input and on quit; the exit code is 0 either way.
            EngineLoop.Quit();
            Console.Out.Flush();
            Environment.Exit(0);
            return 0;
        }

        /// <summary>
        /// Returns false only for quit; every other line, known or not, failing or not, keeps the
        /// loop going.
        /// </summary>
        private static bool Run(string line)
        {
            // Blank lines and lines starting with # are skipped as comments.
            if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
            {
                return true;
            }
            // Splits on whitespace into at most two parts, so the argument keeps its inner spaces:
            // "click a/b c" gives command "click" and argument "a/b c". The line is trimmed and
            // non-empty here, so parts[0] always exists.
            string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            string command = parts[0];
            string arg = parts.Length > 1 ? parts[1].Trim() : null;
            try
            {
                switch (command)
                {
                    case "wait":
                        Wait(arg);
                        break;
                    case "click":
                        Click(arg);
                        // One frame follows every click, even when Click only reported that
                        // nothing was found.
                        Frame();
                        break;
                    case "tap":
                        // Presses mouse button 0 at the screen centre, then runs one frame.
                        EngineLoop.PressMouseButton(0, new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
                        Frame();
                        break;
                    case "key":
                        // Key runs its own frame, and only when the name parses.
                        Key(arg);
                        break;
                    case "show":
                        Show(arg);
                        break;
                    case "pause":
                        // Pause and resume run no frame themselves.
                        EngineLoop.Pause();
                        break;
                    case "resume":
                        EngineLoop.Resume();
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.Error.WriteLine("host: unknown command: " + line);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception, including a parse error from a missing or bad argument, is
                // reported with the command line, and the loop goes on.
                Console.Error.WriteLine("host: " + line + " failed: " + e);
            }
            return true;
        }

        private static void Frame()
        {
            EngineLoop.RunFrame(EngineLoop.FrameTime);
        }

        private static void Wait(string arg)
        {
            // A missing argument makes Parse throw, which Run reports.
            double seconds = double.Parse(arg, CultureInfo.InvariantCulture);
            // Rounds to whole frames: with a FrameTime of 0.02, "wait 1" runs 50 frames, and a
            // wait under half a frame runs none. Math.Round sends an exact half to the even
            // neighbour.
            int frames = (int)Math.Round(seconds / EngineLoop.FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        private static void Key(string arg)
        {
            KeyCode key;
            // Names match KeyCode members regardless of case, so "space" and "Space" both work.
            if (arg == null || !Enum.TryParse(arg, true, out key))
            {
                Console.Error.WriteLine("host: no KeyCode named " + arg);
                return;
            }
            EngineLoop.PressKey(key);
            Frame();
        }

        private static void Click(string path)
        {
            GameObject target = null;
            bool matched = false;
            // Walks SearchOrder: the UI root's panels, topmost first, then every other active
            // object. The first match carrying a Button or Toggle is taken. Matches without one
            // are passed over but remembered, which tells "nothing matches" apart from "no Button
            // or Toggle there".
            foreach (GameObject go in SearchOrder())
            {
                if (!Matches(go, path))
                {
                    continue;
                }
                matched = true;
                if (go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null)
                {
                    target = go;
                    break;
                }
            }
            if (target == null)
            {
                Console.Error.WriteLine(matched ? "host: click " + path + ": no Button or Toggle there" : "host: click " + path + ": nothing matches");
                return;
            }
            // A Button is preferred when the object also has a Toggle.
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                // onClick is invoked directly, with no pointer event, and only if the button is
                // active, enabled and interactable.
                if (button.isActiveAndEnabled && button.IsInteractable())
                {
                    button.onClick.Invoke();
                }
                else
                {
                    Console.Error.WriteLine("host: click " + path + ": the button is not interactable");
                }
                return;
            }
            Toggle toggle = target.GetComponent<Toggle>();
            if (toggle.isActiveAndEnabled && toggle.IsInteractable())
            {
                // Clicking only ever turns a toggle on; a toggle that is already on stays on.
                toggle.isOn = true;
            }
            else
            {
                Console.Error.WriteLine("host: click " + path + ": the toggle is not interactable");
            }
        }

        private static void Show(string path)
        {
            List<GameObject> objects = new List<GameObject>();
            // Without a path, every active object under the UI root is listed, but only those with
            // text; the [image] marker is only for show PATH.
            if (path == null)
            {
                GameObject uiRoot = FindUIRoot();
                if (uiRoot == null)
                {
                    Console.Error.WriteLine("host: show: there is no active " + UIRootName);
                    return;
                }
                AddPanels(uiRoot, objects);
            }
            else
            {
                GameObject root = null;
                // Takes the first match in SearchOrder and lists it together with its active
                // descendants.
                foreach (GameObject go in SearchOrder())
                {
                    if (Matches(go, path))
                    {
                        root = go;
                        break;
                    }
                }
                if (root == null)
                {
                    Console.Error.WriteLine("host: show " + path + ": nothing matches");
                    return;
                }
                AddActiveTree(root, null, objects);
            }
            foreach (GameObject go in objects)
            {
                string text = TextOf(go);
                if (text == null && path != null && IsImageShown(go))
                {
                    text = "[image]";
                }
                if (text != null)
                {
                    // Each line is the full hierarchy path, a colon and the text; carriage returns
                    // are dropped and newlines written as a literal \n, so "Hi\r\nthere" prints as
                    // Hi\nthere on one line.
                    Console.Out.WriteLine(PathOf(go) + ": " + text.Replace("\r", "").Replace("\n", "\\n"));
                }
            }
            Console.Out.Flush();
        }

        /// <summary>
        /// Rebuilt on every call, so it reflects the hierarchy as the last frame left it.
        /// </summary>
        private static List<GameObject> SearchOrder()
        {
            List<GameObject> objects = new List<GameObject>();
            GameObject uiRoot = FindUIRoot();
            if (uiRoot != null)
            {
                AddPanels(uiRoot, objects);
            }
            // The UI root is passed as skip, so that, when it is itself a root object, its tree is
            // not listed a second time.
            foreach (GameObject root in EngineLoop.GetRootObjects())
            {
                AddActiveTree(root, uiRoot, objects);
            }
            return objects;
        }

        /// <summary>
        /// Lists the UI root, then its children from last to first, which in Unity UI runs from the
        /// one drawn on top downward; each child brings its active subtree.
        /// </summary>
        private static void AddPanels(GameObject uiRoot, List<GameObject> objects)
        {
            objects.Add(uiRoot);
            for (int i = uiRoot.transform.childCount - 1; i >= 0; i--)
            {
                AddActiveTree(uiRoot.transform.GetChild(i).gameObject, null, objects);
            }
        }

        private static void AddActiveTree(GameObject go, GameObject skip, List<GameObject> objects)
        {
            // An inactive object hides its whole subtree; the order is depth first, parent before
            // children, with children in sibling order.
            if (go == skip || !go.activeInHierarchy)
            {
                return;
            }
            objects.Add(go);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                AddActiveTree(go.transform.GetChild(i).gameObject, skip, objects);
            }
        }

        private static GameObject FindUIRoot()
        {
            return GameObject.Find(UIRootName);
        }

        private static string PathOf(GameObject go)
        {
            string path = go.name;
            // Prepends each ancestor's name, so an object C under A/B yields "A/B/C".
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            return path;
        }

        // The last segment is the object's name; the earlier ones are among its ancestors, in order, not
        // necessarily adjacent (block3/m_UnlockCoinBtn matches block3/m_UnlockBlockObj/m_UnlockCoinBtn).
        private static bool Matches(GameObject go, string path)
        {
            string[] parts = path.Split('/');
            if (go.name != parts[parts.Length - 1])
            {
                return false;
            }
            int next = parts.Length - 2;
            // Walks up from the nearest parent, matching segments from the last one back to the
            // first. Each ancestor can match at most one segment, and a one-segment path needs no
            // ancestors at all.
            for (Transform t = go.transform.parent; t != null && next >= 0; t = t.parent)
            {
                if (t.name == parts[next])
                {
                    next--;
                }
            }
            // next below zero means every ancestor segment was found in order.
            return next < 0;
        }

        private static string TextOf(GameObject go)
        {
            // Goes through the components in their order and returns the text of the first enabled
            // Text or TMP_Text, so a switched-off label does not show.
            foreach (Component component in go.GetComponents<Component>())
            {
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.enabled)
                {
                    continue;
                }
                Text text = component as Text;
                if (text != null)
                {
                    return text.text;
                }
                TMP_Text tmpText = component as TMP_Text;
                if (tmpText != null)
                {
                    return tmpText.text;
                }
            }
            return null;
        }

        // Under `show PATH` an object without text but with an enabled Image is printed too, so that images switched
        // on and off (e.g. the settings panel's on/off images) can be seen.
        private static bool IsImageShown(GameObject go)
        {
            // Only the first Image is checked; whether its object is active was already settled by
            // the tree walk that listed it.
            Image image = go.GetComponent<Image>();
            return image != null && image.enabled;
        }
    }
}
