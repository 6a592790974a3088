/*
 * Runs one interactive pause in the timeline. Launching enables hover previews, fires the launch
 * event, pauses the timeline, starts arrows from CardStart to CardEnd and registers this
 * controller with GameManager as the active interactable. Cleanup reverses each step and resumes
 * the timeline. GameManager.CleanupActiveInteractable also reaches cleanup, both when the user
 * jumps to a video section and when a state is enforced.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public class InteractableController : MonoBehaviour
{
    public eInteractableSection InteractableSection;
    public InteractableSectionEvents events;

    [SerializeField] private Transform CardStart;
    [SerializeField] private Transform CardEnd;

    [SerializeField] private StateDetails State;

    public void LaunchInteractableSection()
    {
        Debug.Log("Launching Interactive State: " + InteractableSection);
        
        TutorialControls.Instance.SetHoverablesAllowed(true);
        
        this.events.LaunchEvent?.Invoke();
        TimelineController.instance.Pause();
        ArrowGenerator.instance.StartGeneratingArrows(CardStart, CardEnd);
        GameManager.Instance.SetActiveInteractableSection(this);
    }

    public void CleanupInteractableSection()
    {
        Debug.Log("Cleaning up interactable section");
        
        TutorialControls.Instance.SetHoverablesAllowed(false);
        
        this.events.CleanupEvent?.Invoke();
        // Play does nothing before the timeline has been launched.
        TimelineController.instance.Play();
        ArrowGenerator.instance.StopGeneratingArrows();
        GameManager.Instance.ClearActiveInteractableSection();
    }

    public void EnforceState()
    {
        Debug.Log("Enforcing State: " + InteractableSection);
        this.State.EnforceState();
    }
}

/// <summary>
/// Holds the UnityEvents that launch and cleanup invoke. Either event may be null, in which case it
/// is skipped.
/// </summary>
[Serializable]
public class InteractableSectionEvents
{
    public eInteractableSection InteractableSection;
    public UnityEvent LaunchEvent;
    public UnityEvent CleanupEvent;
}
