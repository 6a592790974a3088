/*
 * Pauses or resumes the tutorial. It sets the time scale, pauses or plays the timeline only when
 * no interactable is active, silences or restores the voice-over, and swaps the pause and play
 * buttons and the overlay. Resuming also fires the game's unpause event.
 */
using UnityEngine;
using UnityEngine.Playables;

public class PausePlay_Tutorial : MonoBehaviour
{
    public GameObject pause;
    public GameObject play;
    public AudioSource audioSource;
    public GameObject pauseOverlay;
    private VoiceOver vo;

    private double pausedTime;
    
    void Start()
    {
        vo = audioSource.GetComponent<VoiceOver>();
    }

    public void TogglePause(bool paused)
    {
        if (paused)
        {
            // Time scale zero halts scaled time; on resume it is set back to 1, not to any earlier
            // scale.
            Time.timeScale = 0;

            if (GameManager.Instance.ActiveInteractable == null)
            {
                TimelineController.instance.Pause();
            }
            
            // Muted on pause, and restored to the fixed voice volume, not to any earlier one.
            audioSource.volume = 0;
            vo.Pause();
            pause.SetActive(false);
            play.SetActive(true);
            pauseOverlay.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;

            if (GameManager.Instance.ActiveInteractable == null)
            {
                TimelineController.instance.Play();    
            }
            
            audioSource.volume = Settings.VOICE_VOLUME;
            vo.Sync();
            pause.SetActive(true);
            play.SetActive(false);
            pauseOverlay.SetActive(false);

            GameManager.unPauseEvent.Invoke();
        }
    }

}
