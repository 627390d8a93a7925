// Stand-in for the Unity engine (not Unity itself): cameras, colliders and plain state holders for
// rendering, particles, sound and physics bodies. Nothing is drawn, simulated or heard; each holds the
// state the scripts set and read, with Unity's meaning.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A camera looking down +z; rotation is not taken into account.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.SceneObjects().Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        /// <summary>A screen point (pixels, z = distance from the camera) in world space.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                eye.y + (position.y / Screen.height * 2 - 1) * halfHeight, eye.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(start, orthographic ? Vector3.forward : start - transform.position);
        }
    }

    /// <summary>A box around its transform: its position, with the world scale as its size.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)) * 0.5f;
            min = transform.position - half;
            max = transform.position + half;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset;

        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.clear; }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
    }

    public class Renderer : Component
    {
        Material shared;

        public bool enabled = true;

        public Material material
        {
            get { return shared ?? (shared = new Material { name = name }); }
            set { shared = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    /// <summary>Plays for its duration (or until stopped, when it loops); no particles exist.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool enableEmission = true;
        float playedAt = float.NegativeInfinity;
        bool playing;

        public bool isPlaying { get { return playing && (loop || Time.time - playedAt < duration); } }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                ps.playing = true;
                ps.playedAt = Time.time;
            }
        }

        public void Stop() { playing = false; }

        public bool IsAlive(bool withChildren = true)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>().Any(ps => ps.isPlaying) : isPlaying;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays its clip in real time until stopped, paused or, unless it loops, the clip's length has run out.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        float startedAt, pausedAfter = -1f;
        bool playing;

        public bool isPlaying
        {
            get { return playing && pausedAfter < 0 && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); }
        }

        public void Play()
        {
            if (clip == null)
                return;
            startedAt = Time.realtimeSinceStartup - (pausedAfter >= 0 ? pausedAfter : 0f);
            pausedAfter = -1f;
            playing = true;
        }

        public void Pause()
        {
            if (isPlaying)
                pausedAfter = Time.realtimeSinceStartup - startedAt;
        }

        public void Stop()
        {
            playing = false;
            pausedAfter = -1f;
        }
    }
}
