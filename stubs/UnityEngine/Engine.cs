// A plain stand-in for Unity's engine: frames, input, GUI, levels.
namespace UnityEngine;

public enum KeyCode { Escape }

/// <summary>
/// Unity measures deltaTime each frame; in this stub it is a fixed, settable 0.1, so every Frame
/// advances by the same step.
/// </summary>
public static class Time { public static float deltaTime = 0.1f; }

/// <summary>
/// Unity reports the real window size; this stub fixes it at 800 by 600.
/// </summary>
public static class Screen { public static int width = 800, height = 600; public static bool lockCursor; }

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> buttons = new();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
    public static bool GetKey(KeyCode key) => buttons.Contains(key.ToString());
}

public static class GUI
{
    public static Vector2? click;
    public static List<string> drawn = new();
    public static void Box(Rect position, string text) => drawn.Add($"box {position} {text}");
    public static void DrawTexture(Rect position, Texture image) => drawn.Add($"texture {position}");

    public static bool Button(Rect position, string text)
    {
        drawn.Add($"button {position} {text}");
        return click is Vector2 c && position.Contains(c);
    }
}

public static class Debug
{
    public static List<string> lines = new();
    public static void Log(object message) => Console.WriteLine(message);
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) => lines.Add($"ray {start} {dir} {color}");
    public static void DrawLine(Vector3 start, Vector3 end) => lines.Add($"line {start} {end}");
}

public static class Gizmos
{
    public static Color color = Color.white;
    public static void DrawLine(Vector3 from, Vector3 to) => Debug.lines.Add($"gizmo {from} {to} {color}");
}

public static class Application
{
    public static string loadedLevelName;
    public static Action<string> loader;
    public static bool hasQuit;
    static string next;
    public static void Quit() => hasQuit = true;
    public static void LoadLevel(string name) => next = name;
    public static void DrawGizmos() => GameObject.Every<MonoBehaviour>().ForEach(b => b.Call("OnDrawGizmos"));

    public static void Load(string name)
    {
        next = null;
        GameObject.all.Clear();
        loader(loadedLevelName = name);
        GameObject.Every<MonoBehaviour>().ForEach(b => b.Call("Start"));
    }

    public static void Frame()
    {
        GUI.drawn.Clear();
        Debug.lines.Clear();
        var behaviours = GameObject.Every<MonoBehaviour>();
        behaviours.ForEach(b => b.Call("Update"));
        behaviours.ForEach(b => b.Call("OnGUI"));
        if (next != null) Load(next);
    }
}
