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

    protected static void Set(object target, string field, object value) => TutorialScene.Set(target, field, value);
}
