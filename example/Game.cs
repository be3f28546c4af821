// The host's part: builds the levels "menu", "map" and "end" and plays frames from commands.
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Build sets these again each time the map loads, so after a reload they point at the new
    /// map's components; Run's status line and the tests read them.
    /// </summary>
    public static Floatation boat;
    public static DepthMeter meter;
    public static SharkMove shark;

    /// <summary>
    /// Load calls the loader at once, so it must be set first. Clearing hasQuit lets Start begin a
    /// new session after an earlier Quit.
    /// </summary>
    public static void Start()
    {
        Application.hasQuit = false;
        Application.loader = Build;
        Application.Load("menu");
    }

    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Reads word i as a float, or the fallback when the line is shorter; a word that is not a
        // number makes float.Parse throw.
        float Arg(int i, float otherwise = 0) => w.Length > i ? float.Parse(w[i]) : otherwise;
        bool mouse = w is ["look" or "drag", _, _, ..];
        if (w is ["gizmos"])
        {
            Application.DrawGizmos();
            Debug.lines.ForEach(Console.WriteLine);
            return;
        }
        // Unknown or malformed commands print the help and leave input and frames untouched.
        if (!mouse && w is not (["click", _, _] or ["esc"] or ["frames", _]))
        {
            Console.WriteLine("commands: click, look, drag, esc, frames, gizmos");
            return;
        }
        // Every command rewrites all input, so a click, mouse motion or held button lasts only for
        // this line's frames. For example, 'drag 0 -1 20' sets Mouse X 0 and Mouse Y -1, holds
        // Fire1 and runs 20 frames.
        GUI.click = w[0] == "click" ? new Vector2(Arg(1), Arg(2)) : null;
        Input.axes["Mouse X"] = mouse ? Arg(1) : 0;
        Input.axes["Mouse Y"] = mouse ? Arg(2) : 0;
        Input.buttons = new() { w[0] == "drag" ? "Fire1" : w[0] == "esc" ? "Escape" : "" };
        // Look and drag default to one frame, and 'frames 0' runs none but still prints the
        // status. The loop stops early once a frame has called Quit.
        for (int n = (int)(mouse ? Arg(3, 1) : w[0] == "frames" ? Arg(1) : 1); n > 0 && !Application.hasQuit; n--) Application.Frame();
        Console.WriteLine("level " + Application.loadedLevelName + (Application.hasQuit ? ", quit" : ""));
        GUI.drawn.ForEach(Console.WriteLine);
        // The boat line reads Build's map objects, so it prints only on the map. Heading is
        // measured from +z toward +x, so forward (1, 0, 0) prints 90.
        if (Application.loadedLevelName != "map") return;
        var t = boat.transform;
        Console.WriteLine($"boat {t.position} heading {MathF.Atan2(t.forward.x, t.forward.z) * Mathf.Rad2Deg:F0} | depth {boat.depthDial.GetValue():F1} throttle {boat.throttle.GetValue():F1}"
            + $" rudder {boat.rudder.GetValue():F2} | markers {meter.targetMeter.localPosition.y:F2} {meter.currentMeter.localPosition.y:F2} | light {boat.l.color} | shark {shark.transform.position}");
    }

    static void Build(string level)
    {
        if (level == "menu") Make("menu", null, 0, 0, 0).AddComponent<MainMenuComponent>().t = new Texture { width = 512, height = 256 };
        if (level == "end") Make("end", null, 0, 0, 0).AddComponent<EndCard>();
        if (level != "map") return;
        var hull = Make("boat", null, 0, 0, 0);
        hull.AddComponent<CharacterController>().radius = 1.5f;
        hull.AddComponent<AudioSource>();
        boat = hull.AddComponent<Floatation>();
        boat.l = hull.AddComponent<Light>();
        boat.depthDial = Dial("depth", hull, -0.5f, 180, 0, -40, 0);
        boat.throttle = Dial("throttle", hull, 0, 120, -1, 3, 30);
        boat.rudder = Dial("rudder", hull, 0.5f, 120, -1, 1, 60);
        var gauge = Make("gauge", hull.transform, 1, 0.5f, 1, 0.2f);
        // Layer 8 is the one picked by the seat's grab mask 1 << 8 = 256, because Physics.Raycast
        // keeps colliders whose (1 << layer) & mask is nonzero.
        gauge.layer = 8;
        meter = hull.AddComponent<DepthMeter>();
        (meter.targetMeter, meter.currentMeter) = (Make("target", gauge.transform, 0, 1, 0).transform, Make("current", gauge.transform, 0, 1, 0).transform);
        (meter.height0, meter.meterSize) = (1, 10);
        Make("seat", hull.transform, 0, 0.5f, 0).AddComponent<FirstPerson>().grabbels.value = 1 << 8;
        Make("rock", null, 0, 0, 30, 5);
        var goal = Make("goal", null, 0, -10, 60, 3);
        // As a trigger the goal never pushes the boat back; CharacterController.Move sends
        // OnTriggerEnter once, when the boat enters its sphere.
        goal.GetComponent<Collider>().isTrigger = true;
        goal.AddComponent<ToEndTrigger>();
        var nodes = new[] { (10, 20), (10, 40), (-10, 40), (-10, 20) }.Select(p => Make("node", null, p.Item1, 0, p.Item2).AddComponent<SharkNode>()).ToArray();
        // Linking with (i + 1) % 4 closes the ring (10,20) → (10,40) → (-10,40) → (-10,20) →
        // (10,20).
        for (int i = 0; i < 4; i++) nodes[i].next = nodes[(i + 1) % 4];
        var fish = Make("shark", null, -10, 0, 30);
        fish.AddComponent<CharacterController>().radius = 1;
        shark = fish.AddComponent<SharkMove>();
        shark.startNode = nodes[3];
    }

    static RotateDial Dial(string name, GameObject hull, float x, float maxRotate, float minValue, float maxValue, float startRot)
    {
        var dial = Make(name, hull.transform, x, 0.2f, 1, 0.25f).AddComponent<RotateDial>();
        dial.gameObject.layer = 8;
        Make("knob", dial.transform, 0, 0, 0);
        (dial.maxRotate, dial.minValue, dial.maxValue, dial.startRot, dial.minGrabRad) = (maxRotate, minValue, maxValue, startRot, 0.05f);
        // In hull space this is the direction from the dial to the seat: for the depth dial at
        // (-0.5, 0.2, 1) it is (0.5, 0.3, -1) normalized, about (0.43, 0.26, -0.86).
        dial.outVec = new Vector3(-x, 0.3f, -1).normalized;
        return dial;
    }

    /// <summary>
    /// With a null parent the position is in world space. A radius of 0 adds no collider, and any
    /// other radius replaces the collider's default of 0.5.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z, float radius = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        if (radius > 0) g.AddComponent<Collider>().radius = radius;
        return g;
    }
}
