/*
 * Runs the game without a screen, driven by text commands. The constructor places the engine's
 * data folders under a home directory, sends sound and URL events to the output and registers the
 * scenes, and Boot loads the first scene. Each Frame advances the engine one step and prints every
 * label whose text changed, so the output is a log of what the screen shows. Execute parses one
 * command, acts on objects found by name, path or shown text, then runs a frame. A failing command
 * prints a line starting with "?" and does not stop the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    /// <summary>
    /// The engine's part: sets the game's folders, builds the scenes, runs the frames, prints the
    /// screen's texts as they change and carries out the player's commands.
    /// </summary>
    public class Runner
    {
        public readonly TextWriter Out;
        public readonly bool NewSet;
        /// <summary>
        /// The last text recorded for each label, so that printChanges prints only changes.
        /// </summary>
        private readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();

        public Runner(string home, bool newSet, TextWriter output)
        {
            Out = output;
            NewSet = newSet;
            // Reset runs first so that paths and handlers left by an earlier runner in the same
            // process are cleared. DataPath and PersistentDataPath go under home and are created.
            // StreamingAssets is read next to the executable and is not created.
            PlayerLoop.Reset();
            string bin = AppContext.BaseDirectory;
            PlayerLoop.DataPath = Path.Combine(home, "Data");
            PlayerLoop.PersistentDataPath = Path.Combine(home, "persistent");
            PlayerLoop.StreamingAssetsPath = Path.Combine(bin, "StreamingAssets");
            Directory.CreateDirectory(PlayerLoop.DataPath);
            Directory.CreateDirectory(PlayerLoop.PersistentDataPath);
            PlayerLoop.SoundPlayed += (source, clip) =>
            {
                // A sound is printed only when the global volume is above zero and its source is
                // not muted, so muted playback leaves nothing in the log.
                if (AudioListener.volume > 0 && !source.mute)
                    Out.WriteLine("sound: " + clip.name);
            };
            PlayerLoop.URLOpened += url => Out.WriteLine("url: " + url);
            Scenes.Register(this);
        }

        public void Boot()
        {
            PlayerLoop.LoadScene(Scenes.Warning);
            Frame();
        }

        public void Frame()
        {
            PlayerLoop.Frame();
            printChanges();
            // RunFor and RunUntil count wall-clock time, so this 4 ms sleep caps how many frames
            // fit into one second.
            Thread.Sleep(4);
        }

        public void RunFor(double seconds)
        {
            // "wait 0.5" runs as many frames as fit into half a second of real time, not a fixed
            // number of frames.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
                Frame();
        }

        /// <summary>Runs frames until the condition holds or the time is up.</summary>
        public bool RunUntil(Func<bool> done, double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (done())
                    return true;
                Frame();
            }
            // The condition is checked once more after the deadline, so a condition met by the
            // last frame still counts as success.
            return done();
        }

        private void printChanges()
        {
            foreach (GameObject go in PlayerLoop.Objects.ToList())
            {
                // Null entries in the object list are skipped.
                UILabel label = go == null ? null : go.GetComponent<UILabel>();
                if (label == null)
                    continue;
                // a hidden label that shows again (a tooltip) is printed again
                if (!go.activeInHierarchy)
                {
                    shown.Remove(label);
                    continue;
                }
                string text = label.text ?? "";
                string old;
                // A label seen for the first time is always recorded, but empty text is recorded
                // without printing. A label that is cleared prints nothing, and its next non-empty
                // text prints again.
                if (shown.TryGetValue(label, out old) && old == text)
                    continue;
                shown[label] = text;
                if (text.Length > 0)
                    Out.WriteLine(go.name + ": " + text);
            }
        }

        public static GameObject Find(string name)
        {
            GameObject found = null;
            foreach (GameObject go in PlayerLoop.Objects)
            {
                // An object matches by exact name, by full path, or by a path ending in "/"
                // followed by the name. "Panel/OK" matches "UIRoot/Panel/OK" by that ending.
                if (go == null || !go.activeInHierarchy || (go.name != name && path(go) != name && !path(go).EndsWith("/" + name)))
                    continue;
                found = go;
                // An exact name match ends the search at once. Otherwise the last path match in
                // list order is kept.
                if (go.name == name)
                    break;
            }
            return found;
        }

        /// <summary>
        /// What a tap on a shown text reaches: the nearest object at or above the label that reacts
        /// to a tap. "TEXT/CHILD": the child of that name of the nearest object above the label that
        /// has one (a list row's own button).
        /// </summary>
        public static GameObject FindByText(string name)
        {
            int slash = name.IndexOf('/');
            // Only the first slash splits the text from the child name, so the text to match
            // cannot itself contain a slash.
            string text = slash < 0 ? name : name.Substring(0, slash);
            foreach (GameObject go in PlayerLoop.Objects.ToList())
            {
                UILabel label = go == null || !go.activeInHierarchy ? null : go.GetComponent<UILabel>();
                if (label == null || label.text != text)
                    continue;
                for (Transform t = go.transform; t != null; t = t.parent)
                {
                    if (slash >= 0)
                    {
                        // Transform.Find is tried at each ancestor from the label up to the root,
                        // so the nearest ancestor that has an active child of that name wins.
                        Transform child = t.Find(name.Substring(slash + 1));
                        if (child != null && child.gameObject.activeInHierarchy)
                            return child.gameObject;
                    }
                    else if (t.GetComponentsInChildren<MonoBehaviour>(true).Any(c => c.gameObject == t.gameObject && c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
                        return t.gameObject;
                }
            }
            return null;
        }

        private static string path(GameObject go)
        {
            return go.transform.parent == null ? go.name : path(go.transform.parent.gameObject) + "/" + go.name;
        }

        /// <summary>Carries out one command; false for quit.</summary>
        public bool Execute(string line)
        {
            // rest is the line after the command word with its inner spacing kept. For "input Name
            // Bob  Smith", the field is Name and the text is "Bob  Smith".
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            string rest = line.Trim().Substring(words[0].Length).Trim();
            try
            {
                // A missing argument, such as "wait" with no number, throws
                // IndexOutOfRangeException, and the catch reports it like any other failure.
                switch (words[0])
                {
                    case "quit":
                        PlayerLoop.Quit();
                        return false;
                    case "wait":
                        RunFor(double.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "ui":
                        listUi();
                        break;
                    case "click":
                        click(rest);
                        break;
                    case "input":
                        input(words[1], rest.Substring(words[1].Length).Trim());
                        break;
                    case "tap":
                        tap(rest);
                        break;
                    case "drag":
                        pointer(points(words), 1);
                        break;
                    case "pinch":
                        pointer(points(words), 2);
                        break;
                    case "pause":
                        PlayerLoop.Pause(true);
                        break;
                    case "resume":
                        PlayerLoop.Pause(false);
                        break;
                    default:
                        Out.WriteLine("? unknown command " + words[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                // When an inner exception exists, its message is shown, so an error raised through
                // reflection reads as its first cause.
                Out.WriteLine("? " + words[0] + ": " + (e.InnerException ?? e).Message);
            }
            // Every command except quit, including failed and unknown ones, ends with one frame so
            // that its effects are printed.
            Frame();
            return true;
        }

        private GameObject need(string name)
        {
            // The name or path is tried before the shown text, so an object whose name equals a
            // label's text wins over that label's target.
            GameObject go = Find(name) ?? FindByText(name);
            if (go == null)
                throw new ArgumentException("no active object " + name);
            return go;
        }

        private void listUi()
        {
            foreach (GameObject go in PlayerLoop.Objects.ToList())
            {
                if (go == null || !go.activeInHierarchy)
                    continue;
                UILabel label = go.GetComponent<UILabel>();
                UIInput inputField = go.GetComponent<UIInput>();
                UIButton button = go.GetComponent<UIButton>();
                UIToggle toggle = go.GetComponent<UIToggle>();
                UISprite sprite = go.GetComponent<UISprite>();
                QuadTexture4Ngui quad = go.GetComponent<QuadTexture4Ngui>();
                UIPopupList popup = go.GetComponent<UIPopupList>();
                // Each object is listed once, under the first kind in this order that it has. A
                // button that also carries a label prints as a button. Sprites with no sprite name
                // are left out.
                if (popup != null)
                    Out.WriteLine(path(go) + " popup \"" + popup.value + "\"");
                else if (inputField != null)
                    Out.WriteLine(path(go) + " input \"" + inputField.value + "\"");
                else if (toggle != null)
                    Out.WriteLine(path(go) + " toggle " + toggle.value);
                else if (button != null)
                    Out.WriteLine(path(go) + " button " + (button.isEnabled ? "enabled" : "disabled"));
                else if (label != null)
                    Out.WriteLine(path(go) + " label \"" + label.text + "\"");
                else if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
                    Out.WriteLine(path(go) + " sprite " + sprite.spriteName);
                else if (quad != null && !string.IsNullOrEmpty(quad.spriteName))
                    Out.WriteLine(path(go) + " sprite " + quad.spriteName);
            }
            Camera main = Camera.main;
            // Only an orthographic main camera is listed, with its x and z position and its
            // orthographic size.
            if (main != null && main.orthographic)
                Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} camera {1:0.00} {2:0.00} size {3:0.00}", path(main.gameObject), main.transform.position.x, main.transform.position.z, main.orthographicSize));
            Out.WriteLine("(end of ui)");
        }

        private void click(string name)
        {
            // SendMessage calls OnClick on every component of the object that has one. If none
            // does, DontRequireReceiver makes it do nothing rather than fail.
            need(name).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        private void input(string name, string text)
        {
            UIInput field = need(name).GetComponent<UIInput>();
            field.value = text;
            // After setting the value, the onSubmit handlers are run directly.
            EventDelegate.Execute(field.onSubmit);
        }

        private void tap(string name)
        {
            // This needs a main camera. The object's world position is projected to screen pixels
            // and tapped with one finger.
            Vector3 p = Camera.main.WorldToScreenPoint(need(name).transform.position);
            pointer(new[] { p.x, p.y }, 1);
        }

        private static float[] points(string[] words)
        {
            // "drag 10 20 30 40" gives [10, 20, 30, 40]. A word that is not a number throws
            // FormatException, which Execute reports.
            return words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>The fingers pressed at the first step's screen points, moved through the others, released.</summary>
        private void pointer(float[] xy, int fingers)
        {
            // Each step uses two numbers per finger, and numbers that do not fill a whole step are
            // ignored. For pinch with 9 numbers, the step size is 4, so steps start at 0 and 4 and
            // the ninth number is unused.
            int step = 2 * fingers;
            if (xy.Length < step)
                throw new ArgumentException("an X Y a finger");
            Vector3[] at = null;
            for (int i = 0; i + step <= xy.Length; i += step)
            {
                at = Enumerable.Range(0, fingers).Select(f => new Vector3(xy[i + 2 * f], xy[i + 2 * f + 1], 0)).ToArray();
                PlayerLoop.SetPointer(at, true);
                Frame();
                Frame();
            }
            // The release uses the last step's positions, so the fingers lift where the final move
            // left them.
            PlayerLoop.SetPointer(at, false);
            Frame();
        }
    }
}
