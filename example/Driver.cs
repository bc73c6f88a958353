// The player's input and what the screen shows, for the start program and the tests: presses a
// named button, turns a toggle on, puts the pointer down or up, presses a key for a frame, reports a
// contact between two objects, runs time in frames of 1/30 s, and reads the layer shown, the open
// dialogs, their active texts and the world: the road pieces built and the objects that can touch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Driver
{
    public const float FrameSeconds = 1 / 30f;

    public static void Frame() => Host.Frame(FrameSeconds);

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameSeconds)); i++) Frame();
    }

    /// <summary>Active components of that type on objects of that name, topmost (last drawn) last.</summary>
    static List<T> Active<T>(string name) where T : Component =>
        Host.Roots().SelectMany(r => r.GetComponentsInChildren<T>()).Where(c => c.name == name).ToList();

    /// <summary>
    /// Presses the active, enabled button of that name that no other active button covers (a button
    /// drawn on it, as its child): the topmost, or the index-th in scene order.
    /// </summary>
    public static bool Click(string name, int index = -1)
    {
        List<Button> found = Active<Button>(name).Where(b => b.enabled && b.GetComponentsInChildren<Button>().Length == 1).ToList();
        if (found.Count == 0 || index >= found.Count) return false;
        Button button = index < 0 ? found[found.Count - 1] : found[index];
        Host.Call(() => button.onClick.Invoke());
        Frame();
        return true;
    }

    public static bool Toggle(string name)
    {
        Toggle toggle = Active<Toggle>(name).LastOrDefault();
        if (toggle == null) return false;
        Host.Call(() => toggle.isOn = true);
        Frame();
        return true;
    }

    public static bool Press(string name) => Pointer<IPointerDownHandler>(name, h => h.OnPointerDown(new PointerEventData()));
    public static bool Release(string name) => Pointer<IPointerUpHandler>(name, h => h.OnPointerUp(new PointerEventData()));

    static bool Pointer<T>(string name, Action<T> send)
    {
        Transform target = Active<Transform>(name).LastOrDefault();
        if (target == null) return false;
        foreach (T handler in target.GetComponents<T>()) Host.Call(() => send(handler));
        Frame();
        return true;
    }

    /// <summary>
    /// The active object named a (the index-th in scene order, else the first) touches the active
    /// object named b, as the physics engine would report it.
    /// </summary>
    public static bool Touch(string a, string b, int index = 0)
    {
        List<Transform> first = Active<Transform>(a), second = Active<Transform>(b);
        if (index >= first.Count || second.Count == 0 || !Host.Touch(first[index].gameObject, second[0].gameObject)) return false;
        Frame();
        return true;
    }

    /// <summary>A press of that key: held for a frame, then let go for a frame.</summary>
    public static bool Key(string name)
    {
        if (!Enum.TryParse(name, out KeyCode key)) return false;
        Host.HoldKey(key);
        Frame();
        Frame();
        return true;
    }

    /// <summary>Whether the next ads are watched to the end or closed early.</summary>
    public static void Ads(bool watch) => SDKTool._instan.closeAds = !watch;

    public static BaseLayer ShownLayer() =>
        (BaseLayer)typeof(UIMgr).GetField("_showLayer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UIMgr.Instance);

    /// <summary>Dialogs showing, bottom to top.</summary>
    public static List<BaseDlg> OpenDialogs()
    {
        var root = (Transform)typeof(UIMgr).GetField("_dlgRoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UIMgr.Instance);
        return root.GetComponentsInChildren<BaseDlg>().Where(d => d.transform.parent == root).ToList();
    }

    /// <summary>The active, non-empty texts under a screen, by their path.</summary>
    public static List<string> Texts(Component screen) =>
        screen.GetComponentsInChildren<Text>().Where(t => t.text.Length > 0)
            .Select(t => Path(t.transform, screen.transform) + ": " + t.text.Replace("\n", "\\n")).ToList();

    static string Path(Transform t, Transform top) => t == top ? t.name : Path(t.parent, top) + "/" + t.name;

    public static string Describe()
    {
        var sb = new StringBuilder();
        BaseLayer layer = ShownLayer();
        List<BaseDlg> dialogs = OpenDialogs();
        sb.AppendLine("layer: " + (layer == null ? "(none)" : layer.name));
        sb.AppendLine("dialogs: " + (dialogs.Count == 0 ? "(none)" : string.Join(", ", dialogs.Select(d => d.name))));
        List<string> world = RoadPool._instance.createRoadList.Where(r => r.activeInHierarchy).Select(r => r.name)
            .Concat(Host.Roots().SelectMany(r => r.GetComponentsInChildren<Collider>()).Select(c => c.name)).ToList();
        sb.AppendLine("world: " + (world.Count == 0 ? "(none)" : string.Join(", ", world)));
        foreach (Component screen in new Component[] { layer }.Concat(dialogs).Where(s => s != null && s.gameObject.activeInHierarchy))
        {
            foreach (string text in Texts(screen)) sb.AppendLine("  " + text);
        }
        return sb.ToString();
    }
}
