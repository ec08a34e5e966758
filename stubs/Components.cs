// A plain stand-in for the Unity engine's rendering, animation, physics and audio components: only
// what the game's scripts and its host call. Nothing is drawn or heard; each keeps the state that
// the scripts read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Once, Loop }

    public class AnimationState
    {
        public string name;
        public float time, length;
        public bool enabled;
        public WrapMode wrapMode;

        public float normalizedTime { get { return time / length; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        /// <summary>Host side: adds a clip of that length, played once or looped.</summary>
        public void AddClip(string name, float length, WrapMode wrapMode)
        {
            states.Add(new AnimationState { name = name, length = length, wrapMode = wrapMode });
        }

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

        public bool isPlaying { get { return states.Any(s => s.enabled); } }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

        // Stops the other clips; a clip already playing is not rewound.
        public void Play(string name)
        {
            foreach (AnimationState s in states.Where(s => s.name != name))
                Stop(s);
            this[name].enabled = true;
        }

        // No blending: the clip simply takes over.
        public void CrossFade(string name, float fadeLength) { Play(name); }

        static void Stop(AnimationState s)
        {
            s.enabled = false;
            s.time = 0;
        }

        internal void Step(float deltaTime)
        {
            foreach (AnimationState s in states.Where(s => s.enabled))
            {
                s.time += deltaTime;
                if (s.wrapMode == WrapMode.Once && s.time >= s.length)
                    Stop(s);
            }
        }
    }

    public class Animator : Behaviour
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            color = source.color;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }
    }

    public class Renderer : Component
    {
        Material current;
        bool instanced;

        public Material sharedMaterial
        {
            get { return current; }
            set { current = value; instanced = false; }
        }

        // The first use makes this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced)
                    current = new Material(current);
                instanced = true;
                return current;
            }
            set { current = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>The file under Resources/ beside the program: a .txt as a TextAsset, a .png as a Texture2D.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt"))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            if (File.Exists(file + ".png"))
                return new Texture2D { name = Path.GetFileName(path) };
            return null;
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>An axis-aligned box at the transform's position, scaled by localScale.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        Vector3 Min { get { return transform.position + Vector3.Scale(center - size / 2, transform.localScale); } }
        Vector3 Max { get { return transform.position + Vector3.Scale(center + size / 2, transform.localScale); } }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }

        // The distance along the ray at which it enters the box, or infinity.
        internal float Enter(Ray ray)
        {
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            Vector3 a = Min, b = Max;
            float[] lo = { a.x, a.y, a.z }, hi = { b.x, b.y, b.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0 && near <= far ? near : float.PositiveInfinity;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest box that the ray enters within maxDistance, of colliders active in the hierarchy.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            BoxCollider nearest = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>())
                .OrderBy(b => b.Enter(ray)).FirstOrDefault();
            hitInfo = new RaycastHit();
            if (nearest == null || nearest.Enter(ray) > maxDistance)
                return false;
            hitInfo.collider = nearest;
            return true;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Behaviour
    {
        // The game asks only for the centre, which is the camera's forward from its position.
        public Ray ViewportPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        float playedTime;

        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            playedTime = 0;
            isPlaying = true;
        }

        public void Stop() { isPlaying = false; }

        // A clip that is not looped stops after its length.
        internal void Step(float deltaTime)
        {
            playedTime += deltaTime;
            if (isPlaying && !loop && clip != null && playedTime >= clip.length)
                Stop();
        }
    }
}

namespace UnityEngine.UI
{
    // PlaneHitTest names this namespace but uses none of it.
    public class Text
    {
    }
}
