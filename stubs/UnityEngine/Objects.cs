// Stand-in for the game engine (not the engine): objects, components and transforms, only as far
// as the game's scripts, the example and the tests call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; } = "";

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public override string ToString() => name;

        public static Object[] FindObjectsOfType(Type type, bool includeInactive = false)
        {
            var found = Engine.objects.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (Engine.building) return;
            foreach (var g in Subtree().ToList())
                foreach (var c in g.components.ToArray())
                    if (g.activeInHierarchy) Engine.Wake(c); else Engine.Sleep(c);
        }

        IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(Enumerable.Range(0, transform.childCount).SelectMany(i => transform.GetChild(i).gameObject.Subtree()));

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            Engine.Serialize(c);
            components.Add(c);
            if (!Engine.building && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string methodName)
        {
            // Calls the method on every component, with no receiver check and whether or not the
            // object is active; the engine by default logs an error when no component receives the
            // message and sends nothing to inactive objects.
            foreach (var c in components.ToArray()) Engine.Call(c, methodName);
        }

        /// <summary>An active object by name, or by a path of names such as "Sounds/WaterSound".</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, names, names.Length - 1));
        }

        static bool Matches(Transform t, string[] names, int i) =>
            t != null && t.name == names[i] && (i == 0 || Matches(t.parent, names, i - 1));

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                if (Engine.building || !awoken) return;
                if (value) Engine.Wake(this); else Engine.Sleep(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing, unlike the engine, whose StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount => children.Count;

        public Vector3 position
        {
            // Only parent positions are added; the parent rotation and scale that the engine
            // applies are ignored.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position, as the engine does.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        /// <summary>A child by name or by a path such as "InGame/Interaction", inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var n in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == n)) == null) return null;
            return t;
        }
    }
}
