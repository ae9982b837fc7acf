// Stand-in for the Unity engine (UnityEngine): GameObject, a named, tagged holder of components in the transform tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.owner = this;
            components.Add(t);
            Host.objects.Add(this);
        }

        /// <summary>
        /// Accepts any string, unlike Unity, which throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentTransform;
                return selfActive && (parent is null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Activation calls Awake (first time) and OnEnable below; deactivation calls OnDisable and stops coroutines.</summary>
        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            List<GameObject> tree = Host.Subtree(this);
            bool[] before = Host.ActiveStates(tree);
            selfActive = value;
            Host.worldVersion++;
            Host.ActivationChanged(tree, before);
        }

        /// <summary>
        /// A plain string comparison; Unity also logs an error for a tag the project does not
        /// define.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component; a Transform subtype (RectTransform) takes the place of the object's Transform.</summary>
        public Component AddComponent(Type componentType)
        {
            // RequireComponent attributes are not honoured here, while Unity adds the required
            // components along with this one.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            Host.worldVersion++;
            if (c is Transform replacement)
            {
                replacement.TakeOver(transform);
                components[0] = replacement;
                return c;
            }
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Host.behaviours.Add(mb);
                if (Host.deferAwake == 0 && activeInHierarchy)
                {
                    Host.Wake(mb);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T item && !c.destroyed)
                {
                    found.Add(item);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject go in Host.Subtree(this))
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    T found = go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.Subtree(this))
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>Calls the named method on every MonoBehaviour of this (active) object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        received |= Host.Call(mb, methodName, value, true);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>The first active object with that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.objects)
            {
                // Compares the whole name only; Unity's Find also takes a hierarchy path of names
                // joined by '/', which here matches only an object whose own name holds the slash.
                if (!go.destroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns live active objects in creation order and gives an empty array for any unknown
        /// tag, where Unity throws for a tag the project does not define.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Host.objects)
            {
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
