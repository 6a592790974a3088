/*
 * Exposes timeline pause and play, which do nothing until the timeline is launched, and applies
 * its StateDetails snapshot on demand.
 */
using UnityEngine;

public class NonInteractableController : MonoBehaviour
{
    [SerializeField] private StateDetails State;
    
    public void Pause()
    {
        TimelineController.instance.Pause();
    }

    public void Play()
    {
        TimelineController.instance.Play();
    }

    public void EnforceState()
    {
        this.State.EnforceState();
    }
}
