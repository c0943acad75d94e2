// The example host: the engine's part of running the scene (frames, keys, clicks) and the typed
// commands that drive it, one a line. The tests send the same commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Static so the program and the tests drive the same scene through one shared engine; every
/// command that changes the scene ends with at least one frame, so its effects show in the next
/// reply.
/// </summary>
public static class Host
{
    /// <summary>
    /// Seconds per simulated frame; Wait steps in these, so Wait(0.5f) runs 25 ticks and
    /// Wait(Frame) runs exactly one.
    /// </summary>
    public const float Frame = 0.02f;

    // Frames follow the wall clock, so that replies from the server arrive while time passes.
    public static bool RealTime = true;

    /// <summary>
    /// Returns the command's reply text; an empty string means the command ran and has nothing to
    /// print.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Trim().Split(' ');
        // rest is everything after the command word and one space, so "click Start 2" gives words
        // {"click","Start","2"} and rest "Start 2"; names may themselves contain spaces.
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length + 1) : "";
        switch (words[0])
        {
            case "click":
                int n;
                // A trailing number counts as an index only when there are at least three words:
                // "click Start 2" presses the second Start, while "click 2" looks for an object
                // named "2".
                if (words.Length > 2 && int.TryParse(words[words.Length - 1], out n))
                    return Click(rest.Substring(0, rest.LastIndexOf(' ')), n);
                return Click(rest);
            case "type":
                var field = Find(words[1]);
                if (field == null)
                    return "no active " + words[1];
                // The text is rest without the field name and its space: "type Hash ab cd" sets
                // "ab cd", and "type Hash" alone clears the field.
                string text = words.Length > 2 ? rest.Substring(words[1].Length + 1) : "";
                // An InputField (including subclasses such as InputTextField) takes precedence;
                // any other found object is written through its ActiveText.
                if (field.GetComponent<InputField>() != null)
                    field.GetComponent<InputField>().text = text;
                else
                    field.GetComponent<ActiveText>().TextStr = text;
                Wait(Frame);
                return "";
            case "key":
                // Keys are joined with '+' and parsed as exact KeyCode names, so "key
                // LeftControl+S 0.1" holds both keys for five frames and then releases them.
                var keys = words[1].Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k)).ToList();
                keys.ForEach(k => Input.Hold(k, true));
                Wait(float.Parse(words[2]));
                keys.ForEach(k => Input.Hold(k, false));
                return "";
            case "wait":
                Wait(float.Parse(words[1]));
                return "";
            case "show":
                return Show();
            case "inspect":
                return Inspect(rest);
            case "theme":
                GraphicTheme.Current = rest;
                return "";
            default:
                // Unknown commands, including an empty line, get the usage text.
                return "commands: click NAME [N], type NAME TEXT, key KEY[+KEY] SECONDS, wait SECONDS, show, inspect NAME, theme NAME";
        }
    }

    public static void Wait(float seconds)
    {
        // The small margin absorbs float drift in t, so that after 25 additions of 0.02 a sum just
        // under 0.5 does not add a 26th tick; zero or negative seconds run no tick.
        for (float t = 0; t < seconds - 0.0001f; t += Frame)
        {
            Engine.Tick(Frame);
            // With RealTime off, frames run back to back, so a wait takes no wall time.
            if (RealTime)
                Thread.Sleep((int)(Frame * 1000));
        }
    }

    // Presses the Nth active object of that name: its Button or its pointer-click handler; a name
    // that no active object has is taken as the caption of an IMGUI button.
    public static string Click(string name, int n = 1)
    {
        var go = Find(name, n);
        if (go == null)
        {
            GUILayout.Press(name);
            Wait(Frame);
            return "";
        }
        // Selecting first makes the object the EventSystem's current selection, as a real click
        // would; this is skipped when there is no EventSystem.
        if (go.GetComponent<Selectable>() != null && EventSystem.current != null)
            EventSystem.current.SetSelectedGameObject(go);
        // Button takes precedence over any other pointer-click handler; a found object with
        // neither is only selected and given a frame.
        if (go.GetComponent<Button>() != null)
            go.GetComponent<Button>().onClick.Invoke();
        else if (go.GetComponent<IPointerClickHandler>() != null)
            go.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData(EventSystem.current));
        Wait(Frame);
        return "";
    }

    public static GameObject Find(string name, int n = 1)
    {
        // n counts from 1 in hierarchy order among active objects with exactly that name; an n
        // past the last match gives null, and an n of 0 or less gives the first match, because
        // Skip ignores negative counts.
        return Active().Where(t => t.name == name).Skip(n - 1).Select(t => t.gameObject).FirstOrDefault();
    }

    // Every active object in hierarchy order.
    static IEnumerable<Transform> Active()
    {
        // Roots are reversed before they go onto the stack, so the first root is popped first.
        var stack = new Stack<Transform>(Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.parent == null).Reverse());
        while (stack.Count > 0)
        {
            var t = stack.Pop();
            // Skipping an inactive object also skips its whole subtree, because its children are
            // never pushed.
            if (!t.gameObject.activeInHierarchy)
                continue;
            yield return t;
            // Children are pushed last-first, so child 0 is popped next: for A with children B and
            // C, the order is A, then all of B's subtree, then C.
            for (int i = t.childCount - 1; i >= 0; i--)
                stack.Push(t.GetChild(i));
        }
    }

    /// <summary>
    /// Prints one "path: text" line per enabled, non-empty Text, for example
    /// "Canvas/MainMenu/Reports/Label: Reports"; a screen with no text gives "".
    /// </summary>
    public static string Show()
    {
        var lines = new StringBuilder();
        foreach (var t in Active())
        {
            var label = t.GetComponent<Text>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                lines.AppendLine(Path(t) + ": " + label.text);
        }
        return lines.ToString().TrimEnd();
    }

    static string Path(Transform t)
    {
        // Joins names from the root down with '/'.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    public static string Inspect(string name)
    {
        // Falls back to any object of that name, inactive ones included, so hidden panels can be
        // inspected; their first line then reads active=False.
        var go = Find(name) ?? Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.name == name);
        if (go == null)
            return "no object " + name;
        var lines = new StringBuilder(Path(go.transform) + " active=" + go.activeInHierarchy);
        foreach (var c in go.GetComponents<Component>())
        {
            lines.Append("\n  " + c.GetType().Name + ":");
            var type = c.GetType();
            foreach (var member in type.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0)))
            {
                // Members declared on Component or Object are left out, but members from Behaviour
                // and subclasses such as enabled still appear.
                if (member.DeclaringType == typeof(Component) || member.DeclaringType == typeof(UnityEngine.Object))
                    continue;
                // A getter that throws drops just that member; the rest of the component still
                // prints.
                try
                {
                    var value = member is FieldInfo ? ((FieldInfo)member).GetValue(c) : ((PropertyInfo)member).GetValue(c);
                    var text = Format(value);
                    // Format returns null for types it cannot render, and such members are left
                    // out.
                    if (text != null)
                        lines.Append(" " + member.Name + "=" + text);
                }
                catch (Exception) { }
            }
        }
        return lines.ToString();
    }

    static string Format(object value)
    {
        if (value is Material)
            return ((Material)value).name + "(_MotionAmount " + ((Material)value).GetFloat(Shader.PropertyToID("_MotionAmount")).ToString("0.###") + ")";
        if (value is Texture)
            return ((Texture)value).name + "(" + Format(((Texture)value).GetPixel(0, 0)) + ")";
        if (value is UnityEngine.Object)
            return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "none";
        if (value is Vector2 || value is Vector3 || value is Color)
            return "(" + string.Join(", ", value.GetType().GetFields().Where(f => !f.IsStatic).Select(f => ((float)f.GetValue(value)).ToString("0.##"))) + ")";
        if (value is Quaternion)
            return Format(((Quaternion)value).eulerAngles);
        if (value is Array)
            return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Format)) + "]";
        if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            return value == null ? "null" : value.ToString();
        return null;
    }
}
