// A plain stand-in for the game engine: objects, scripts and the scene hierarchy, just as far as the
// game's scripts and the host that drives them use them.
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

        public virtual string name { get; set; }

        public static implicit operator bool(Object target) => !ReferenceEquals(target, null) && !target.destroyed;

        /// <summary>Clones a GameObject with copies of its scripts and its children.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Copy(original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object target)
        {
            if (target is GameObject gameObject)
            {
                Engine.destroying.Add(gameObject);
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>The scripts of type T on objects active in the hierarchy, in hierarchy order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.Objects(true).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.roots.Add(transform);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>Adds a script whose public strings, arrays and lists start empty, as the engine's serializer leaves them.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T script = new T { gameObject = this };
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(script) != null)
                {
                    continue;
                }
                if (type == typeof(string))
                {
                    field.SetValue(script, "");
                }
                else if (type.IsArray)
                {
                    field.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(script, Activator.CreateInstance(type));
                }
            }
            components.Add(script);
            return script;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.Objects(true).FirstOrDefault(g => g.name == name);

        /// <summary>Calls that method, public or not, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component script in components.ToArray())
            {
                script.Call(methodName, value);
            }
        }

        internal GameObject Copy(string name)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component script in components)
            {
                copy.components.Add(script.CopyTo(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(child.name).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awake, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool live => !gameObject.destroyed && gameObject.activeInHierarchy;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awake = copy.started = false;
            return copy;
        }

        /// <summary>Runs the named method if this script has one; an error in it is logged, as the engine does.</summary>
        internal void Call(string method, object value = null)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException error)
            {
                Console.Error.WriteLine(error.InnerException);
            }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Console.Error.WriteLine(message);

        /// <summary>Runs the routine to its first yield at once; the frame step runs the rest.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.body == routine);
    }

    /// <summary>Position and rotation are world values; children do not follow their parent.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        List<Transform> siblings => parentTransform == null ? Engine.roots : parentTransform.children;

        public void SetParent(Transform newParent)
        {
            siblings.Remove(this);
            parentTransform = newParent;
            siblings.Add(this);
        }

        /// <summary>A direct child, active or not.</summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public Transform GetChild(int index) => children[index];

        public void SetAsLastSibling()
        {
            siblings.Remove(this);
            siblings.Add(this);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        internal void Detach() => siblings.Remove(this);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
