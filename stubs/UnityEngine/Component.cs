// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (Invoke and coroutines).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public string tag
        {
            get { return owner.tag; }
            // Stores any string, where Unity throws when the tag is not defined in the project's
            // tag list.
            set { owner.tag = value; }
        }

        internal override string GetName() { return owner is null ? base.GetName() : owner.name; }

        internal override void SetName(string value)
        {
            if (!(owner is null))
            {
                owner.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        /// <summary>
        /// A plain string comparison; Unity also logs an error for a tag the project does not
        /// define.
        /// </summary>
        public bool CompareTag(string tag) { return owner.tag == tag; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>For a MonoBehaviour, switching calls OnEnable/OnDisable; a disabled one gets no Start/Update.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour mb && !destroyed)
                {
                    if (value)
                    {
                        if (mb.awoken && Host.deferAwake == 0 && owner.activeInHierarchy)
                        {
                            Host.Wake(mb);
                        }
                    }
                    else
                    {
                        Host.Disable(mb);
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enableCalled;
        [NonSerialized] internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Calls the named method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Host.now + time, rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Host.now + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Host.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
        }

        /// <summary>Runs the routine at once up to its first yield; it then goes on each frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            return Run(routine, null);
        }

        /// <summary>Starts the named IEnumerator method (public or not), passing value if it takes one.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            try
            {
                return Run((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null), methodName);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            Host.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            StopWhere(co => co.methodName == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            StopWhere(co => ReferenceEquals(co.routine, routine));
        }

        public void StopCoroutine(Coroutine routine)
        {
            StopWhere(co => ReferenceEquals(co, routine));
        }

        public void StopAllCoroutines()
        {
            StopWhere(co => true);
        }

        void StopWhere(Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in Host.coroutines.ToArray())
            {
                if (ReferenceEquals(co.owner, this) && match(co))
                {
                    co.Stop();
                }
            }
        }
    }
}
