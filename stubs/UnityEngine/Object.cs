// A plain stand-in for the Unity engine, written from the game's calls: objects, components and
// transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // A destroyed object equals null and converts to false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a && !b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        // Puts an active copy of a prefab into the scene; fields that point inside the original
        // point at the copy's own parts.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original.transform, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var own) ? own : value);
                }
            // The copy is always made active here, while Unity's copy keeps the original's active
            // state.
            copy.SetActive(true);
            copy.transform.rotation = rotation;
            copy.transform.position = position;
            return copy;
        }

        static GameObject Copy(Transform original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.gameObject.name) { tag = original.tag, layer = original.gameObject.layer };
            go.activeSelf = original.gameObject.activeSelf;
            go.transform.SetParent(parent);
            go.transform.position = original.position;
            go.transform.rotation = original.rotation;
            go.transform.localScale = original.localScale;
            map[original.gameObject] = go;
            map[original] = go.transform;
            foreach (var c in original.gameObject.components.Skip(1)) map[c] = go.Add(c.GetType());
            foreach (var child in original.children) Copy(child, go.transform, map);
            return go;
        }

        public static void Destroy(GameObject obj, float t = 0f)
        {
            if (t > 0f)
            {
                Engine.Run(obj, Later(obj), Time.time + t);
                return;
            }
            // Removal is immediate here, while Unity destroys the object only after the current
            // frame's updates.
            obj.transform.SetParent(null);
            Remove(obj);
        }

        static IEnumerator Later(GameObject obj)
        {
            Destroy(obj);
            yield break;
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            Engine.objects.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) Remove(child.gameObject);
        }

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        public static T FindObjectOfType<T>() where T : Component => Engine.Components().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Add(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; internal set; } = true;
        // An object takes part only while it and all its parents are active.
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component
        {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) Add(r.type);
            return (T)Add(typeof(T));
        }

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// An unknown tag gives null in this stub, while Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // The component's own work in each frame step's physics, for bodies and agents.
        internal virtual void Simulate() { }
    }

    public class Transform : Component
    {
        Vector3 _position;
        Quaternion _rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        // Children keep their offset, and their facing follows.
        public Vector3 position
        {
            get => _position;
            set
            {
                var delta = value - _position;
                _position = value;
                foreach (var c in children) c.position += delta;
            }
        }

        public Quaternion rotation
        {
            get => _rotation;
            set
            {
                _rotation = value;
                // Children just take the parent's facing and their positions are not turned with
                // it, unlike Unity, where a child keeps its local rotation and orbits the parent.
                foreach (var c in children) c.rotation = value;
            }
        }

        public Vector3 forward => _rotation.forward;
        public Vector3 right => new Vector3(forward.z, 0, -forward.x).normalized;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, Time.time);
        public void Invoke(string methodName, float time) => StartCoroutine(Call(methodName, time));

        IEnumerator Call(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }
}
