// Stand-in for Unity's player loop: object registry, messages, Start/Update/LateUpdate, Invoke, coroutines, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineLoop
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float time;

            internal Invocation(MonoBehaviour owner, string method, float time)
            {
                this.owner = owner;
                this.method = method;
                this.time = time;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(AnyInstance), m => m.Name == name && m.GetParameters().Length <= 1);
            }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message method found by name; an exception is logged and the loop goes on, as in Unity.</summary>
        internal static void Call(Component target, string name, object arg = null)
        {
            var method = Find(target.GetType(), name);
            if (method == null || target.destroyed) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
            {
                if (active) Wake(c);
                else if (c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
            }
        }

        private static IEnumerable<Behaviour> Live()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (c is Behaviour b && b.isActiveAndEnabled && b.awoken && !b.destroyed) yield return b;
                }
            }
        }

        /// <summary>
        /// Each call plays one frame: Start, Update, due Invoke calls, coroutines, LateUpdate, then
        /// deferred destroys; unlike Unity's player loop there is no FixedUpdate, physics or
        /// rendering step.
        /// </summary>
        internal static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            // Unity caps deltaTime at Time.maximumDeltaTime, while this stub passes any frame
            // length through unclamped, so one long step moves scaled time by the full amount.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (var b in Live())
            {
                if (b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Live())
            {
                if (b.started) Call(b, "Update");
            }
            foreach (var i in invokes.ToArray())
            {
                if (i.time > Time.time || !invokes.Remove(i) || i.owner.destroyed) continue;
                Call(i.owner, i.method);
            }
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                if (!c.done && c.Due) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var b in Live())
            {
                if (b.started) Call(b, "LateUpdate");
            }
            foreach (var o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                if (c is Behaviour b && b.isActiveAndEnabled && b.awoken) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (!(obj is GameObject go))
            {
                obj.destroyed = true;
                return;
            }
            if (go.activeInHierarchy) ActiveChanged(go, false);
            var parent = go.transform.parent;
            DestroyTree(go);
            if (!(parent is null))
            {
                parent.children.Remove(go.transform);
                parent.ChildrenChanged();
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
            }
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
            coroutines.RemoveAll(co => co.owner.gameObject == go);
            invokes.RemoveAll(i => i.owner.gameObject == go);
        }

        /// <summary>Copies the hierarchy and its components' fields; references into the original point at the copies.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var value in new List<object>(map.Values))
            {
                if (!(value is Component c) || c is Transform) continue;
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is carried into the copy, private and non-serialized
                    // ones included, while Unity's Instantiate carries over only serialized fields
                    // and leaves the others at their initial values.
                    foreach (var f in t.GetFields(AnyInstance)) f.SetValue(c, Copy(f.GetValue(c), map));
                }
            }
            if (!(parent is null))
            {
                copy.transform.parentValue = parent;
                parent.children.Add(copy.transform);
            }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) ActiveChanged(copy, true);
            parent?.ChildrenChanged();
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            var go = new GameObject(null, original.name) { activeSelfValue = original.activeSelf };
            map[original] = go;
            foreach (var c in original.components)
            {
                var copy = (Component)memberwiseClone.Invoke(c, null);
                copy.awoken = copy.started = false;
                if (copy is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parentValue = null;
                }
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentValue = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        private static object Copy(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Events.UnityEventBase e:
                    // Listeners added at run time are not serialized, so a copy starts without them.
                    return Activator.CreateInstance(e.GetType());
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Copy(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Copy(item, map));
                    return newList;
                case IDictionary dict:
                    var newDict = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry entry in dict) newDict[entry.Key] = Copy(entry.Value, map);
                    return newDict;
            }
            var type = value.GetType();
            if (type.IsValueType || !type.IsSerializable || type.Namespace?.StartsWith("System") == true) return value;
            if (map.TryGetValue(value, out var done)) return done;
            var clone = memberwiseClone.Invoke(value, null);
            map[value] = clone;
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(AnyInstance)) f.SetValue(clone, Copy(f.GetValue(clone), map));
            }
            return clone;
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent is null) DestroyNow(go);
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
        }
    }
}
