// Stand-in for Unity's engine: objects, components and behaviours, only the members that the
// scripts call. Host runs them the way the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return base.Equals(other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        // Copies the object with its children and components; for a component, gives back the
        // copy's component.
        public static Object Instantiate(Object original)
        {
            var component = original as Component;
            var source = component != null ? component.gameObject : (GameObject)original;
            var copy = Host.Clone(source, null);
            copy.name = source.name + "(Clone)";
            Host.Awake(copy);
            return component != null ? copy.components[source.components.IndexOf(component)] : copy;
        }

        public static void Destroy(Object obj) { Host.Destroy(obj, false); }

        public static void DestroyImmediate(Object obj) { Host.Destroy(obj, true); }

        // There is one scene here and it is never unloaded.
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            return Host.objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Add(typeof(Transform));
            if (inScene) Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { active = value; }

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            var component = Add(typeof(T));
            if (inScene) Host.Send(component, "Awake");
            return (T)component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the named method, private ones too, on each behaviour of the object.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                received |= Host.Send(component, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield now; the frame loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine) { return new Coroutine(this, routine); }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        // Finds a descendant by a path of names such as "RootCamera/Sprite".
        public Transform FindChild(string path)
        {
            Transform found = this;
            foreach (var childName in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.gameObject.name == childName);
                if (found == null) return null;
            }
            return found;
        }
    }
}
