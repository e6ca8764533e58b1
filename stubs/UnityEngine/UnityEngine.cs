// A plain stand-in for the Unity engine, a host that is not rebuilt: the members that src/ calls and
// what example/ needs to build a scene, feed input and run frames. No renderer, no physics simulation.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using M = System.MathF;
using Num = System.Numerics;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 right => new(1, 0, 0);
        public static Vector3 forward => new(0, 0, 1);
        internal Num.Vector3 N => new(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) =>
            Lerp(current, target, maxDistanceDelta / Num.Vector3.Distance(current.N, target.N));
        public override string ToString() => System.FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new(0, 0, 0, 1);
        internal Num.Quaternion N => new(x, y, z, w);
        internal static Quaternion From(Num.Quaternion q) => new(q.X, q.Y, q.Z, q.W);
        internal Quaternion Inverse => From(Num.Quaternion.Inverse(N));
        // in degrees; Unity's order, z then x then y, is System.Numerics' yaw-pitch-roll
        public static Quaternion Euler(float x, float y, float z) => From(Num.Quaternion.CreateFromYawPitchRoll(y * M.PI / 180, x * M.PI / 180, z * M.PI / 180));
        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.N, q.N));
    }

    public static class Mathf
    {
        public static float Ceil(float f) => M.Ceiling(f);
        public static float Floor(float f) => M.Floor(f);
        public static float Round(float f) => M.Round(f);
        public static float Abs(float f) => M.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        public static float InverseLerp(float a, float b, float value) => a != b ? Clamp((value - a) / (b - a), 0, 1) : 0;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 and writable in this stub, whereas Unity's deltaTime is read-only and set
        /// each frame to the time the last frame took.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color blue => new(0, 0, 1, 1);
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
            // draws nothing: no renderer
        }
    }

    public enum KeyCode { E }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Input
    {
        // set by the host
        public static Dictionary<string, float> axes = new();
        public static HashSet<KeyCode> keysDown = new();
        /// <summary>
        /// An axis name that was never set gives 0 here, whereas Unity throws an ArgumentException
        /// for an axis not set up in its input manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public class GameObject
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new();
        public Transform transform { get; }

        public GameObject()
        {
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// A tag with no match gives null here, whereas Unity throws for a tag that is not defined
        /// in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(o => o.tag == tag);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // Keeps only the world position, leaving localRotation unchanged, so world rotation
            // changes. Unity's parent setter keeps world rotation as well.
            set { Vector3 p = position; parentTransform = value; position = p; }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse * (value - parent.position);
        }
        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public class Collider : Component
    {
    }

    // an axis-aligned box centred on its transform
    public class BoxCollider : Collider
    {
        public Vector3 size = new(1, 1, 1);
        internal Num.Vector3 Min => transform.position.N - size.N / 2;
        internal Num.Vector3 Max => transform.position.N + size.N / 2;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Adds the motion with no collision or sliding, unlike Unity's CharacterController, which
        /// stops at colliders. Here nothing keeps the player out of the ground.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public static class Physics
    {
        static IEnumerable<BoxCollider> Boxes(int layerMask) =>
            Engine.scene.Where(o => (layerMask & 1 << o.layer) != 0).Select(o => o.GetComponent<BoxCollider>()).OfType<BoxCollider>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Num.Vector3 d = Num.Vector3.Normalize(direction.N);
            foreach (BoxCollider box in Boxes(layerMask))
            {
                Num.Vector3 t1 = (box.Min - origin.N) / d, t2 = (box.Max - origin.N) / d;
                Num.Vector3 near = Num.Vector3.Min(t1, t2), far = Num.Vector3.Max(t1, t2);
                float enter = M.Max(M.Max(near.X, near.Y), near.Z);
                float exit = M.Min(M.Min(far.X, far.Y), far.Z);
                if (enter >= 0 && enter <= exit && enter <= maxDistance)
                {
                    maxDistance = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Boxes(layerMask).Any(b => Num.Vector3.Distance(position.N, Num.Vector3.Clamp(position.N, b.Min, b.Max)) <= radius);
    }

    // the host's frame loop
    public static class Engine
    {
        internal static List<GameObject> scene = new();

        public static void NewScene()
        {
            scene = new();
            Cursor.lockState = CursorLockMode.None;
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
            // times depending on its fixed timestep.
            foreach (string method in new[] { "FixedUpdate", "Update", "LateUpdate" })
            {
                behaviours.ForEach(b => Call(b, method));
            }
            Input.keysDown.Clear();
        }

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
    }
}

namespace UnityEngine.Animations
{
    public class ParentConstraint : Component
    {
    }
}
