// A stand-in for the Unity engine: objects, components, behaviours and transforms, with the engine's
// null for destroyed objects, prefabs kept out of the scene and Instantiate's field-by-field copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int next_id;
        internal int id = ++next_id;
        internal bool destroyed;
        string object_name = "";

        public virtual string name { get => object_name; set => object_name = value; }

        // A destroyed object is equal to null and false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = a is null || a.destroyed, b_null = b is null || b.destroyed;
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.to_destroy.Add(obj);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        /// <summary>
        /// Copies the object into the scene as "name(Clone)": each component field by field, with
        /// references to the original's own object and components pointing at the copy; Awake runs
        /// at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // Unlike Unity, which copies only serialized fields and clones the child objects too,
            // this stub copies every instance field, private ones included, and makes no children.
            GameObject copy = new GameObject(original.name + "(Clone)", false);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.active_self = original.active_self;
            var map = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                foreach (FieldInfo f in CopiedFields(c.GetType())) f.SetValue(cc, f.GetValue(c));
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Component cc in copy.components)
            {
                foreach (FieldInfo f in CopiedFields(cc.GetType()))
                {
                    if (f.GetValue(cc) is Object o && map.TryGetValue(o, out Object to)) f.SetValue(cc, to);
                }
            }
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.EnterScene();
            return copy;
        }

        static readonly Dictionary<Type, FieldInfo[]> copied_fields = new Dictionary<Type, FieldInfo[]>();

        // Every instance field below Component but MonoBehaviour's, which are the engine's own bookkeeping.
        static FieldInfo[] CopiedFields(Type t)
        {
            if (copied_fields.TryGetValue(t, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type k = t; k != typeof(Component); k = k.BaseType)
            {
                if (k == typeof(MonoBehaviour)) continue;
                list.AddRange(k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            return copied_fields[t] = list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag = "Untagged";
        public int layer;
        internal bool active_self = true;
        internal bool in_scene;
        internal List<Component> components = new List<Component>();

        /// <summary>Puts a new object into the scene.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>Without enter_scene the object stays out of the scene: a prefab, or a copy still being made.</summary>
        internal GameObject(string name, bool enter_scene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (enter_scene) EnterScene();
        }

        internal void EnterScene()
        {
            in_scene = true;
            Engine.objects.Add(this);
            Engine.AwakeAll(this);
        }

        public bool activeSelf => active_self;
        public bool activeInHierarchy => active_self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active_self == value) return;
            active_self = value;
            if (!in_scene) return;
            if (value) Engine.AwakeAll(this);
            else Engine.EndCoroutines(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (in_scene && activeInHierarchy && c is MonoBehaviour mb) Engine.Awake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string t) => tag == t;

        static IEnumerable<GameObject> Active => Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy);
        /// <summary>
        /// Matches the whole name only; Unity also takes a name with slashes as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Active.FirstOrDefault(o => o.name == name);
        /// <summary>
        /// Any tag is accepted and one that matches nothing gives null here, where Unity throws for
        /// a tag not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Active.FirstOrDefault(o => o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it runs nothing at that moment, while Unity's enabled
        /// property calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine at once up to its first yield; it joins the running ones then, after
        /// any that it started in that step.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            Engine.Step(co);
            if (!co.done) Engine.coroutines.Add(co);
            return co;
        }

        public void StopCoroutine(Coroutine co)
        {
            if (co != null) co.done = true;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parent_transform;
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parent_transform;
            set
            {
                Vector3 world = position;
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // The parent's rotation and scale are ignored: world position is the parent's position
            // plus the local offset, unlike Unity's full parent transform.
            get => parent_transform is null ? local : parent_transform.position + local;
            set => local = parent_transform is null ? value : value - parent_transform.position;
        }

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 up => rotation.RotateZ(Vector3.up);
        public Vector3 TransformDirection(Vector3 direction) => rotation.RotateZ(direction);
        /// <summary>
        /// Adds the angles to the stored Euler angles, where Unity composes the rotation by
        /// Quaternion multiplication.
        /// </summary>
        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(rotation.euler.x + eulers.x, rotation.euler.y + eulers.y, rotation.euler.z + eulers.z);

        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }
}
