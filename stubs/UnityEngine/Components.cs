// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use. Physics
// and rendering are not rebuilt: bodies keep a velocity and gravity scale, colliders answer
// overlap queries, and the rest keep what is set on them for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Mass is taken as 1 here; Unity divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;

        /// <summary>
        /// As with Rigidbody, mass is taken as 1 here, unlike Unity.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            velocity += force * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
    }

    public class Collider : Component { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 center { get { return (Vector2)transform.position + offset; } }
        /// <summary>
        /// A collider type with no override of its own counts as a single point at its center here;
        /// Unity tests the collider's shape.
        /// </summary>
        internal virtual bool Touches(Vector2 point, float radius) { return Vector2.Distance(center, point) <= radius; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The transform's rotation and scale are ignored here; Unity applies both to the box.
        /// </summary>
        internal override bool Touches(Vector2 point, float radius)
        {
            Vector2 c = center;
            float dx = Math.Max(Math.Abs(point.x - c.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - c.y) - size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public static class Physics2D
    {
        /// <summary>An active, enabled collider of the scene on a layer in the mask that the circle touches.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy && (layerMask & 1 << go.layer) != 0)
                .SelectMany(go => go.GetComponents<Collider2D>()).FirstOrDefault(c => c.enabled && c.Touches(point, radius));
        }
    }

    /// <summary>Keeps the parameters set on it; the host reads them (triggers in the order set).</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] public List<string> triggers = new List<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
    }

    /// <summary>A blank sound of a given length.</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    /// <summary>Plays nothing: keeps the clip, mute, volume and whether the clip is still playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        [NonSerialized] public int plays;
        bool playing, paused;
        float startedAt, pausedAt;

        public bool isPlaying { get { return playing && !paused && (clip == null || Time.time - startedAt < clip.length); } }
        public void Play() { playing = true; paused = false; startedAt = Time.time; plays++; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (isPlaying) { paused = true; pausedAt = Time.time; } }
        public void UnPause() { if (paused) { paused = false; startedAt += Time.time - pausedAt; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
        public Vector2 GetTextureScale(string name) { return scales.TryGetValue(name, out Vector2 v) ? v : new Vector2(1, 1); }
    }

    public class Renderer : Component
    {
        Material instance;
        public bool enabled = true;
        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material { get { return instance ?? (instance = new Material { name = gameObject.name }); } }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class GUITexture : Behaviour { public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f); }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    /// <summary>An orthographic camera: world to viewport and back.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        /// <summary>
        /// The camera's rotation is ignored here; Unity takes it into account.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
    }
}
