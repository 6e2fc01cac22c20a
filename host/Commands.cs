/*
 * Turns each input line into one action on the scene through Engine: taps and drags look objects
 * up by name, check they can be reached, call their Button or pointer handlers and then advance
 * frames, while show prints the active hierarchy. Every failed lookup is reported through
 * Engine.Output rather than thrown.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    // The player's typed commands: taps, drags, the back key, waiting and a look at the screen.
    public static class Commands
    {
        /// <summary>
        /// Set only by the quit command; Program's read loop stops once it is true.
        /// </summary>
        public static bool Quit;

        public static void Run(string line)
        {
            // A null separator array splits on any whitespace and empty entries are dropped, so
            // extra spaces never count as words; a blank line or a first word starting with # is
            // ignored.
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
                return;
            float seconds;
            // Each command needs its exact word count, so click followed by two names falls
            // through to Unknown command.
            if (w[0] == "click" && w.Length == 2)
                Click(w[1]);
            else if (w[0] == "drag" && w.Length == 3)
                Drag(w[1], w[2]);
            else if (w[0] == "key" && w.Length == 2 && w[1] == "escape")
            {
                Engine.KeyDown(KeyCode.Escape);
                Engine.RunFrame();
            }
            else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                Engine.Wait(seconds);
            else if (w[0] == "show" && w.Length <= 2)
                Show(w.Length == 2 ? w[1] : null);
            else if (w[0] == "quit" && w.Length == 1)
                Quit = true;
            else
                Engine.Output("Unknown command: " + line.Trim());
        }

        /// <summary>
        /// A Button gets only its onClick; otherwise the pointer down, up and click handlers run in
        /// that order, each through Engine.Invoke, and one frame follows either way.
        /// </summary>
        static void Click(string name)
        {
            GameObject o = Reach(name);
            if (o == null)
                return;
            Button button = o.GetComponent<Button>();
            if (button != null)
                button.onClick.Invoke();
            else
            {
                foreach (IPointerDownHandler h in o.GetComponents<IPointerDownHandler>())
                    Engine.Invoke(() => h.OnPointerDown(new PointerEventData()));
                foreach (IPointerUpHandler h in o.GetComponents<IPointerUpHandler>())
                    Engine.Invoke(() => h.OnPointerUp(new PointerEventData()));
                foreach (IPointerClickHandler h in o.GetComponents<IPointerClickHandler>())
                    Engine.Invoke(() => h.OnPointerClick(new PointerEventData()));
            }
            Engine.RunFrame();
        }

        static void Drag(string name, string ontoName)
        {
            GameObject o = Reach(name);
            // ONTO is looked up only when the dragged object is reachable, so a failed Reach is
            // the only message printed.
            GameObject onto = o == null ? null : Find(ontoName);
            if (onto == null)
                return;
            // The scripts lift a dragged item 30 px above the pointer, so it lands on ONTO.
            Input.mousePosition = onto.transform.position - new Vector3(0, 30, 0);
            foreach (IPointerDownHandler h in o.GetComponents<IPointerDownHandler>())
                Engine.Invoke(() => h.OnPointerDown(new PointerEventData()));
            foreach (IDragHandler h in o.GetComponents<IDragHandler>())
                Engine.Invoke(() => h.OnDrag(new PointerEventData()));
            // The frame between drag and release lets frame-driven code run with the pointer over
            // ONTO before the pointer-up handlers see it.
            Engine.RunFrame();
            foreach (IPointerUpHandler h in o.GetComponents<IPointerUpHandler>())
                Engine.Invoke(() => h.OnPointerUp(new PointerEventData()));
            Engine.RunFrame();
        }

        static GameObject Find(string name)
        {
            GameObject o = Engine.Find(name);
            if (o == null)
                Engine.Output("No active object: " + name);
            return o;
        }

        // A tap reaches only an active object whose Image takes raycasts and whose Button is enabled.
        static GameObject Reach(string name)
        {
            GameObject o = Find(name);
            if (o == null)
                return null;
            Image image = o.GetComponent<Image>();
            Button button = o.GetComponent<Button>();
            // A missing Image or Button does not block the tap; only one that rejects raycasts or
            // is disabled does.
            if ((image != null && !image.raycastTarget) || (button != null && !button.enabled))
            {
                Engine.Output("Not reachable: " + name);
                return null;
            }
            return o;
        }

        static void Show(string name)
        {
            if (name == null)
            {
                foreach (GameObject root in Engine.Roots)
                    Show(root, 0);
                return;
            }
            GameObject o = Find(name);
            if (o != null)
                Show(o, 0);
        }

        static void Show(GameObject o, int depth)
        {
            // An inactive object hides its whole subtree, whatever its children's own state.
            if (!o.activeSelf)
                return;
            // Two spaces per depth, so a root's grandchild is indented by four.
            var s = new StringBuilder(new string(' ', 2 * depth)).Append(o.name);
            Text text = o.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text))
                s.Append(" text \"").Append(text.text).Append('"');
            Image image = o.GetComponent<Image>();
            if (image != null)
            {
                if (image.sprite != null)
                    s.Append(" sprite ").Append(image.sprite.name);
                // Fill and alpha print only when not 1, with two decimals: a fill of 0.5 shows as
                // fill 0.50.
                if (image.fillAmount != 1)
                    s.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                if (image.color.a != 1)
                    s.Append(" alpha ").Append(image.color.a.ToString("0.00", CultureInfo.InvariantCulture));
                if (!image.enabled)
                    s.Append(" (image off)");
            }
            Engine.Output(s.ToString());
            for (int i = 0; i < o.transform.childCount; i++)
                Show(o.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
