// Stand-in for the Unity engine: physics (rigidbodies and box triggers), animator, audio, particles and renderers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;

        /// <summary>
        /// Sets the position at once; Unity moves the body during the next physics step instead.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collider : Behaviour
    {
        static int count;
        internal readonly int id = ++count;
        public bool isTrigger;

        /// <summary>The nearest Rigidbody on this object or up its parents.</summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; !(t is null); t = t.parentTransform)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>The physics step: bodies move by velocity and gravity, then box triggers report their overlaps.</summary>
    internal static class Physics
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void Clear() => touching.Clear();

        /// <summary>
        /// Only box colliders where at least one of the pair is a trigger are tested, and only
        /// OnTriggerEnter and OnTriggerStay are sent: there is no OnTriggerExit and no collision
        /// message, unlike Unity.
        /// </summary>
        internal static void Step()
        {
            var parts = Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (var rb in parts.OfType<Rigidbody>().Where(rb => !rb.isKinematic))
            {
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
                rb.transform.position += rb.velocity * Time.fixedDeltaTime;
            }
            var colliders = parts.OfType<BoxCollider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(int, int)>();
            var events = new List<(Collider, Collider, string)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    // A pair meets only when one of the two has a Rigidbody; colliders of one Rigidbody never meet.
                    if ((!a.isTrigger && !b.isTrigger) || !Overlap(a, b) || a.attachedRigidbody == b.attachedRigidbody) continue;
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(key);
                    events.Add((a, b, touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter"));
                }
            touching = now;
            foreach (var (a, b, message) in events)
            {
                Tell(a, b, message);
                Tell(b, a, message);
            }
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
            // The boxes are compared unrotated and unscaled; Unity turns and scales a BoxCollider
            // with its transform.
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }

        // The message goes to the scripts of the collider's object and of its Rigidbody's object.
        static void Tell(Collider self, Collider other, string message)
        {
            if (!Live(self) || !Live(other)) return;
            var targets = self.gameObject.components.ToList();
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.AddRange(rb.gameObject.components);
            foreach (var mb in targets.OfType<MonoBehaviour>().Where(mb => !mb.destroyed)) Engine.Send(mb, message, other);
        }

        static bool Live(Collider c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>Triggers set, in order, for the host to show and clear.</summary>
        public readonly List<string> triggers = new List<string>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public virtual void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        /// <summary>
        /// Only writes a line; no sound plays, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + (clip ? clip.name : "null"));
    }

    public class ParticleSystem : Component
    {
        MinMaxGradient color;
        /// <summary>How many times Play was called, for the host to show.</summary>
        public int plays;

        public MainModule main => new MainModule(this);
        /// <summary>
        /// Only counts the call; no particles are emitted.
        /// </summary>
        public void Play() => plays++;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get => system.color; set => system.color = value; }
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        public Gradient colorGradient;
    }

    public class Canvas : Behaviour { }

    public static class RenderSettings
    {
        public static Color fogColor;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Accepts any name and returns true; Unity returns false for a parameter the mixer does
        /// not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
