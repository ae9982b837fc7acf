// Stand-in for the Unity engine (UnityEngine): Object, the base of everything the engine keeps (null once destroyed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;

        [NonSerialized] internal readonly int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = string.Empty;

        public string name
        {
            // Neither accessor here checks destroyed, so a destroyed object still gives and takes
            // its name; in Unity, using the name of a destroyed object throws a
            // MissingReferenceException.
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value ?? string.Empty; }

        // A destroyed object equals null and tests false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyed;
            }
            Object o = other as Object;
            return !(o is null) && this == o;
        }

        public override int GetHashCode() { return id; }

        public override string ToString()
        {
            return destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        /// <summary>Destroys the object (or a component) at the end of the frame, or after t seconds.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
            {
                Host.QueueDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
            {
                Host.DestroyNow(obj, true);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // The flag is set on any GameObject here, child or root; Unity keeps only root
                // objects (or components on them) across loads and logs a warning for a child.
                go.keepOnLoad = true;
            }
        }

        /// <summary>Every live component (or GameObject) of the type on active objects, as an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Host.objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])result;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, true, position, rotation);
        }

        // Copies the whole GameObject tree of original; references to objects inside the tree point into the copy.
        static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity can also instantiate other objects, such as ScriptableObjects; this stub
            // throws for anything that is neither a GameObject nor a component.
            if (source == null)
            {
                throw new NotSupportedException("Instantiate copies GameObjects and components only.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Host.deferAwake++;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                copy.name = source.name + "(Clone)";
                if (parent != null)
                {
                    copy.transform.SetParent(parent, false);
                }
                if (placed)
                {
                    copy.transform.position = position;
                    copy.transform.rotation = rotation;
                }
                else if (parent == null)
                {
                    copy.transform.position = source.transform.position;
                    copy.transform.rotation = source.transform.rotation;
                }
            }
            finally
            {
                Host.deferAwake--;
                Host.worldVersion++;
            }
            if (Host.deferAwake == 0)
            {
                Host.WakeAll(Host.Subtree(copy));
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.selfActive = source.selfActive;
            map[source] = go;
            if (source.transform.GetType() != typeof(Transform))
            {
                go.AddComponent(source.transform.GetType());
            }
            map[source.transform] = go.transform;
            for (int i = 1; i < source.components.Count; i++)
            {
                map[source.components[i]] = go.AddComponent(source.components[i].GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.Attach(go.transform);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            // A component's readonly fields are left as its constructor made them.
            bool component = from is Component;
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && component)
                    {
                        continue;
                    }
                    object value;
                    if (CopyValue(f.GetValue(from), map, depth, out value))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        // Unity objects are remapped, arrays, lists and the game's own [Serializable] classes copied deeply;
        // other class values (dictionaries and such) keep what the copy's constructor made.
        static bool CopyValue(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // A delegate is shared here, so the copy's field points at the same delegate, which
            // may be bound to the original; Unity does not serialize plain delegate fields, so its
            // copy keeps what its own initializers set.
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType)
            {
                return true;
            }
            Object uo = value as Object;
            if (!(uo is null))
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped))
                {
                    result = mapped;
                }
                return true;
            }
            if (depth > 10)
            {
                return false;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item;
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, out item) ? item : array.GetValue(i), i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object item;
                    list.Add(CopyValue(element, map, depth + 1, out item) ? item : element);
                }
                result = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? string.Empty).StartsWith("System"))
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
