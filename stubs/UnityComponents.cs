// Plain stand-in for Unity's components, 2D physics queries, UI and scene loading, written for this
// project: not Unity's code. Nothing renders, plays sound or simulates physics; components keep their state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder image with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions.TryGetValue(index, out Vector3 p) ? p : Vector3.zero;
    }

    public class Animator : Behaviour
    {
        internal readonly SortedDictionary<string, int> integers = new SortedDictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        public override string ToString() => string.Join(" ", integers.Select(p => p.Key + "=" + p.Value));
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>The screen's origin is the camera's centre, one unit a pixel.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(transform.position.x + position.x, transform.position.y + position.y, position.z);
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    /// <summary>Keeps the velocity it is given; nothing moves it.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
    }

    public struct JointAngleLimits2D
    {
        public float min, max;
    }

    public class HingeJoint2D : Behaviour
    {
        public JointAngleLimits2D limits;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>Where along a to b the segment enters the collider (0 to 1), or null.</summary>
        internal virtual float? Enter(Vector2 a, Vector2 b) => null;
    }

    /// <summary>An axis-aligned box of its size around its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override float? Enter(Vector2 a, Vector2 b)
        {
            Vector3 centre = transform.position;
            float enter = 0, leave = 1;
            return Slab(a.x, b.x - a.x, centre.x, size.x / 2, ref enter, ref leave)
                && Slab(a.y, b.y - a.y, centre.y, size.y / 2, ref enter, ref leave) ? enter : null;
        }

        static bool Slab(float start, float delta, float centre, float half, ref float enter, ref float leave)
        {
            float low = centre - half, high = centre + half;
            if (delta == 0) return start >= low && start <= high;
            float t1 = (low - start) / delta, t2 = (high - start) / delta;
            enter = Math.Max(enter, Math.Min(t1, t2));
            leave = Math.Min(leave, Math.Max(t1, t2));
            return enter <= leave;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>Filled by whoever delivers a hit.</summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public Vector2 relativeVelocity;
        public ContactPoint2D[] contacts;
    }

    /// <summary>Queries over the enabled colliders of the scene's active objects; no simulation.</summary>
    public static class Physics2D
    {
        public static void IgnoreLayerCollision(int layer1, int layer2) { }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Linecast(origin, origin + direction * 10000);

        /// <summary>The first enabled collider the segment crosses, nearest its start.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end) => new RaycastHit2D
        {
            collider = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled).Select(c => (c, t: c.Enter(start, end))).Where(h => h.t.HasValue)
                .OrderBy(h => h.t.Value).Select(h => h.c).FirstOrDefault()
        };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>The host registers the code that builds each scene.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Acts at the end of the frame; an unregistered name logs an error and loads nothing.</summary>
        public static void LoadScene(string sceneName)
        {
            if (builders.ContainsKey(sceneName)) Engine.sceneToLoad = sceneName;
            else Console.Error.WriteLine("Scene '" + sceneName + "' is not registered: nothing is loaded.");
        }

        internal static void Build(string sceneName)
        {
            Application.loadedLevelName = sceneName;
            builders[sceneName]();
        }
    }
}
