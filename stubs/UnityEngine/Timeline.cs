// Stand-in for UnityEngine.Timeline: the timeline asset with its tracks, clips, markers and signals.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public interface IMarker
    {
        double time { get; set; }
    }

    public class Marker : ScriptableObject, IMarker
    {
        public double time { get; set; }
    }

    public class SignalAsset : ScriptableObject
    {
    }

    public class SignalEmitter : Marker
    {
        public SignalAsset asset { get; set; }
    }

    public class SignalReceiver : MonoBehaviour
    {
        private readonly Dictionary<SignalAsset, UnityEvent> reactions = new Dictionary<SignalAsset, UnityEvent>();

        /// <summary>
        /// A signal that already has a reaction has it replaced here, where Unity's AddReaction
        /// throws for a signal already registered.
        /// </summary>
        public void AddReaction(SignalAsset asset, UnityEvent reaction) => reactions[asset] = reaction;

        internal void Notify(SignalEmitter emitter)
        {
            if (emitter.asset != null && reactions.TryGetValue(emitter.asset, out var reaction)) reaction.Invoke();
        }
    }

    public class TimelineClip
    {
        public Object asset { get; set; }
        public double start { get; set; }
        public double duration { get; set; } = 5;
        public double end => start + duration;
    }

    public class TrackAsset : PlayableAsset
    {
        private readonly List<TimelineClip> clips = new List<TimelineClip>();
        private readonly List<IMarker> markers = new List<IMarker>();

        public IEnumerable<TimelineClip> GetClips() => clips;
        public IEnumerable<IMarker> GetMarkers() => markers;

        public T CreateMarker<T>(double time) where T : ScriptableObject, IMarker
        {
            var marker = CreateInstance<T>();
            marker.time = time;
            markers.Add(marker);
            return marker;
        }

        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            var clip = new TimelineClip { asset = CreateInstance<T>() };
            clips.Add(clip);
            return clip;
        }
    }

    public class MarkerTrack : TrackAsset
    {
    }

    public class ControlTrack : TrackAsset
    {
    }

    public class ControlPlayableAsset : PlayableAsset
    {
        public ExposedReference<GameObject> sourceGameObject;
    }

    public class TimelineAsset : PlayableAsset
    {
        private readonly List<TrackAsset> tracks = new List<TrackAsset>();

        public MarkerTrack markerTrack { get; private set; }

        public void CreateMarkerTrack() => markerTrack ??= CreateInstance<MarkerTrack>();

        /// <summary>
        /// The parent argument is ignored and the track is always added at the top level, unlike
        /// Unity, which nests the new track under the given parent.
        /// </summary>
        public T CreateTrack<T>(TrackAsset parent, string name) where T : TrackAsset, new()
        {
            var track = new T { name = name };
            tracks.Add(track);
            return track;
        }

        public IEnumerable<TrackAsset> GetOutputTracks() => tracks;

        private IEnumerable<TrackAsset> AllTracks() => markerTrack == null ? tracks : new List<TrackAsset>(tracks) { markerTrack };

        public override double duration
        {
            get
            {
                double end = 0;
                foreach (var track in AllTracks())
                {
                    foreach (var clip in track.GetClips()) end = Math.Max(end, clip.end);
                    foreach (var marker in track.GetMarkers()) end = Math.Max(end, marker.time);
                }
                return end;
            }
        }

        internal IEnumerable<SignalEmitter> Emitters()
        {
            foreach (var track in AllTracks())
            {
                foreach (var marker in track.GetMarkers())
                {
                    if (marker is SignalEmitter emitter) yield return emitter;
                }
            }
        }

        /// <summary>A control clip's director plays, at master time less the clip start, while the master is inside the clip.</summary>
        internal void Evaluate(PlayableDirector master)
        {
            foreach (var track in tracks)
            {
                if (!(track is ControlTrack)) continue;
                foreach (var clip in track.GetClips())
                {
                    var nested = (clip.asset as ControlPlayableAsset)?.sourceGameObject.Resolve(master)?.GetComponent<PlayableDirector>();
                    if (nested == null) continue;
                    bool inside = master.time >= clip.start && master.time < clip.end;
                    nested.state = inside ? PlayState.Playing : PlayState.Paused;
                    if (inside) nested.time = master.time - clip.start;
                }
            }
        }
    }
}
