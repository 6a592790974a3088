/*
 * Plays a video from the streaming-assets folder through one VideoPlayer drawn on a RawImage, and
 * exposes itself through a static Instance. Each frame, Update reads the play state, pushes
 * progress to the timeline slider, and keeps the image black until a frame has been decoded.
 * Slider drags come back through UpdateVideoBySliderValue, which seeks by frame. Reaching 97.5% of
 * the length, or calling SkipVideo, runs the end sequence, which hides the video UI, shows the
 * tutorial launch button and changes the GameManager state.
 */
using UnityEngine;
using UnityEngine.Video;
using System.Collections;
using UnityEngine.Events;

public class VideoController : MonoBehaviour
{
    public static VideoController Instance;

    [Header("Standard Video")]
    public GameObject StandardVideoPanel;
    public VideoPlayer vp_standard;
    bool paused = false;
    public bool UseWebGL;

    public PausePlay_Video pause_video;
    public Timeline timeline;

    public UnityEvent VideoEndedStartTutorial_WebGL;
    public UnityEvent VideoEndedStartTutorial_Standard;

    public UnityEvent HideAllVideoUI;
    public UnityEvent ShowAllVideoUI;

    public Animator dummyVideoImageAnimator;
    UnityEngine.UI.RawImage image;

    [SerializeField] GameObject launchTutorialButton;

    private void Awake() {
        // Each Awake overwrites the static reference, so the last instance to wake is the one
        // reached through Instance.
        Instance = this;

        StandardVideoPanel.SetActive(true);

        image = vp_standard.GetComponent<UnityEngine.UI.RawImage>();

        // The texture is copied to the image only once the player reports prepared, by a coroutine
        // that checks again each frame.
        AssignTexture();
    }

    #region Public External Controls

    public void Open(string _videoName) {
        OpenStandard(_videoName);
    }

    public void HideVideoUI() {
        StandardVideoPanel.SetActive(false);
        HideAllVideoUI?.Invoke();
    }

    public void ShowVideoUI() {
        StandardVideoPanel.SetActive(true);
        ShowAllVideoUI?.Invoke();
    }

    #endregion

    #region Hybrid (Standard with Full WebGL Controls)

    private void OpenStandard(string videoName) {
        vp_standard.source = VideoSource.Url;
        vp_standard.url = "file:///" + Application.streamingAssetsPath + "/" + videoName;
        vp_standard.Play();
    }

    long frame;
    float sliderFrameUpdateTime;
    private void Update() {
        // paused is refreshed from the player every frame, so the broadcast below runs exactly
        // while the player is playing.
        paused = !IsPlaying();

        //broadcast for Slider
        if (IsPlaying() && !paused) {
            BroadcastCompletedPercent();
        }

        if(!vp_standard.isPrepared) {
            image.color = Color.black;
        }
        if (IsPlaying()) {
            if (vp_standard.frame > 0) {
                image.color = Color.white;
            }
            else {
                image.color = Color.black;
            }
            // While the mouse is held, or released this frame, or sliderFrameUpdateTime is above
            // 0, frame is left alone so the slider keeps its seek target. The countdown uses
            // unscaled time, so it lasts one real second whatever Time.timeScale is.
            if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || sliderFrameUpdateTime > 0) {
                sliderFrameUpdateTime -= Time.unscaledDeltaTime; 
            }
            else {
                frame = vp_standard.frame;
            }
        }
    }

    #endregion

    #region Play/Pause State

    bool IsPlaying() {
        return vp_standard.isPlaying;
    }

    public void TogglePause() {
        SetPaused(!paused);
    }

    public void SetPaused(bool _paused) {
        if (_paused) PauseVideo();
        else PlayVideo();
    }

    private void PlayVideo() {
        
        vp_standard.Play();
        // paused is read back from the player instead of being assumed false.
        paused = vp_standard.isPaused;
        pause_video.SetPausedState(paused);
    }

    private void PauseVideo() {
        if(vp_standard.isPlaying) { //ignore play, only works when video is playing
            vp_standard.Pause();
            paused = vp_standard.isPaused;
        } 
        pause_video.SetPausedState(paused);
    }

    #endregion

    void BroadcastCompletedPercent() {
        // Returns before dividing when the length is 0.
        if (GetVideoLength() == 0) return;

        double percent = GetCurrentVideoTime() / GetVideoLength();
        // Example: at 117 s of a 120 s video the percent is 0.975, which runs the end sequence
        // instead of updating the slider.
        if (percent >= 0.975) {
            EndVideoPlayTutorial(); return;
        }

        if (UseWebGL) {
            timeline.SetSliderValue(percent);
            return;
        }
        // Outside WebGL the slider follows the cached frame (for example, frame 1500 of 3000 gives
        // 0.5), so it holds the seek target during a drag.
        timeline.SetSliderValue((double)frame / (double)vp_standard.frameCount);
    }

    public void UpdateVideoBySliderValue(float _percent) {
        // Maps a 0-1 slider value to a frame index; for example, 0.5 of 3000 frames is frame 1500.
        frame = (long)Mathf.Round(_percent * vp_standard.frameCount);
        vp_standard.frame = frame;
        sliderFrameUpdateTime = 1f;
        if (!IsPlaying())
            PlayVideo();
    }

    public void SetVideoTimeByTime(double _time) {
        StartCoroutine(SetVideoByTimeRoutine(_time));
    }

    IEnumerator SetVideoByTimeRoutine(double _time) {

        PrepareVideo();

        while(!vp_standard.isPrepared) {
            yield return null;
        }


        // The time is set only after preparation completes; the loop above waits one frame at a
        // time until then.
        vp_standard.time = _time;

        //0-1 percent out of video length
        double videoLength = GetVideoLength();
        if (videoLength > 0) {
            double percent = _time / videoLength;
            timeline.SetSliderValue(percent);

        }
        else {
            timeline.SetSliderValue(0);
        }



        if (!IsPlaying())
            PlayVideo();
    }

    private void PrepareVideo() {
        if (!vp_standard.isPrepared)
            vp_standard.Prepare();

        AssignTexture();
    }
    private void AssignTexture() {
        StartCoroutine(WaitAndAssign());
    }
    IEnumerator WaitAndAssign() {
        while (!vp_standard.isPrepared) {
            yield return null;
        }
        image.texture = vp_standard.texture;
    }

    public void SkipVideo() {
        vp_standard.Stop();
        EndVideoPlayTutorial();
    }

    void EndVideoPlayTutorial() {
        GameManager.Instance.DoScreenFadeOutAndIn();
        HideVideoUI();

        TimelineController.instance.SetPlayPauseUIActive(false);
        ShowLaunchTutorialButton(true);
        GameManager.Instance.PrimeStateDetails.EnforceState();
        GameManager.Instance.CurrentState = GameState.BetweenVideoAndPlayableTutorial;
        dummyVideoImageAnimator.SetTrigger("Video_Fade");
    }

    public void ShowLaunchTutorialButton(bool shouldShow) {
        launchTutorialButton.SetActive(shouldShow);
    }

    public double GetVideoLength() {
        return vp_standard.length;
    }

    public double GetCurrentVideoTime() {
        return vp_standard.time;
    }
}
