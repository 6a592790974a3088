using UnityEngine;

/// <summary>Base of the tests that run on the example's scene, after its first frame.</summary>
public abstract class TutorialSceneTest : SceneTest
{
    protected readonly GameManager gm;

    protected TutorialSceneTest()
    {
        TutorialScene.Build();
        EngineHost.Step();
        gm = TutorialScene.GameManager;
    }

    protected static bool Lit(Component button) => button.transform.Find("Highlight").gameObject.activeSelf;

    protected static double TimelineSpeed => TutorialScene.Director.playableGraph.GetRootPlayable(0).GetSpeed();

    protected static GameObject Find(string name) => TutorialScene.Find(name);

    /// <summary>Launches the tutorial at a section, as the launch or a side-menu button does.</summary>
    protected void Launch(eSection section)
    {
        gm.JumpToSection(section);
        EngineHost.Step();
    }
}
