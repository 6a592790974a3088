/*
 * Coordinates the tutorial's two modes, a video and a playable timeline, plus the side menu that
 * follows whichever one is running. CurrentState selects the mode, and each frame Update reads the
 * video time or the timeline section and highlights the matching side-menu button. Sidebar buttons
 * enter JumpToSection with a video section name: it fades when needed, switches to video, cleans
 * up any active interactable and seeks the video. The launch-tutorial button enters with an
 * eSection: it launches the timeline once, swaps to the tutorial state and plays from that
 * section. Other components reach this manager through the static Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class GameManager : MonoBehaviour
{
    [Header("Navigation")]
    public List<VideoSection> VideoSections = new List<VideoSection>();
    public List<PlayableTutorialSection> PlayableTutorialSections = new List<PlayableTutorialSection>();
    public bool GlobalDisableMapScrolling = true;

    /// <summary>
    /// Set in Awake, so each GameManager that wakes replaces the previous reference.
    /// </summary>
    public static GameManager Instance;
    public GameState CurrentState;

    public static UnityEvent unPauseEvent = new UnityEvent();
    
    public eSection CurrentTimelineSection;
    public string CurrentVideoSection;

    public LeanDragCamera LeanDragCamera;
    public GameObject PinchZoom;
    public TimelineController TimelineController;
    [FormerlySerializedAs("VideoControls")] public VideoController VideoController;
    public Sidemenu Sidemenu;
    public StateDetails PrimeStateDetails;
    public GameObject PanelEndUI;
    
    public ScreenFade ScreenFade;

    public AudioSource vo;

    public InteractableController ActiveInteractable;

    public Transform GraveyardTransform;

    public Animator IraHandAni;

    private void Awake()
    {
        Instance = this;
        // Keeps the video and timeline running while the window is out of focus.
        Application.runInBackground = true;
    }

    private void Start()
    {
        EnableMapScrolling();
    }

    private void Update()
    {
        // This runs every frame, so the highlight follows the video time or the timeline section
        // as it advances. In the in-between state no button is highlighted.
        if (CurrentState == GameState.BetweenVideoAndPlayableTutorial)
        {
            Sidemenu.UnhighlightEverySideButton();
        }
        
        if (CurrentState == GameState.Video)
        {
            this.CurrentVideoSection = GetCurrentVideoSection();
            Sidemenu.SetVideoSectionButtonHighlighted(CurrentVideoSection);
        }

        if (CurrentState == GameState.PlayableTutorial)
        {
            CurrentTimelineSection = GetCurrentTimelineSection();
            Sidemenu.SetTimelineSectionButtonHighlighted(CurrentTimelineSection);
        }
    }

    /// <summary>
    /// Cleanup resumes the timeline through TimelineController.Play before the reference is
    /// cleared.
    /// </summary>
    public void CleanupActiveInteractable()
    {
        if (ActiveInteractable != null)
        {
            ActiveInteractable.CleanupInteractableSection();
            this.ClearActiveInteractableSection();
        }
    }

    public void SetActiveInteractableSection(InteractableController _interactable)
    {
        this.ActiveInteractable = _interactable;
    }

    public void ClearActiveInteractableSection()
    {
        this.ActiveInteractable = null;
    }
    
    public void JumpToSection(string _videoSectionName) // used by sidebar buttons
    {
        // WaitForSeconds in the coroutine runs on scaled time, so a time scale of 0 would stall it
        // and a lower one would stretch the wait.
        if (Time.timeScale < 1f)
        {
            Time.timeScale = 1f;
        }
        
        StartCoroutine(JumpToSectionCoroutine(_videoSectionName));
    }

    /// <summary>
    /// Order matters: fade, then switch state, then clean up the interactable, then pause timeline
    /// and voice-over, and only then seek the video.
    /// </summary>
    private IEnumerator JumpToSectionCoroutine(string _videoSectionName)
    {
        // if we are coming from timeline, screen fade first
        if (this.CurrentState != GameState.Video && this.CurrentState != GameState.BetweenVideoAndPlayableTutorial)
        {
            this.DoScreenFadeOutAndIn();
            // The state switch below comes 0.5 s of scaled time after the fade starts.
            yield return new WaitForSeconds(0.5f);
        }

        // if we are coming from timeline, adjust the screen size
        if (this.CurrentState != GameState.Video)
        {
            // This also runs when coming from BetweenVideoAndPlayableTutorial, even though that
            // state skips the fade above.
            var screenSize = FindAnyObjectByType<screenSize>();
            screenSize?.Check();
        }

        // Get the video time for this section.
        float timestamp = this.VideoSections.Find(_x => _x.SectionName == _videoSectionName).TimeStamp;
            
        this.SwapToVideoState();
        
        PausePlay_Tutorial pausePlay = FindAnyObjectByType<PausePlay_Tutorial>();
        if (pausePlay != null)
        {
            pausePlay.TogglePause(paused: true);
        }
        
        // CleanupInteractableSection calls TimelineController.Play, so it runs before the pause.
        this.CleanupActiveInteractable();
        
        TimelineController.instance.Pause();
        if (this.vo.isPlaying)
        {
            this.vo.Pause();
        }
        
        // The video is unpaused before seeking, and the launch-tutorial button is shown again.
        VideoController.Instance.SetPaused(false);
        VideoController.Instance.SetVideoTimeByTime(timestamp);
        VideoController.Instance.ShowLaunchTutorialButton(true);
    }

    public void JumpToSection(eSection _playableSection) // used by launch tutorial button
    {
        // if we are between video and tutorial or the timeline was not launched yet, launch the timeline
        if (this.CurrentState == GameState.BetweenVideoAndPlayableTutorial || !this.launchedTimeline)
        {
            // LaunchTimeline sets launchedTimeline before starting the director. The Play and
            // JumpToSection calls below then pass their launch guard.
            LaunchTimeline();
        }

        // if we come from video state, screen fade
        if (this.CurrentState == GameState.Video)
        {
            // The fade is started but not awaited, so the swap below happens on the same frame.
            this.DoScreenFadeOutAndIn();
        }

        if (this.CurrentState != GameState.PlayableTutorial)
        {
            SwapToPlayableTutorialState();
        }

        // JumpToSection seeks the root playable and Play sets its speed to 1. Both need
        // launchedTimeline, which is true by this point.
        TimelineController.instance.SetPlayPauseUIActive(true);
        TimelineController.instance.JumpToSection(_playableSection);
        TimelineController.instance.Play();

        // When the state was already PlayableTutorial no swap ran, so this is the only call that
        // pauses the video.
        VideoController.Instance.SetPaused(true);
        PausePlay_Tutorial pausePlay = FindAnyObjectByType<PausePlay_Tutorial>();
        
        VideoController.Instance.ShowLaunchTutorialButton(false);
        
        // Unpauses the scene's PausePlay_Tutorial control, if one exists, reversing the pause set
        // in the video path.
        if (pausePlay != null)
        {
            pausePlay.TogglePause(paused: false);
        }
    }

    public void EnableMapScrolling()
    {
        this.LeanDragCamera.enabled = true;
    }

    public void DisableMapScrolling()
    {
        this.LeanDragCamera.enabled = false;
    }

    /// <summary>
    /// VideoSections needs at least one entry.
    /// </summary>
    public void SetInitialStateToVideo()
    {
        CurrentState = GameState.Video;
        this.Sidemenu.SetVideoSectionButtonHighlighted(VideoSections[0].SectionName);
    }

    public void StartFirstTimelineSection()
    {
        JumpToSection(eSection.SectionOne);
    }

    private void SwapToVideoState()
    {
        // TimelineController.Pause does nothing until the timeline has been launched.
        CurrentState = GameState.Video;

        VideoController.Instance.ShowVideoUI();
        TimelineController.instance.Pause();

        VideoController.Instance.gameObject.SetActive(true);
    }

    private void SwapToPlayableTutorialState()
    {
        CurrentState = GameState.PlayableTutorial;

        // The video is paused before its GameObject is deactivated.
        VideoController.Instance.SetPaused(true);
        VideoController.Instance.gameObject.SetActive(false);
        VideoController.Instance.HideVideoUI();
    }

    public void DoScreenFade()
    {
        this.ScreenFade.FadeIn();
    }

    public void DoScreenFadeOutAndIn()
    {
        this.ScreenFade.FadeOutAndIn();
    }

    public void ToggleFullScreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }

    private IEnumerator DelayAudioUnmute()
    {
        TimelineController.JumpToSection(eSection.PlayingCards);
        yield return new WaitForSeconds(1.0f);
        TimelineController.Pause();
        yield return new WaitForSeconds(1f);
        vo.mute = false;
    }

    public bool IsGraveyardTransform(Transform _a)
    {
        return _a == this.GraveyardTransform;
    }

    public eSection GetCurrentTimelineSection()
    {
        return TimelineController.instance.GetCurrentSection();
    }

    /// <summary>
    /// Maps the video time to the section whose timestamp it has passed; assumes VideoSections is
    /// sorted by TimeStamp and non-empty. Example: stamps 0, 30, 60 and time 45 give the second
    /// section; time exactly 30 gives the second too.
    /// </summary>
    public string GetCurrentVideoSection()
    {
        var currentVideoTime = VideoController.Instance.GetCurrentVideoTime();

        if (currentVideoTime <= VideoSections[0].TimeStamp)
        {
            return VideoSections[0].SectionName;
        }

        for (int i = 0; i < VideoSections.Count; i++)
        {
            if (currentVideoTime >= VideoSections[i].TimeStamp)
            {
                // The last section has no upper bound, so any later time maps to it.
                if (i == VideoSections.Count - 1)
                {
                    return VideoSections[i].SectionName;
                }
                
                if (currentVideoTime < VideoSections[i+1].TimeStamp)
                {
                    return VideoSections[i].SectionName;
                }
            }
        }

        return VideoSections[0].SectionName;
    }

    /// <summary>
    /// Clearing the opposite trigger stops a pending move the other way from playing.
    /// </summary>
    public void SetHandLow(bool _low)
    {
        this.IraHandAni.SetTrigger(_low ? "low" : "norm");
        this.IraHandAni.ResetTrigger(_low ? "norm" : "low");
    }
    
    public void CloseAndLockSideMenu()
    {
        Sidemenu.CloseMenu();
        Sidemenu.LockMenu();
    }

    public void UnlockSideMenu()
    {
        Sidemenu.UnlockMenu();
    }

    public void LaunchTimeline()
    {
        this.launchedTimeline = true;
        this.TimelineController.LaunchTimeline();
    }

    /// <summary>
    /// Set true by LaunchTimeline. TimelineController's Play, Pause and JumpToTime do nothing while
    /// it is false.
    /// </summary>
    public bool launchedTimeline = false;
}

[Serializable]
public class PlayableTutorialSection
{
    public string Name;
    public eSection Section;
}
