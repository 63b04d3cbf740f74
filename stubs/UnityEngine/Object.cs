// Stand-in for the Unity engine: objects, game objects, components and their life cycle, with only
// the members that the game's scripts call. The host drives it through PlayerLoop.RunFrame.
// Positions are world positions: a child does not follow when its parent moves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives components through Awake, OnEnable, Start, FixedUpdate, Update and OnDestroy from
    /// RunFrame, Instantiate, AddComponent and the destroy path; unlike Unity, these paths send no
    /// OnDisable and have no LateUpdate step.
    /// </summary>
    public class Object
    {
        static readonly List<Object> pendingDestroy = new List<Object>();

        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// A destroyed object compares equal to null and tests false, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return obj != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies the object, or the component's object, with its children and components. Fields that
        /// point into the copied tree point into the copy; the copy is active and its components wake.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            // MemberwiseClone copies every field, private and unserialized ones too, whereas
            // Unity's Instantiate copies only serialized fields and leaves the rest at their
            // initial values.
            CloneTree(source, map);
            foreach (Object copy in map.Values)
            {
                for (Type t = copy.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(copy, CopyValue(field.GetValue(copy), map));
                    }
                }
                var behaviour = copy as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                var go = copy as GameObject;
                if (go != null)
                {
                    GameObject.live.Add(go);
                }
            }
            var root = (GameObject)map[source];
            root.transform.parent = null;
            root.name = source.name + "(Clone)";
            // Toggling off and on makes the copy active whatever the original's state; in Unity
            // the clone of an inactive object stays inactive.
            root.SetActive(false);
            root.SetActive(true);
            return (T)map[original];
        }

        static void CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            map[source] = (Object)source.MemberwiseClone();
            foreach (Component c in source.components)
            {
                map[c] = (Object)c.MemberwiseClone();
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map);
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object)
            {
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value is Events.UnityEvent)
            {
                // Listeners added at run time are not copied.
                return Activator.CreateInstance(value.GetType());
            }
            var array = value as Array;
            if (array != null)
            {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return array;
            }
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Takes effect at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        internal static void DestroyPending()
        {
            Object[] list = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object obj in list)
            {
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.parent = null;
                foreach (Component c in go.components)
                {
                    DestroyNow(c);
                }
                GameObject.live.Remove(go);
            }
            else if (component != null)
            {
                var behaviour = component as MonoBehaviour;
                // Only OnDestroy is sent here; Unity sends OnDisable first to an enabled script on
                // an active object.
                if (behaviour != null && behaviour.awoken)
                {
                    behaviour.Call("OnDestroy");
                }
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Scenes are not unloaded here, so every object already lives on.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
            components.Add(new Transform { gameObject = this });
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating an object wakes its components and those of its active children: Awake the first
        /// time, then OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            // Deactivating only flips the flag and sends no OnDisable, whereas Unity sends it to
            // each enabled script that leaves the active hierarchy.
            active = value;
            if (activeInHierarchy)
            {
                Wake();
            }
        }

        void Wake()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Wake();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            if (typeof(RectTransform).IsAssignableFrom(type) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type))
            {
                UseRectTransform();
                if (type == typeof(RectTransform))
                {
                    return transform;
                }
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                behaviour.Wake();
            }
            return component;
        }

        /// <summary>
        /// UI objects get a RectTransform as their transform.
        /// </summary>
        void UseRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform)
            {
                return;
            }
            var rect = new RectTransform { gameObject = this, position = old.position, rotation = old.rotation, localScale = old.localScale };
            components[0] = rect;
            rect.parent = old.parent;
            old.parent = null;
            foreach (Transform child in old.children.ToArray())
            {
                child.parent = rect;
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        internal void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        /// <summary>
        /// Calls the method, private or not, on each script of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= behaviour.Call(methodName);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it calls neither OnEnable nor OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool awoken;
        internal bool started;

        internal bool Runs { get { return !destroyed && awoken && enabled && gameObject.activeInHierarchy; } }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled && !destroyed)
            {
                Call("OnEnable");
            }
        }

        /// <summary>
        /// Calls a message method without parameters, found on the class or its bases, private or not.
        /// An exception is logged, as the engine does, and the caller goes on.
        /// </summary>
        internal bool Call(string method)
        {
            string key = GetType().FullName + "." + method;
            MethodInfo info;
            if (!methods.TryGetValue(key, out info))
            {
                for (Type t = GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = info;
            }
            if (info == null)
            {
                return false;
            }
            try
            {
                info.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }

    /// <summary>
    /// The frame loop that the host runs.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// Runs one frame: advances Time, runs Start where it has not run, then FixedUpdate and Update
        /// on enabled scripts of active objects, then the destroys and the level load asked for during
        /// the frame.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            // Each step runs exactly once per frame: FixedUpdate is not tied to a fixed time step
            // as in Unity, where it can run zero or several times a frame, and there is no
            // LateUpdate step.
            foreach (string step in new[] { "Start", "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in GameObject.live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
                {
                    if (!behaviour.Runs)
                    {
                        continue;
                    }
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                    if (step != "Start" && behaviour.Runs)
                    {
                        behaviour.Call(step);
                    }
                }
            }
            Object.DestroyPending();
            Application.LoadPendingLevel();
        }

        /// <summary>
        /// Closes the scene: every object is destroyed at once.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in GameObject.live.ToArray())
            {
                Object.DestroyNow(go);
            }
            Object.DestroyPending();
        }
    }
}
