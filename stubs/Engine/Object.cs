// Stand-in for the game engine's object model: objects, game objects, components, behaviours and
// transforms, as plain C# objects that the host (Host.cs) runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models engine objects as plain C# objects registered with Host. Destroyed objects compare as
    /// null, game objects own their components and transform tree, and Instantiate copies a tree
    /// field by field through a map from originals to copies.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object reads as null and as false, as in the engine.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a && !b) || ReferenceEquals(a, b) && a;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>Removes a game object at the end of the frame; the scripts destroy no other kind.</summary>
        public static void Destroy(Object o)
        {
            // Only game objects can be destroyed: the cast to GameObject throws on a component,
            // unlike Unity, which removes the component.
            if (o) Host.destroyQueue.Add((GameObject)o);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.components.OfType<T>().FirstOrDefault(c => (c as Component).gameObject.activeInHierarchy);

        /// <summary>Copies the whole tree and its components' serialized fields; references inside
        /// the copied tree point at the copy.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        object value = f.GetValue(pair.Key);
                        // Reference values from outside the copied tree, lists and arrays
                        // included, are shared with the original, whereas Unity gives the clone
                        // its own copies of serialized lists and arrays.
                        f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                    }
                }
            }
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Awaken();
            return (T)(original is GameObject ? copy : map[original]);
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            if (copy.transform is RectTransform rect) rect.sizeDelta = ((RectTransform)source.transform).sizeDelta;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.roots.Add(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null ? !prefab : transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable message is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Awake waits for the next Host.Awaken, from Step or Instantiate, whereas Unity calls it
        /// at once on an active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Host.components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => transform.FindInChildren<T>();

        /// <summary>Calls a method of that name on every behaviour of the object (a UI handler).</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Host.Send(b, methodName);
        }

        /// <summary>"/A/B" walks from a root; a bare name finds any object of that name. Active
        /// objects only.</summary>
        public static GameObject Find(string name)
        {
            if (name.StartsWith("/"))
            {
                string[] parts = name.Substring(1).Split('/');
                Transform t = Host.roots.Where(r => r.activeSelf && r.name == parts[0]).Select(r => r.transform).FirstOrDefault();
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.gameObject.activeSelf && c.gameObject.name == parts[i]);
                return t?.gameObject;
            }
            return Host.roots.Where(r => r.activeSelf).Select(r => Search(r.transform, name)).FirstOrDefault(g => g != null);
        }

        static GameObject Search(Transform t, string name)
        {
            if (t.gameObject.name == name) return t.gameObject;
            return t.children.Where(c => c.gameObject.activeSelf).Select(c => Search(c, name)).FirstOrDefault(g => g != null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Host.routines.RemoveAll(r => r.routine == routine);
    }

    /// <summary>Position, rotation about z and scale, local to the parent. Children follow their
    /// parent's position and rotation; Translate and Rotate act in the object's own space.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 local;
        float angle;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Transform() { }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>The child of that name, active or not.</summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            float worldAngle = WorldAngle;
            if (parentTransform is null) Host.roots.Remove(gameObject); else parentTransform.children.Remove(this);
            parentTransform = p;
            if (p is null) Host.roots.Add(gameObject); else p.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                angle = worldAngle - (p?.WorldAngle ?? 0);
            }
        }

        float WorldAngle => angle + (parentTransform?.WorldAngle ?? 0);

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            // localScale plays no part in positions here, whereas Unity scales a child's offset by
            // its parent's scale.
            get => parentTransform is null ? local : parentTransform.position + Turn(local, parentTransform.WorldAngle);
            set => local = parentTransform is null ? value : Turn(value - parentTransform.position, -parentTransform.WorldAngle);
        }

        public Quaternion localRotation { get => Quaternion.AboutZ(angle); set => angle = value.ZAngle; }
        public Quaternion rotation { get => Quaternion.AboutZ(WorldAngle); set => angle = value.ZAngle - (parentTransform?.WorldAngle ?? 0); }

        public Vector3 right
        {
            get => Turn(new Vector3(1, 0, 0), WorldAngle);
            set => rotation = Quaternion.AboutZ((float)(Math.Atan2(value.y, value.x) * 180 / Math.PI));
        }

        public Vector3 up => Turn(new Vector3(0, 1, 0), WorldAngle);

        public void Translate(Vector3 translation) => position += Turn(translation, WorldAngle);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        /// <summary>
        /// Only eulers.z is used; x and y are ignored, unlike Unity.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            angle = (angle + eulers.z) % 360;
            if (angle >= 180) angle -= 360;
            if (angle < -180) angle += 360;
        }

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        internal T FindInChildren<T>() =>
            gameObject.activeInHierarchy
                ? gameObject.components.OfType<T>().Concat(children.Select(c => c.FindInChildren<T>())).FirstOrDefault(c => c != null)
                : default;

        // Exact when there is no rotation, so positions that scripts compare come back unchanged.
        static Vector3 Turn(Vector3 v, float degrees)
        {
            if (degrees == 0) return v;
            double r = degrees * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal long phase;
        internal int frame;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
