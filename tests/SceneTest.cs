using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: starts from an empty scene.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineHost.Reset();
    }

    /// <summary>Makes an inactive object, so components can be wired before Awake, as a scene file does.</summary>
    protected static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>Sets a field at any access level, as the inspector does for [SerializeField] ones.</summary>
    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
