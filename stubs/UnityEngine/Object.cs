// Stand-in for UnityEngine.Object, GameObject and ScriptableObject: the objects of the scene, equal to null once destroyed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        private static bool Alive(Object o) => !(o is null) && !o.destroyed;

        public static GameObject Instantiate(GameObject original) => EngineLoop.Clone(original, null, original.transform.position, original.transform.rotation);
        public static GameObject Instantiate(GameObject original, Transform parent) => EngineLoop.Clone(original, parent, null, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => EngineLoop.Clone(original, null, position, rotation);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) EngineLoop.pendingDestroy.Add(obj);
        }

        /// <summary>
        /// Only components on active objects are searched, so asking for a GameObject or
        /// ScriptableObject type gives null here, unlike Unity, which also returns loaded objects
        /// of those types.
        /// </summary>
        public static T FindAnyObjectByType<T>() where T : Object
        {
            foreach (var go in EngineLoop.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                var found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }
#pragma warning restore CS0660, CS0661

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs here, so Awake and OnEnable are not called on the new
        /// instance, unlike Unity's CreateInstance, which calls both.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;

        public Transform transform { get; internal set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal GameObject(Transform existing, string name)
        {
            this.name = name;
            if (existing != null) Attach(existing);
            EngineLoop.objects.Add(this);
        }

        public GameObject(string name, params Type[] components)
            : this(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform(), name)
        {
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) EngineLoop.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (activeInHierarchy) EngineLoop.Wake(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Transform t) transform = t;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var found = GetComponent<T>();
            if (found != null) return found;
            foreach (var child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>Calls the named method, at any access level, on every component of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray()) EngineLoop.Call(c, methodName, value);
        }
    }
}
