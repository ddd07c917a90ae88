// Stand-in for the Unity engine (written for this project, not Unity's code): the objects, components
// and scripts of a scene. Host.cs runs them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        protected Object(string name = null) { this.name = name; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // As in Unity, a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the step.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject o) Host.destroying.Add(o);
        }

        /// <summary>
        /// Copies the object's components; references to the original object or its components
        /// point to the copy's own.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
            var map = new Dictionary<object, object> { [original] = copy };
            copy.components.Clear();
            foreach (var c in original.components) copy.components.Add((Component)(map[c] = c.MemberwiseClone()));
            foreach (var c in copy.components)
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out var mine)) f.SetValue(c, mine);
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            Host.Print($"spawn {copy.name} at ({position.x:0}, {position.y:0})");
            Host.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name) : base(name)
        {
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Hiding an object ends the coroutines of its scripts and of its children's.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Print((value ? "show " : "hide ") + name);
            Host.routines.ForEach(r => r.done |= !r.owner.gameObject.activeInHierarchy);
            Host.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Finds an active object of the scene by name.</summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Positions are not offset by the parent's: the parent only hides its children.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        public Vector3 localPosition { get => position; set => position = value; }

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the named method to its first yield at once.</summary>
        public void StartCoroutine(string methodName)
        {
            var r = new Host.Routine { owner = this, name = methodName, it = (System.Collections.IEnumerator)Host.Send(this, methodName) };
            Host.routines.Add(r);
            Host.Next(r);
        }

        public void StopCoroutine(string methodName) => Host.routines.ForEach(r => r.done |= r.owner == this && r.name == methodName);

        /// <summary>Runs even while the object is hidden; dropped when it is destroyed.</summary>
        public void Invoke(string methodName, float time) => Host.calls.Add(new Host.Call { owner = this, name = methodName, at = Host.now + time });
    }
}
