/*
 * Drives the built scene's side menu, timeline, pause control, end panel and voice-over. Nested
 * names the nested director that TimelineController reports as playing, or gives null if none.
 * Most tests call Launch first, since the timeline stays still until a section is launched, then
 * move through sections with JumpToTime, Run and the side-menu buttons.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : TutorialSceneTest
{
    private static string Nested() => TutorialScene.TimelineController.GetCurrentlyPlayingChild()?.name;

    [Fact]
    public void Job4_SideMenuTogglesLocksAndHighlightsTheCurrentSection()
    {
        var menu = TutorialScene.Sidemenu;
        var toggle = menu.SideMenuToggle.ani;
        menu.ShowSideMenuToggle();
        // Toggling sets the menu's Toggle trigger and the toggle button shows; HideSideMenuToggle
        // sets its Hide flag.
        menu.ToggleMenuVisible();
        Assert.True(menu.MenuAnimator.GetBool("Toggle"));
        EngineHost.Run(2);
        Assert.False(toggle.GetBool("Hide"));
        menu.HideSideMenuToggle();
        Assert.True(toggle.GetBool("Hide"));

        gm.CloseAndLockSideMenu();
        // The earlier trigger is reset so the check sees only this call; while locked the toggle
        // does nothing, and after unlocking it works again.
        menu.MenuAnimator.ResetTrigger("Toggle");
        menu.ToggleMenuVisible();
        Assert.False(menu.MenuAnimator.GetBool("Toggle"));
        gm.UnlockSideMenu();
        menu.ToggleMenuVisible();
        Assert.True(menu.MenuAnimator.GetBool("Toggle"));

        Launch(eSection.SectionThree);
        // In Section Three the second and third playable buttons are lit and no video button is.
        Assert.Equal(new[] { false, true, true, false }, menu.PlayableSectionButtons.ConvertAll(Lit));
        Assert.DoesNotContain(menu.VideoSectionButtons, Lit);
    }

    [Fact]
    public void Job6_LaunchThenJumpToATutorialSection()
    {
        // A second after starting, the tutorial state is on with the timeline near 1 s at speed 1,
        // and the video, its object and the launch button are off.
        gm.StartFirstTimelineSection();
        EngineHost.Run(1);
        Assert.True(gm.launchedTimeline);
        Assert.Equal(GameState.PlayableTutorial, gm.CurrentState);
        Assert.True(Find("PlayPauseUI").activeSelf);
        Assert.Equal(1, TutorialScene.Director.time, 1);
        Assert.Equal(1, TimelineSpeed);
        Assert.False(TutorialScene.VideoController.gameObject.activeSelf);
        Assert.False(TutorialScene.VideoPlayer.isPlaying);
        Assert.False(Find("Launch Tutorial").activeSelf);
        Assert.Equal(1, Time.timeScale);

        // By about 14 s an interactable is active; the Section One button clears it, hovering,
        // card movement and arrows within 3 s.
        EngineHost.Run(13.1f);
        Assert.NotNull(gm.ActiveInteractable);
        TutorialScene.Sidemenu.PlayableSectionButtons[0].button.onClick.Invoke();
        EngineHost.Run(3);
        Assert.Null(gm.ActiveInteractable);
        Assert.False(TutorialScene.TutorialControls.HoverablesAllowed);
        Assert.False(TutorialScene.Card.CanBeMoved);
        Assert.Null(UnityEngine.Object.FindAnyObjectByType<Arrow>());

        TutorialScene.Sidemenu.PlayableSectionButtons[3].button.onClick.Invoke();
        EngineHost.Step();
        Assert.Equal(eSection.SectionFour, gm.CurrentTimelineSection);
        Assert.True(Lit(TutorialScene.Sidemenu.PlayableSectionButtons[3]));
    }

    [Fact]
    public void Job7_TimelineMovesOnlyAfterLaunchAndFollowsMarkers()
    {
        var tc = TutorialScene.TimelineController;
        // Before any launch, JumpToTime and Play leave the director at 0 with no nested director.
        tc.JumpToTime(5);
        tc.Play();
        EngineHost.Run(1);
        Assert.Equal(0, TutorialScene.Director.time);
        Assert.Null(Nested());

        Launch(eSection.SectionTwo);
        EngineHost.Run(1);
        Assert.Equal(eSection.SectionTwo, tc.GetCurrentSection());
        Assert.Equal("Section Two Director", Nested());
        tc.InteractableSectionStart(eInteractableSection.InteractableOne);
        Assert.Equal(0, TimelineSpeed);
        tc.Play();
        // Ending InteractableOne jumps the director to its end marker at 16 s, which counts as
        // Section Three.
        tc.InteractableSectionEnd(eInteractableSection.InteractableOne);
        Assert.Equal(16, TutorialScene.Director.time);
        Assert.Equal(eSection.SectionThree, tc.GetCurrentSection());
    }

    [Fact]
    public void CurrentSectionBeforeAtAndBetweenMarkersAndAMissingEndMarker()
    {
        var tc = TutorialScene.TimelineController;
        Launch(eSection.SectionOne);
        // 0 s reads as Section One, 10 s and 12 s as Section Two, 30 s as Section Four.
        foreach (var (time, section) in new[] { (0.0, eSection.SectionOne), (10.0, eSection.SectionTwo), (12.0, eSection.SectionTwo), (30.0, eSection.SectionFour) })
        {
            tc.JumpToTime(time);
            Assert.Equal(section, tc.GetCurrentSection());
        }

        var log = new StringWriter();
        var console = Console.Out;
        // The warning goes to console output, so it is captured for the one call and the old
        // writer restored; the director stays at 30 s.
        Console.SetOut(log);
        tc.InteractableSectionEnd(eInteractableSection.InteractableTwo);
        Console.SetOut(console);
        Assert.Contains("Warning: No end marker found for section InteractableTwo", log.ToString());
        Assert.Equal(30, TutorialScene.Director.time);
    }

    [Fact]
    public void Job8_PauseAndResumeTheTutorial()
    {
        var pause = Find("PlayPauseUI").GetComponent<PausePlay_Tutorial>();
        Launch(eSection.SectionOne);
        // Pausing zeroes time scale, timeline speed and voice volume, stops the voice and shows
        // play and the overlay; resuming gives 1, 1 and volume 0.75.
        pause.TogglePause(true);
        Assert.Equal((0f, 0.0), (Time.timeScale, TimelineSpeed));
        Assert.Equal((0f, false), (TutorialScene.Vo.volume, TutorialScene.Vo.isPlaying));
        Assert.Equal((false, true, true), (pause.pause.activeSelf, pause.play.activeSelf, pause.pauseOverlay.activeSelf));

        pause.TogglePause(false);
        Assert.Equal((1f, 1.0), (Time.timeScale, TimelineSpeed));
        Assert.Equal((0.75f, true), (TutorialScene.Vo.volume, TutorialScene.Vo.isPlaying));
        Assert.Equal((true, false, false), (pause.pause.activeSelf, pause.play.activeSelf, pause.pauseOverlay.activeSelf));
    }

    [Fact]
    public void PauseDuringAnInteractableLeavesTheTimelinePausedAndDropsTheHeldCard()
    {
        var pause = Find("PlayPauseUI").GetComponent<PausePlay_Tutorial>();
        Launch(eSection.SectionTwo);
        EngineHost.Run(4.1f);
        TutorialScene.Card.HandleClick();
        // Resuming during an interactable keeps the timeline at speed 0, and the pause drops the
        // held card.
        pause.TogglePause(true);
        pause.TogglePause(false);
        Assert.Equal(0, TimelineSpeed);
        Assert.False(TutorialScene.Card.IsReadyToMove());
    }

    [Fact]
    public void Job22_TheEndPanelsStoreLinkOpensTheLocator()
    {
        var store = Find("Find A Store");
        Launch(eSection.SectionFour);
        // The store link shows between 9.9 s and 10.1 s into Section Four, and its click is
        // recorded by EngineHost.
        EngineHost.Run(9.9f);
        Assert.False(store.activeInHierarchy);
        EngineHost.Run(0.2f);
        Assert.True(store.activeInHierarchy);
        store.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("https://store-locator.example/en/locator/", EngineHost.OpenedURL);
    }

    [Fact]
    public void Job9_VoiceOverFollowsTheSectionsDirector()
    {
        var vo = TutorialScene.Vo;
        var voiceOver = vo.GetComponent<VoiceOver>();
        Launch(eSection.SectionOne);
        // Jumping to 12 s plays Section Two's clip from about 2 s.
        TutorialScene.TimelineController.JumpToTime(12);
        EngineHost.Step();
        Assert.Equal(("Section Two VO", true), (vo.clip.name, vo.isPlaying));
        Assert.Equal(2, vo.time, 1);

        voiceOver.Pause();
        Assert.False(vo.isPlaying);
        var clip = AudioClip.Create("Extra", 1000, 1, 1000, false);
        // PlayNewClip plays the given clip from the given time.
        voiceOver.PlayNewClip(clip, 0.5f);
        Assert.Equal((clip, 0.5f, true), (vo.clip, vo.time, vo.isPlaying));
    }

    [Fact]
    public void VoiceOverStopsWithoutADirectorAClipOrTimeLeft()
    {
        var vo = TutorialScene.Vo;
        var voiceOver = vo.GetComponent<VoiceOver>();
        voiceOver.PlayNewClip(AudioClip.Create("Extra", 1000, 1, 1000, false));
        // Before a launch, Sync stops the new clip.
        voiceOver.Sync();
        Assert.False(vo.isPlaying);

        Launch(eSection.SectionOne);
        // Of these times, only 16.5 s keeps the voice-over playing after a step.
        foreach (var (time, nested) in new[] { (15.0, "Interactable One"), (16.5, "Section Three Director"), (26.0, "Section Four Director"), (25.0, "Section Three Director") })
        {
            TutorialScene.TimelineController.JumpToTime(time);
            voiceOver.PlayNewClip(TutorialScene.Vo.clip);
            EngineHost.Step();
            Assert.Equal(nested, Nested());
            Assert.Equal(time == 16.5, vo.isPlaying);
        }
    }
}
