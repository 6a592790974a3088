/*
 * A timeline signal marker tagged with a section and a stage. TimelineController searches these
 * for the End stage to jump past an interactive section.
 */
using UnityEngine.Playables;
using UnityEngine.Timeline;

public class InteractableMarker : SignalEmitter
{
    public eSectionStage stage;
    public eInteractableSection section;
}
