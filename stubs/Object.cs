// Stand-in for the Unity engine (not the engine): objects, components and the scene hierarchy that
// the game's scripts use. Host.cs runs their life cycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

        /// <summary>
        /// A destroyed object compares equal to null and is false, as the scripts rely on.
        /// </summary>
        public static implicit operator bool(Object o) { return Alive(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) { Host.destroyQueue.Add((GameObject)obj); }

        /// <summary>
        /// A component passed here fails the cast to GameObject, whereas Unity accepts a component
        /// and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { Host.Root((GameObject)target).persistent = true; }

        public static T Instantiate<T>(T original) where T : Object { return Host.Instantiate(original); }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = Host.Find<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Host.Find<T>(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool active = true;
        internal bool persistent;
        internal bool dying;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        /// <summary>
        /// A new object stands at the root of the loaded scene (Host.Prefab takes it out).
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.roots.Add(this);
        }

        /// <summary>
        /// The list this object stands in: its parent's children, or the scene's roots.
        /// </summary>
        internal List<GameObject> siblings { get { return parent is null ? Host.roots : parent.children; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (parent is null || parent.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        /// <summary>
        /// A Transform of another kind (RectTransform) takes the place of the object's Transform.
        /// </summary>
        internal void Attach(Component component)
        {
            component.gameObject = this;
            Transform replaced = transform;
            if (component is Transform t)
            {
                if (!(replaced is null))
                {
                    components.Remove(replaced);
                    t.position = replaced.position;
                    t.rotation = replaced.rotation;
                }
                transform = t;
                components.Insert(0, t);
            }
            else
            {
                components.Add(component);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Host.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < children.Count; i++)
                found = children[i].GetComponentInChildren<T>(includeInactive);
            return found;
        }

        /// <summary>
        /// This stub also searches inactive objects, whereas Unity's overload without
        /// includeInactive skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || parent is null ? found : parent.GetComponentInParent<T>();
        }

        /// <summary>
        /// An undefined tag simply compares unequal in this stub, whereas Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        internal void SetParent(GameObject newParent)
        {
            siblings.Remove(this);
            parent = newParent;
            siblings.Add(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
    }

    /// <summary>
    /// World position and rotation only: moving a parent doesn't carry its children.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent { get { return gameObject.parent is null ? null : gameObject.parent.transform; } }

        public int childCount { get { return gameObject.children.Count; } }

        public Transform GetChild(int index) { return gameObject.children[index].transform; }

        public int GetSiblingIndex()
        {
            return gameObject.siblings.IndexOf(gameObject);
        }

        public void SetParent(Transform parent) { gameObject.SetParent(parent is null ? null : parent.gameObject); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Host.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnabled;
        internal bool started;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }
}
