/*
 * Controls the master PlayableDirector on this object. In Awake it reads the timeline's marker
 * track, indexes SectionMarkers by eSection, keeps a time-sorted copy of them and collects the
 * InteractableMarkers. Play and Pause set the root playable's speed rather than stopping the
 * director, and seeking sets its time. Each of these evaluates immediately and does nothing until
 * GameManager reports the timeline as launched. GetCurrentSection maps the director time back onto
 * the sorted markers, and GetCurrentlyPlayingChild finds a nested director driven by a control
 * track.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public class TimelineController : MonoBehaviour
{
    public static TimelineController instance;
    private readonly List<InteractableMarker> interactableSectionMarkers = new List<InteractableMarker>();

    private readonly Dictionary<eSection, Marker> sectionMarkers = new Dictionary<eSection, Marker>();

    private PlayableDirector playableDirector;
    private List<SectionMarker> sortedSectionMarkers = new List<SectionMarker>();

    public UnityEvent OnTimelineFirstLaunch;
    public bool TimelineFirstLaunch = false;

    public GameObject PlayPauseUI;

    public List<CardAnimator> RhinarFirstDefence;
    public List<CardAnimator> RhinarSecondDefence;

    private PlayableDirector currentDirector;
    private static bool ShowSectionButtons;

    private void Awake()
    {
        instance = this;
        this.playableDirector = GetComponent<PlayableDirector>();

        // Markers are read only once, here, when the object wakes.
        GetMarkersFromTimeline();
    }

    private void GetMarkersFromTimeline()
    {
        var timelineAsset = playableDirector.playableAsset as TimelineAsset;
        if (timelineAsset == null)
        {
            Debug.LogError("Playable Directors playableAsset is not a timeline asset on gameObject " + name);
            return;
        }

        // A marker that is neither type is skipped.
        foreach (var m in timelineAsset.markerTrack.GetMarkers())
        {
            var sectionMarker = m as SectionMarker;
            if (sectionMarker != null)
            {
                // Dictionary.Add throws if two SectionMarkers name the same section.
                sectionMarkers.Add(sectionMarker.section, sectionMarker);
                sortedSectionMarkers.Add(sectionMarker);
            }

            var interactableMarker = m as InteractableMarker;
            if (interactableMarker != null)
            {
                interactableSectionMarkers.Add(interactableMarker);
            }
        }

        // The time-sorted copy lets GetCurrentSection scan in order; the dictionary needs no
        // order.
        sortedSectionMarkers = sortedSectionMarkers.OrderBy(_x => _x.time).ToList();
    }

    public void LaunchTimeline()
    {
        // GameManager.LaunchTimeline calls this after setting launchedTimeline.
        playableDirector.Play();
        OnTimelineFirstLaunch?.Invoke();
    }

    public void Play()
    {
        if (!GameManager.Instance.launchedTimeline)
        {
            return;
        }
        
        // Speed 1 resumes from the held time, and Evaluate applies the change on this frame
        // instead of waiting for the next update.
        playableDirector.playableGraph.GetRootPlayable(0).SetSpeed(1.0f);
        playableDirector.Evaluate();
    }

    public void Pause()
    {
        if (!GameManager.Instance.launchedTimeline)
        {
            return;
        }
        
        // Speed 0 holds the graph at its current time without stopping the director, so a later
        // Play continues from the same point.
        playableDirector.playableGraph.GetRootPlayable(0).SetSpeed(0.0f);
        playableDirector.Evaluate();
    }

    public void JumpToSection(eSection section)
    {
        // The indexer throws KeyNotFoundException if no marker carries that section.
        JumpToMarker(sectionMarkers[section]);
    }

    private void JumpToMarker(Marker marker)
    {
        JumpToTime(marker.time);
    }

    public void JumpToTime(double time)
    {
        if (!GameManager.Instance.launchedTimeline)
        {
            return;
        }
        
        // Seeking leaves the speed unchanged, so a paused timeline stays paused at the new time.
        playableDirector.playableGraph.GetRootPlayable(0).SetTime(time);
        playableDirector.Evaluate();
    }

    public void InteractableSectionStart(eInteractableSection _section)
    {
        Pause();
    }

    public void InteractableSectionEnd(eInteractableSection _section)
    {
        // Seeks to the first End-stage marker for the section, skipping the rest of the
        // interactive part, and leaves the speed unchanged.
        var endMarker = interactableSectionMarkers.Find(_x => _x.section == _section && _x.stage == eSectionStage.End);
        if (endMarker == null)
        {
            Debug.LogWarning($"No end marker found for section {_section} ");
            return;
        }

        JumpToMarker(endMarker);
    }

    /// <summary>
    /// Requires at least one section marker. Example with markers at 0, 10 and 20: time 15 first
    /// fails the test at index 2, so it returns the section of the marker at 10. Time 25 matches
    /// nothing and falls through to the last marker. Time 0 or below returns the first marker's
    /// section.
    /// </summary>
    public eSection GetCurrentSection()
    {
        double currentTime = playableDirector.time;

        if (currentTime <= sortedSectionMarkers[0].time)
        {
            return sortedSectionMarkers[0].section;
        }

        for (int i = 0; i < sortedSectionMarkers.Count; i++)
        {
            if (currentTime <  sortedSectionMarkers[i].time)
            {
                return sortedSectionMarkers[i - 1].section;
            }
        }

        return sortedSectionMarkers[sortedSectionMarkers.Count-1].section;
    }

    public void SetPlayPauseUIActive(bool _active)
    {
        this.PlayPauseUI.SetActive(_active);
    }

    public PlayableDirector GetCurrentlyPlayingChild()
    {
        // Returns null when there is no director or when its asset is not a TimelineAsset.
        if (playableDirector == null || !(playableDirector.playableAsset is TimelineAsset master))
            return null;

        foreach (var track in master.GetOutputTracks())
        {
            if (!(track is ControlTrack controlTrack)) continue;

            foreach (var clip in controlTrack.GetClips())
            {
                if (!(clip.asset is ControlPlayableAsset cpa)) continue;

                // Resolve looks up the exposed reference through the master director, which holds
                // the scene bindings.
                var go = cpa.sourceGameObject.Resolve(playableDirector);
                if (go == null) continue;

                var nested = go.GetComponent<PlayableDirector>();
                // The first nested director found in the Playing state is returned, in track and
                // clip order.
                if (nested != null && nested.state == PlayState.Playing)
                    return nested;
            }
        }

        return null;
    }
}
