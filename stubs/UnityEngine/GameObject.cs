// Stand-in for UnityEngine's GameObject, Component, Behaviour, MonoBehaviour and ScriptableObject:
// a scene of objects with a Transform tree and components by type. Life-cycle messages (Awake,
// OnEnable, Start, Update, OnDisable, OnDestroy) are found by name, whatever their access, and
// delivered by Host as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool m_Active = true;
        /// <summary>Root of an asset (prefab or bundle content): outside the scene, never updated.</summary>
        internal bool isAsset;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, whereas Unity gives a plain GameObject a
            // Transform.
            transform = new RectTransform();
            transform.m_GameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => m_Active;
        public bool activeInHierarchy => !destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool inScene
        {
            get
            {
                if (destroyed) return false;
                Transform t = transform;
                while (t.parent != null) t = t.parent;
                return !t.gameObject.isAsset;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object returns quietly here, whereas Unity throws
            // MissingReferenceException.
            if (m_Active == value || destroyed) return;
            m_Active = value;
            Host.Sync(this);
        }

        internal void SetActiveRaw(bool value) => m_Active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Serialization.InitDefaults(c);
            Attach(c);
            Host.Sync(c as Behaviour);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            if (c is Behaviour b) Host.behaviours.Add(b);
        }

        internal void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            c.destroyed = true;
            if (c is Behaviour b) Host.Unload(b);
            components.Remove(c);
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            destroyed = true;
            foreach (Component c in components.ToArray())
            {
                c.destroyed = true;
                if (c is Behaviour b) Host.Unload(b);
            }
            transform.DetachFromParent();
            Host.objects.Remove(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Host.Sync(this);
            }
        }

        public bool isActiveAndEnabled => live;

        internal virtual void OnAwake() { }
        internal virtual void OnLive(bool on) { }
        internal virtual void EngineUpdate() { }
        internal virtual void OnDestroyed() { }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The message method of that name taking those arguments, whatever its access, most derived first.</summary>
        static MethodInfo Message(Type type, string name, object[] args)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.GetTypeArray(args), null);
                if (found != null) break;
            }
            messages[(type, name)] = found;
            return found;
        }

        internal void Send(string name, params object[] args)
        {
            MethodInfo m = Message(GetType(), name, args);
            if (m == null) return;
            object result = Host.Call(() => m.Invoke(this, args));
            if (result is IEnumerator routine && live) StartCoroutine(routine);
        }

        internal override void OnAwake() => Send("Awake");
        internal override void OnLive(bool on) => Send(on ? "OnEnable" : "OnDisable");
        internal override void EngineUpdate() => Send("Update");
        internal override void OnDestroyed() => Send("OnDestroy");

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return CoroutineRunner.Start(this, routine);
        }

        /// <summary>
        /// Unity's MonoBehaviour also has StopCoroutine, but this stub offers only
        /// StopAllCoroutines.
        /// </summary>
        public void StopAllCoroutines() => CoroutineRunner.StopAll(this);

    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            // Unity calls Awake and OnEnable on a newly created ScriptableObject, but this stub
            // calls neither.
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.InitDefaults(so);
            so.name = "";
            return so;
        }
    }
}
