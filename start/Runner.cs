using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace Start
{
    /// <summary>
    /// Does the engine's part: registers the scenes, loads the first one, runs frames and turns
    /// typed commands into the player's input.
    /// </summary>
    public static class Runner
    {
        public static bool Quit => Engine.QuitRequested || quit;
        static bool quit;

        /// <summary>A fresh engine with every scene registered; opens scene 0 or the recorded run.</summary>
        public static void Boot(string firstScene = null)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            quit = false;
            Engine.Reset();
            Assets.Load();
            UnityEngine.Random.InitState(Environment.TickCount);
            Scenes.RegisterAll();
            if (firstScene != null)
            {
                // Only the recorded run, which no menu reaches, opens by name: a discipline opens from the menu.
                if (firstScene != "RecordedRun") { Console.WriteLine("Unknown scene: " + firstScene); quit = true; return; }
                Engine.LoadSceneNow(Scenes.RECORDED_RUN);
            }
            else Engine.LoadSceneNow(SceneIndexes.MAIN_MENU);
            Frames(1);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !Quit; i++) Engine.Step();
        }

        public static void Execute(string line)
        {
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
            switch (words[0])
            {
                case "click": Pointer(arg, EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick); break;
                case "press": Pointer(arg, EventTriggerType.PointerDown); break;
                case "release": Pointer(arg, EventTriggerType.PointerUp, EventTriggerType.PointerClick); break;
                case "swipe": Swipe(arg); break;
                case "tap": Tap(words); break;
                case "key": Key(arg); break;
                case "wait":
                    if (arg != null && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        Frames(Mathf.RoundToInt(seconds / Engine.FrameTime));
                    else Console.WriteLine("wait takes seconds, e.g. wait 2.5");
                    break;
                case "show": Show(); break;
                case "quit": quit = true; break;
                default: Console.WriteLine("Unknown command: " + words[0]); break;
            }
        }

        /// <summary>Active objects in hierarchy order.</summary>
        static IEnumerable<GameObject> Active()
        {
            foreach (GameObject root in Engine.Roots.ToList())
                foreach (GameObject go in Walk(root)) yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (!go.activeInHierarchy) yield break;
            // A hidden canvas group, like the pause overlay's, hides all below it.
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            if (group != null && group.alpha == 0f) yield break;
            Canvas canvas = go.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) yield break;
            // Past the screen's edge, as the menu panels that have slid away, nothing shows.
            if (Mathf.Abs(go.transform.position.x) < Screen.width / 2f) yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject g in Walk(child.gameObject)) yield return g;
        }

        /// <summary>The active object of that name; of several, one that can be pressed.</summary>
        static GameObject Find(string name)
        {
            List<GameObject> named = name == null ? new List<GameObject>() : Active().Where(g => g.name == name).ToList();
            GameObject found = named.FirstOrDefault(g => g.GetComponent<Selectable>()?.interactable ?? true) ?? named.FirstOrDefault();
            if (found == null) Console.WriteLine("No active object named " + name);
            return found;
        }

        static void Pointer(string name, params EventTriggerType[] events)
        {
            GameObject target = Find(name);
            if (target == null) return;
            foreach (EventTriggerType e in events) EventSystem.Send(target, e);
            Frames(1);
        }

        /// <summary>The pointer passes over each child of NAME in order, a frame each, then leaves NAME.</summary>
        static void Swipe(string name)
        {
            GameObject panel = Find(name);
            if (panel == null) return;
            foreach (GameObject child in panel.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList())
            {
                EventSystem.Send(child, EventTriggerType.PointerEnter);
                Frames(1);
            }
            EventSystem.Send(panel, EventTriggerType.PointerExit);
            Frames(1);
        }

        /// <summary>
        /// tap left|right [N]: N taps on player 1's pads, from the side named and then in turn, a
        /// tenth of a second apart.
        /// </summary>
        static void Tap(string[] words)
        {
            if (words.Length < 2 || (words[1] != "left" && words[1] != "right"))
            {
                Console.WriteLine("tap takes left or right and a count, e.g. tap left 3");
                return;
            }
            int count = words.Length > 2 && int.TryParse(words[2], out int n) ? n : 1;
            bool left = words[1] == "left";
            for (int i = 0; i < count && !Quit; i++, left = !left)
            {
                GameObject pad = Find(left ? "PadLeft" : "PadRight");
                if (pad == null) return;
                EventSystem.Send(pad, EventTriggerType.PointerDown);
                Frames(1);
                EventSystem.Send(pad, EventTriggerType.PointerUp);
                EventSystem.Send(pad, EventTriggerType.PointerClick);
                Frames(5);
            }
        }

        static void Key(string name)
        {
            if (name == null || !Enum.TryParse(name == "Left" ? "LeftArrow" : name == "Right" ? "RightArrow" : name, out KeyCode key))
            {
                Console.WriteLine("Unknown key: " + name);
                return;
            }
            Input.SetKey(key, true);
            Frames(1);
            Input.SetKey(key, false);
            Frames(1);
        }

        /// <summary>The active scene, then every active text with its object's name, in hierarchy order.</summary>
        static void Show()
        {
            Console.WriteLine("Scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            foreach (GameObject go in Active())
            {
                foreach (Component c in go.GetComponents<Component>())
                {
                    string text = c is TMP_Text t && t.enabled ? t.text : c is Text u && u.enabled ? u.text : null;
                    if (!string.IsNullOrEmpty(text)) Console.WriteLine(go.name + ": " + text.Replace("\n", " / "));
                }
            }
        }
    }
}
