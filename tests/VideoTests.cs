/*
 * Tests the tutorial's video stage on a prebuilt tutorial scene: playback start, pausing, seeking,
 * the hand-over to the playable tutorial, and jumps from the tutorial back into video sections.
 * Time is advanced with EngineHost.Run, and results are read from the video player, the seek
 * slider, the side menu buttons, the game manager's state and animator bools. AssertHandedOver
 * gathers the state expected once the video gives way to the Launch Tutorial screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VideoTests : TutorialSceneTest
{
    [Fact]
    public void Job2_VideoPauseSeekWithHoldOffAndProgress()
    {
        var vp = TutorialScene.VideoPlayer;
        var image = vp.GetComponent<RawImage>();
        var buttons = TutorialScene.VideoController.pause_video;
        var slider = TutorialScene.SeekSlider;
        // The raw image starts black, then turns white and shows the player's texture within 0.1
        // s.
        Assert.Equal(Color.black, image.color);
        EngineHost.Run(0.1f);
        Assert.Equal(Color.white, image.color);
        Assert.Same(vp.texture, image.texture);

        // Each toggle flips playback and swaps which of the Play and Pause buttons is active.
        buttons.TogglePause();
        Assert.False(vp.isPlaying);
        Assert.Equal((true, false), (buttons.Play_Button.activeSelf, buttons.Pause_Button.activeSelf));
        buttons.TogglePause();
        Assert.True(vp.isPlaying);
        Assert.Equal((false, true), (buttons.Play_Button.activeSelf, buttons.Pause_Button.activeSelf));

        // A slider value of 0.5 seeks to 30 s, so the video is taken to be 60 s long.
        slider.value = 0.5f;
        Assert.Equal(30, vp.time, 3);
        // For 0.9 s after a seek the slider is not updated from playback; by 1.2 s it shows (30 +
        // 1.2) / 60 = 0.52.
        EngineHost.Run(0.9f);
        Assert.Equal(0.5f, slider.value);
        EngineHost.Run(0.3f);
        Assert.Equal(31.2 / 60, slider.value, 2);
    }

    [Fact]
    public void Job3_SkipHandsOverToTheLaunchButton()
    {
        Find("Skip").GetComponent<Skip_Video>().SkipVideoButton();
        EngineHost.Step();
        AssertHandedOver();
    }

    [Fact]
    public void VideoHandsOverAtNinetySevenAndAHalfPercent()
    {
        // 0.97 seeks to 58.2 s. At 58.4 s the state is still Video; by 58.6 s playback has passed
        // 97.5% (58.5 s) and the hand-over has happened.
        TutorialScene.SeekSlider.value = 0.97f;
        EngineHost.Run(0.2f);
        Assert.Equal(GameState.Video, gm.CurrentState);
        EngineHost.Run(0.2f);
        AssertHandedOver();
    }

    private void AssertHandedOver()
    {
        var vc = TutorialScene.VideoController;
        Assert.Equal(GameState.BetweenVideoAndPlayableTutorial, gm.CurrentState);
        Assert.False(TutorialScene.VideoPlayer.isPlaying);
        Assert.False(vc.StandardVideoPanel.activeSelf);
        Assert.False(Find("Video UI").activeSelf);
        Assert.True(Find("Launch Tutorial").activeSelf);
        Assert.True(vc.dummyVideoImageAnimator.GetBool("Video_Fade"));
        Assert.True(gm.ScreenFade.ani.GetBool("FadeOutAndIn"));
        // PrimeStateDetails is enforced: board UI on, energy off.
        Assert.True(Find("Board UI").GetComponent<Animator>().GetBool("force_on"));
        Assert.True(Find("Energy 1").GetComponent<Animator>().GetBool("force_off"));
        // No video section button may still be lit after the hand-over.
        Assert.DoesNotContain(TutorialScene.Sidemenu.VideoSectionButtons, Lit);
    }

    [Fact]
    public void Job5_JumpFromAnInteractableToAVideoSection()
    {
        Launch(eSection.SectionTwo);
        // 4.1 s into section two, an interactable is active.
        EngineHost.Run(4.1f);
        Assert.NotNull(gm.ActiveInteractable);

        // Jumping to Heroes must clear the interactable, hold Time.timeScale at 0, stop Vo, and
        // play the video from 20 s with the second section button lit.
        TutorialScene.Sidemenu.VideoSectionButtonClicked("Heroes");
        EngineHost.Run(0.6f);
        Assert.Equal(GameState.Video, gm.CurrentState);
        Assert.Null(gm.ActiveInteractable);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("Pause Overlay").activeSelf);
        Assert.False(TutorialScene.Vo.isPlaying);
        Assert.True(Find("Launch Tutorial").activeSelf);
        Assert.True(TutorialScene.VideoPlayer.isPlaying);
        Assert.Equal(20, TutorialScene.VideoPlayer.time, 0);
        Assert.True(Lit(TutorialScene.Sidemenu.VideoSectionButtons[1]));
        // The timeline stays paused, though cleaning up the interactable plays it.
        Assert.Equal(0, TimelineSpeed);
        // Director time must be unchanged after a further second.
        double time = TutorialScene.Director.time;
        EngineHost.Run(1);
        Assert.Equal(time, TutorialScene.Director.time);
    }

    [Fact]
    public void BackInTheVideoFromTheTutorialTheSliderAndMenuToggleRunOn()
    {
        var menu = TutorialScene.Sidemenu;
        Launch(eSection.SectionOne);
        menu.ToggleMenuVisible();
        // From the tutorial, with the menu shown, the second section button is clicked.
        menu.VideoSectionButtons[1].button.onClick.Invoke();
        EngineHost.Run(1);
        TutorialScene.SeekSlider.value = 0.5f;
        // Although timeScale is 0, the video runs 2 s on from the 30 s seek, so the slider reads
        // 32/60, and the menu toggle still hides after its delay.
        EngineHost.Run(2);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(32.0 / 60, TutorialScene.SeekSlider.value, 2);
        Assert.True(menu.SideMenuToggle.ani.GetBool("Hide"));
    }

    [Fact]
    public void CurrentVideoSectionBeforeAtAndBetweenStamps()
    {
        var vp = TutorialScene.VideoPlayer;
        // Pausing keeps each assigned time fixed. At 20 s, exactly where the Heroes section
        // starts, the section is already Heroes.
        vp.Pause();
        foreach (var (time, section) in new[] { (0.0, "Intro"), (20.0, "Heroes"), (30.0, "Heroes"), (59.0, "Combat") })
        {
            vp.time = time;
            Assert.Equal(section, gm.GetCurrentVideoSection());
        }
    }
}
