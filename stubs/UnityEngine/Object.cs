// Stand-in for Unity's object model (objects, GameObjects, components, hierarchy, frames and
// coroutines), written from the game's scripts; it is not Unity's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field as serialized, for JsonUtility and for the copy Instantiate makes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// AddComponent adds the named component first when the GameObject lacks it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type RequiredType;

        public RequireComponent(Type requiredComponent)
        {
            RequiredType = requiredComponent;
        }
    }

    /// <summary>
    /// Base of every engine object. Destroyed objects leave the scene; references to them stay
    /// valid C# references.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        internal bool destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Copies the original's GameObject with its children and components. Serialized fields
        /// (public or [SerializeField]) are copied, re-pointed at the copies where they point inside
        /// the original; events start with no listeners; then Awake runs on the copies when active.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component) (Object) original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = GameObject.CopyHierarchy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopySerializedFields(pair.Key, pair.Value, map);
                }
            }

            copy.transform.SetParent(parent);
            copy.RunPendingAwake();
            return (T) map[original];
        }

        private static void CopySerializedFields(object source, object target, Dictionary<object, object> map)
        {
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)))
                    {
                        continue;
                    }

                    var value = field.GetValue(source);
                    object mapped;
                    if (value is Events.UnityEventBase)
                    {
                        value = Activator.CreateInstance(value.GetType());
                    }
                    else if (value != null && map.TryGetValue(value, out mapped))
                    {
                        value = mapped;
                    }

                    field.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// A GameObject leaves the scene with its children, after OnDestroy on their awoken
        /// behaviours; a component leaves its GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyed)
            {
                return;
            }

            var go = obj as GameObject;
            if (go != null)
            {
                go.transform.SetParent(null);
                go.DestroyTree();
                return;
            }

            obj.destroyed = true;
            var component = obj as Component;
            if (component != null)
            {
                component.gameObject.components.Remove(component);
                MonoBehaviour.Message(component, "OnDestroy");
            }
        }

        /// <summary>
        /// Scenes are never unloaded in the stand-in, so every object already survives a load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in GameObject.Live.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                var found = go.GetComponent<T>();
                if (found != null) return found;
            }

            return null;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    /// <summary>
    /// Engine asset held outside any scene.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    /// <summary>
    /// A scene object: a Transform first, then its other components. Awake runs once the object
    /// is active in the hierarchy.
    /// </summary>
    public class GameObject : Object
    {
        internal static readonly List<GameObject> Live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(typeof(Transform));
            Live.Add(this);
        }

        public Transform transform
        {
            get { return (Transform) components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            RunPendingAwake();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.RequiredType) == null)
                {
                    AddComponent(required.RequiredType);
                }
            }

            var component = Attach(type);
            RunPendingAwake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// This object first, then its children depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            for (var i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }

            return found;
        }

        /// <summary>
        /// A RectTransform replaces the plain Transform in place, keeping parent and children.
        /// </summary>
        private Component Attach(Type type)
        {
            var component = (Component) Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (type == typeof(RectTransform) && components.Count > 0)
            {
                ((Transform) component).TakeOver(transform);
                components[0] = component;
            }
            else
            {
                components.Add(component);
            }

            return component;
        }

        internal static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            foreach (var component in source.components)
            {
                map[component] = component is Transform && !(component is RectTransform) ? copy.transform : copy.Attach(component.GetType());
            }

            foreach (var child in source.transform.Children)
            {
                CopyHierarchy(child.gameObject, map).transform.SetParent(copy.transform);
            }

            return copy;
        }

        internal void RunPendingAwake()
        {
            if (!activeInHierarchy) return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.RunAwake();
            }

            foreach (var child in transform.Children)
            {
                child.gameObject.RunPendingAwake();
            }
        }

        internal void DestroyTree()
        {
            foreach (var child in transform.Children)
            {
                child.gameObject.DestroyTree();
            }

            destroyed = true;
            Live.Remove(this);
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.destroyed = true;
                if (behaviour.awoken) MonoBehaviour.Message(behaviour, "OnDestroy");
            }
        }
    }

    /// <summary>
    /// Part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    /// <summary>
    /// A running coroutine: a stack of iterators, the innermost on top.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal MonoBehaviour Owner;

        /// <summary>
        /// Runs to the next wait; a yielded IEnumerator runs to its end before its caller goes on,
        /// anything else waits a frame. Returns false once finished or failed.
        /// </summary>
        internal bool Step()
        {
            while (Stack.Count > 0)
            {
                var top = Stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        Stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stack.Clear();
                    return false;
                }

                var nested = top.Current as IEnumerator;
                if (nested == null) return true;
                Stack.Push(nested);
            }

            return false;
        }
    }

    /// <summary>
    /// Script base. Awake, Start and OnDestroy are found by name, private and inherited ones too.
    /// RunFrame plays the engine's frame.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal bool awoken;
        private bool started;

        /// <summary>
        /// Runs to the first wait at once; the rest runs one step a frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { Owner = this };
            coroutine.Stack.Push(routine);
            if (coroutine.Step())
            {
                running.Add(coroutine);
            }

            return coroutine;
        }

        /// <summary>
        /// One frame: Start on active behaviours that have not started, then one step of each
        /// running coroutine. Returns how many coroutines still run.
        /// </summary>
        public static int RunFrame()
        {
            foreach (var go in GameObject.Live.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (behaviour.awoken && !behaviour.started && behaviour.enabled && !behaviour.destroyed)
                    {
                        behaviour.started = true;
                        Message(behaviour, "Start");
                    }
                }
            }

            foreach (var coroutine in running.ToArray())
            {
                if (coroutine.Owner.destroyed || !coroutine.Step())
                {
                    running.Remove(coroutine);
                }
            }

            return running.Count;
        }

        internal void RunAwake()
        {
            if (awoken) return;
            awoken = true;
            Message(this, "Awake");
        }

        /// <summary>
        /// Calls the named parameterless method of the most derived class that declares it;
        /// exceptions are logged, as the engine does.
        /// </summary>
        internal static void Message(object target, string method)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info == null) continue;
                try
                {
                    info.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }

                return;
            }
        }
    }

    /// <summary>
    /// Position and place in the hierarchy.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();

        [SerializeField]
        private Vector3 m_Position;

        public Vector3 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        internal Transform[] Children
        {
            get { return children.ToArray(); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Appends this transform as the last child of the new parent; null makes it a root.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent == null) return;
            newParent.children.Add(this);
            gameObject.RunPendingAwake();
        }

        public void SetAsFirstSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        internal void TakeOver(Transform old)
        {
            position = old.position;
            parentTransform = old.parentTransform;
            children = old.children;
            foreach (var child in children)
            {
                child.parentTransform = this;
            }

            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            }
        }
    }

    /// <summary>
    /// A UI transform: a rectangle placed at position.
    /// </summary>
    public class RectTransform : Transform
    {
        [SerializeField]
        private Rect m_Rect;

        /// <summary>
        /// Set by the host, as the layout would.
        /// </summary>
        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        /// <summary>
        /// Fills bottom-left, top-left, top-right, bottom-right.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            var p = position;
            corners[0] = new Vector3(p.x + m_Rect.xMin, p.y + m_Rect.yMin, p.z);
            corners[1] = new Vector3(p.x + m_Rect.xMin, p.y + m_Rect.yMax, p.z);
            corners[2] = new Vector3(p.x + m_Rect.xMax, p.y + m_Rect.yMax, p.z);
            corners[3] = new Vector3(p.x + m_Rect.xMax, p.y + m_Rect.yMin, p.z);
        }
    }
}
