// Stand-in for the game engine's built-in components: bodies, colliders and Physics2D (no gravity
// and no collision response; the host delivers contacts), animator, audio, sprites, camera and
// canvas. They keep what the scripts set; sounds are reported to the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1 }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1, drag;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        public PhysicsMaterial2D sharedMaterial;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 Size => new Vector2(1, 1);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class PolygonCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };

        /// <summary>Each name gets its own layer number, the same one every time.</summary>
        public static int NameToLayer(string name)
        {
            if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = 8 + layers.Count;
            return layer;
        }

        public static int GetMask(params string[] names) => names.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        /// <summary>An enabled collider on an active object of a masked layer whose box meets the circle.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Host.components.OfType<Collider2D>().FirstOrDefault(c =>
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & 1 << c.gameObject.layer) == 0) return false;
                Vector2 center = c.transform.position, half = c.Size * 0.5f;
                float dx = Math.Max(Math.Abs(point.x - center.x) - half.x, 0), dy = Math.Max(Math.Abs(point.y - center.y) - half.y, 0);
                return dx * dx + dy * dy <= radius * radius;
            });
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>Keeps the bools; a new controller clears them.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        RuntimeAnimatorController controller;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; bools.Clear(); }
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => Host.Report("sound " + name);
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public int sortingOrder;
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main =>
            Host.components.OfType<Camera>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");

        /// <summary>Maps a 1280x720 screen onto the orthographic view around the camera; z is the
        /// distance in front of it.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x / 1280 - 0.5f) * 2 * orthographicSize * 16 / 9,
                p.y + (screen.y / 720 - 0.5f) * 2 * orthographicSize, p.z + screen.z);
        }
    }
}
