// Stand-in for Unity's built-in components: audio (a source plays until stopped), animation,
// particles, renderers, and a plain physics of axis-aligned boxes: a BoxCollider is a box of
// its size at its object's position, and Physics.Linecast hits the nearest box it enters.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public bool loop, mute, playOnAwake;
        public float volume = 1;

        public bool isPlaying => playing && isActiveAndEnabled;

        // As in Unity, a source on an inactive object does not play.
        public void Play() => playing = isActiveAndEnabled;
        public void Stop() => playing = false;

        void OnEnable()
        {
            if (playOnAwake)
                Play();
        }

        void OnDisable() => playing = false;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour { }

    public class ParticleSystem : Component
    {
        bool emitting = true;

        public EmissionModule emission => new EmissionModule(this);

        // Like Unity's module, a copy writes through to its particle system.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;

        internal bool Overlaps(BoxCollider other)
            => min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y && min.z < other.max.z && other.min.z < max.z;

        internal bool Contains(Vector3 p)
            => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;

        // Where, from 0 to 1 along the segment, it enters the box (the slab method).
        internal float Entry(Vector3 start, Vector3 end)
        {
            float enter = 0, leave = 1;
            float[] s = { start.x, start.y, start.z }, d = { end.x - start.x, end.y - start.y, end.z - start.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-9f)
                {
                    if (s[axis] < lo[axis] || s[axis] > hi[axis])
                        return float.NaN;
                    continue;
                }
                float t1 = (lo[axis] - s[axis]) / d[axis], t2 = (hi[axis] - s[axis]) / d[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave ? enter : float.NaN;
        }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // Hits the nearest box the segment enters; a box that holds its start is not hit.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Engine.ActiveBoxes())
            {
                float entry = box.Contains(start) ? float.NaN : box.Entry(start, end);
                if (entry < nearest)
                {
                    nearest = entry;
                    hitInfo = new RaycastHit { collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
