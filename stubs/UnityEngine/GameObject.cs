// Stand-in for Unity's UnityEngine.GameObject: components, activation, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Components sit in one list, searched in the order they were added, with the Transform added
    /// first. SetActive and AddComponent run Awake, OnEnable and OnDisable through Lifecycle rather
    /// than through an engine.
    /// </summary>
    public sealed class GameObject : Object
    {
        // While set, new objects are templates (prefab assets, copies being built): not live, no messages.
        internal static bool sTemplate;
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true, mActiveState, mLive, mKeep;
        public int layer;

        public Transform transform { get; }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy { get { return mActiveSelf && (transform.mParent is null || transform.mParent.gameObject.activeInHierarchy); } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddRaw(typeof(Transform));
            mLive = !sTemplate;
            if (mLive)
            {
                Host.sObjects.Add(this);
                mActiveState = true;
            }
        }

        public void SetActive(bool value)
        {
            mActiveSelf = value;
            Lifecycle.Sync(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Adds what [RequireComponent] asks for first; Awake (and OnEnable) run at once on an active object.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.mTypes)
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = AddRaw(type);
            if (mActiveState && c is MonoBehaviour b) Lifecycle.Activate(b);
            return c;
        }

        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            mComponents.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in mComponents) if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in mComponents) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in mComponents) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// A match needs the exact name on an active object. Unity also reads a name containing a
        /// slash as a path through the hierarchy, which this stub does not.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Host.sObjects) if (g.mActiveState && g.name == name) return g;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        // Calls the method on every script of this (active) object, private methods too.
        public void SendMessage(string methodName, object value)
        {
            if (!mActiveState) return;
            bool received = false;
            foreach (var c in mComponents.ToArray())
            {
                var m = c is MonoBehaviour ? Lifecycle.Find(c.GetType(), methodName) : null;
                if (m == null) continue;
                received = true;
                Lifecycle.Invoke(c, m, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }
    }
}
