// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and MonoBehaviour: lifetime, destroyed == null, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Lifecycle finds and calls script messages by reflection, and Cloner makes Instantiate a
    /// reflective deep copy, so which fields a copy gets differs from Unity's serializer.
    /// </summary>
    public class Object
    {
        internal bool mDestroyed;
        private string mName;

        public virtual string name { get { return mName; } set { mName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.mDestroyed, bNull = b is null || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.mDestroyed; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return mDestroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }
        public static void Destroy(Object obj) { Host.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj) { (obj is Component c ? c.gameObject : (GameObject)obj).mKeep = true; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (this is MonoBehaviour b && gameObject.mActiveState)
                {
                    if (value) Lifecycle.Activate(b); else Lifecycle.Deactivate(b);
                }
            }
        }
    }

    // Lifecycle flags: Awake ran, Start ran, OnEnable ran without a matching OnDisable.
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted, mOn;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped, while in Unity it only places the script in the editor's Add
        /// Component menu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] mTypes;
        public RequireComponent(params Type[] types) { mTypes = types; }
    }

    // Script messages by reflection (private methods too), activation and destruction.
    static class Lifecycle
    {
        private static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (sMethods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return sMethods[(type, name)] = found;
        }

        // Calls the script method; an exception is logged and the caller goes on, as in Unity.
        internal static void Call(Component c, string name, object arg = null)
        {
            var m = Find(c.GetType(), name);
            if (m != null) Invoke(c, m, arg);
        }

        internal static void Invoke(Component c, MethodInfo m, object arg)
        {
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Activate(MonoBehaviour b)
        {
            if (b.mDestroyed) return;
            if (!b.mAwoken) { b.mAwoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.mOn && b.gameObject.mActiveState && !b.mDestroyed) { b.mOn = true; Call(b, "OnEnable"); }
        }

        internal static void Deactivate(MonoBehaviour b)
        {
            if (b.mOn) { b.mOn = false; Call(b, "OnDisable"); }
        }

        // Brings Awake/OnEnable/OnDisable in line with activeInHierarchy, for g and everything below it.
        internal static void Sync(GameObject g)
        {
            bool now = g.mLive && !g.mDestroyed && g.activeInHierarchy;
            if (now != g.mActiveState)
            {
                g.mActiveState = now;
                foreach (var c in g.mComponents.ToArray())
                {
                    if (g.mActiveState != now) break;
                    if (c is MonoBehaviour b) { if (now) Activate(b); else Deactivate(b); }
                }
            }
            foreach (var t in g.transform.mChildren.ToArray()) Sync(t.gameObject);
        }

        internal static void Kill(Object o)
        {
            if (o.mDestroyed) return;
            if (o is GameObject g)
            {
                g.transform.mParent?.mChildren.Remove(g.transform);
                KillTree(g);
            }
            else if (o is Component c)
            {
                // A Transform is removed here like any other component, while Unity refuses to
                // destroy a Transform and logs an error.
                c.gameObject.mComponents.Remove(c);
                KillComponent(c);
            }
            else o.mDestroyed = true;
        }

        private static void KillTree(GameObject g)
        {
            foreach (var c in g.mComponents.ToArray()) KillComponent(c);
            foreach (var t in g.transform.mChildren.ToArray()) KillTree(t.gameObject);
            g.mDestroyed = true;
            g.mActiveState = false;
            Host.sObjects.Remove(g);
        }

        private static void KillComponent(Component c)
        {
            if (c.mDestroyed) return;
            if (c is MonoBehaviour b)
            {
                Deactivate(b);
                if (b.mAwoken) Call(b, "OnDestroy");
            }
            c.mDestroyed = true;
        }
    }

    // Instantiate: a deep copy of the object tree; references into the tree (lists too) point to the copies.
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            bool was = GameObject.sTemplate;
            GameObject.sTemplate = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map, pairs);
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
            }
            finally { GameObject.sTemplate = was; }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localScale = source.transform.lossyScale;
            MakeLive(copy);
            Lifecycle.Sync(copy);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var d = new GameObject(s.name) { layer = s.layer, mActiveSelf = s.mActiveSelf };
            map[s] = d;
            map[s.transform] = d.transform;
            d.transform.SetParentRaw(parent);
            d.transform.localPosition = s.transform.localPosition;
            d.transform.localEulerAngles = s.transform.localEulerAngles;
            d.transform.localScale = s.transform.localScale;
            foreach (var c in s.mComponents)
            {
                if (c is Transform) continue;
                var k = d.AddRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)k).mEnabled = b.mEnabled;
                map[c] = k;
                pairs.Add((c, k));
            }
            foreach (var t in s.transform.mChildren) CopyTree(t.gameObject, d.transform, map, pairs);
            return d;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Every instance field is copied, private and readonly ones too, except delegates and
            // generic types other than List. Unity's Instantiate copies only serialized fields, so
            // a private field without SerializeField is not carried over there.
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var ft = f.FieldType;
                    // Delegates and non-list collections are not serialized by Unity: the copy keeps its own.
                    if (typeof(Delegate).IsAssignableFrom(ft) || (ft.IsGenericType && !ft.IsValueType && ft.GetGenericTypeDefinition() != typeof(List<>))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            var type = v.GetType();
            if (v is Object) return v;
            if (v is IList list)
            {
                IList copy = v is Array a ? Array.CreateInstance(type.GetElementType(), a.Length) : (IList)Activator.CreateInstance(type);
                map[v] = copy;
                for (int i = 0; i < list.Count; i++)
                {
                    if (copy is Array) copy[i] = CopyValue(list[i], map); else copy.Add(CopyValue(list[i], map));
                }
                return copy;
            }
            // Other System reference types, such as a Hashtable, are shared with the original
            // instead of copied, while Unity does not serialize them at all.
            if (type.Namespace != null && type.Namespace.StartsWith("System")) return v;
            // Any other class is deep-copied whether or not it is marked Serializable, while Unity
            // copies only Serializable classes.
            var o = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            map[v] = o;
            CopyFields(v, o, map);
            return o;
        }

        private static void MakeLive(GameObject g)
        {
            g.mLive = true;
            Host.sObjects.Add(g);
            foreach (var t in g.transform.mChildren) MakeLive(t.gameObject);
        }
    }
}
