/*
 * A timeline marker naming an eSection. TimelineController indexes these by section for jumps and
 * sorts them by time to work out the current section.
 */
using UnityEngine.Playables;
using UnityEngine.Timeline;

public class SectionMarker : Marker
{
    public eSection section;
}
