/*
 * Builds the tutorial scene, runs a tenth of a second, and checks that the opening video plays,
 * the game is in the Video state, the side menu has one button per video and playable section, and
 * only the first video button is highlighted.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void Job1_StartOpensVideoPopulatesMenuAndLightsFirstSection()
    {
        TutorialScene.Build();
        EngineHost.Run(0.1f);

        var gm = TutorialScene.GameManager;
        var menu = TutorialScene.Sidemenu;
        Assert.True(TutorialScene.VideoPlayer.isPlaying);
        Assert.Equal(GameState.Video, gm.CurrentState);
        Assert.Equal(gm.VideoSections.Count, menu.VideoSectionButtons.Count);
        Assert.Equal(gm.PlayableTutorialSections.Count, menu.PlayableSectionButtons.Count);
        Assert.Equal(gm.VideoSections[0].SectionName, menu.VideoSectionButtons[0].section);
        Assert.True(menu.VideoSectionButtons[0].transform.Find("Highlight").gameObject.activeSelf);
        Assert.False(menu.VideoSectionButtons[1].transform.Find("Highlight").gameObject.activeSelf);
    }
}
