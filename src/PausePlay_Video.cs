/*
 * Shows the play button while paused and the pause button otherwise, starting in the playing
 * state; TogglePause only forwards to the VideoController.
 */
using UnityEngine;

public class PausePlay_Video : MonoBehaviour
{
  public GameObject Play_Button;
  public GameObject Pause_Button;
  public VideoController vc;
   

  private void Awake()
  {
    Play_Button.SetActive(false);
    Pause_Button.SetActive(true);
  }

  public void SetPausedState(bool _paused)
  {
    if (_paused)
    {
      Play_Button.SetActive(true);
      Pause_Button.SetActive(false);
    }
    else
    {
      Play_Button.SetActive(false);
      Pause_Button.SetActive(true);
    }
  }
  
  public void TogglePause()
  {
    vc.TogglePause();
  }
}
