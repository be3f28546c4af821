// A plain stand-in for Unity's engine: objects, transforms, sphere colliders.
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    internal static List<GameObject> all = new();
    List<Component> components = new();
    public string name;
    public int layer;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));
    internal static List<T> Every<T>() => all.SelectMany(g => g.components).OfType<T>().ToList();
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public AudioSource audio => GetComponent<AudioSource>();
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal void Call(string methodName, object value = null)
    {
        var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;
    public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
    public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);
    public Transform GetChild(int index) => GameObject.Every<Transform>().Where(t => t.parent == this).ElementAt(index);
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    public Vector3 InverseTransformPoint(Vector3 point) => InverseTransformDirection(point - position);
    public bool IsChildOf(Transform t) => this == t || parent != null && parent.IsChildOf(t);
}

public class Collider : Component
{
    /// <summary>
    /// Every collider in this stub is a sphere with this radius, a field that Unity's Collider base
    /// class lacks.
    /// </summary>
    public float radius = 0.5f;
    public bool isTrigger;
}

public class CharacterController : Collider
{
    HashSet<Collider> inside = new();

    public void Move(Vector3 motion)
    {
        // The stub moves the whole distance first and only then pushes out of each overlapping
        // solid sphere. Unity's CharacterController stops along the way, but here a motion longer
        // than a sphere can pass through it.
        transform.position += motion;
        foreach (var c in GameObject.Every<Collider>())
        {
            var away = transform.position - c.transform.position;
            float reach = radius + c.radius;
            if (c.transform.IsChildOf(transform) || away.magnitude >= reach) inside.Remove(c);
            else if (c.isTrigger && inside.Add(c)) c.gameObject.SendMessage("OnTriggerEnter", this);
            else if (!c.isTrigger)
            {
                transform.position = c.transform.position + away.normalized * reach;
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c, normal = away.normalized });
            }
        }
    }
}

public class ControllerColliderHit { public Collider collider; public Vector3 normal; }

public class RaycastHit { public Collider collider; public Vector3 point; public float distance; }

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = null;
        var d = direction.normalized;
        foreach (var c in GameObject.Every<Collider>().Where(c => (1 << c.gameObject.layer & layerMask) != 0))
        {
            var o = c.transform.position - origin;
            float along = Vector3.Dot(o, d), t = along - MathF.Sqrt(c.radius * c.radius - o.sqrMagnitude + along * along);
            if (t >= 0 && t <= maxDistance && (hitInfo == null || t < hitInfo.distance)) hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
        }
        return hitInfo != null;
    }
}

public class Light : Component { public Color color = Color.white; }

public class AudioSource : Component { public void Play() => Console.WriteLine(gameObject.name + " plays its sound"); }

public class Texture { public int width, height; }

public struct LayerMask { public int value; }
