// Stand-in for UnityEngine.Playables: a PlayableDirector that plays a TimelineAsset on the player loop.
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableAsset : ScriptableObject
    {
        public virtual double duration => 0;
    }

    public struct PropertyName : IEquatable<PropertyName>
    {
        private readonly string id;

        public PropertyName(string name)
        {
            id = name;
        }

        public static implicit operator PropertyName(string name) => new PropertyName(name);
        public bool Equals(PropertyName other) => id == other.id;
        public override int GetHashCode() => id?.GetHashCode() ?? 0;
    }

    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(PropertyName id, out bool idValid);
    }

    /// <summary>A scene reference held by an asset: the resolver's binding for exposedName, else defaultValue.</summary>
    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                var value = resolver.GetReferenceValue(exposedName, out bool valid);
                if (valid) return value as T;
            }
            return defaultValue as T;
        }
    }

    /// <summary>The graph's root playable; its speed and time are the director's.</summary>
    public struct Playable
    {
        private readonly PlayableDirector director;

        internal Playable(PlayableDirector director)
        {
            this.director = director;
        }

        public void SetSpeed(double value) => director.speed = value;
        public double GetSpeed() => director.speed;
        public void SetTime(double value) => director.time = value;
    }

    public struct PlayableGraph
    {
        private readonly PlayableDirector director;

        internal PlayableGraph(PlayableDirector director)
        {
            this.director = director;
        }

        public Playable GetRootPlayable(int index) => new Playable(director);
    }

    /// <summary>
    /// While playing, time advances by deltaTime times the root speed and holds at the end; crossing a
    /// SignalEmitter calls the matching reaction of the SignalReceiver on this object.
    /// </summary>
    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        public PlayableAsset playableAsset;
        private readonly Dictionary<PropertyName, Object> references = new Dictionary<PropertyName, Object>();
        internal double speed = 1;

        public double time { get; set; }
        public PlayState state { get; internal set; }
        public PlayableGraph playableGraph => new PlayableGraph(this);

        public void Play() => state = PlayState.Playing;

        public void Evaluate() => (playableAsset as TimelineAsset)?.Evaluate(this);

        public void SetReferenceValue(PropertyName id, Object value) => references[id] = value;

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            idValid = references.TryGetValue(id, out var value);
            return value;
        }

        private void Update()
        {
            if (state != PlayState.Playing || !(playableAsset is TimelineAsset timeline)) return;
            double previous = time;
            double now = Math.Min(time + Time.deltaTime * speed, timeline.duration);
            time = now;
            var receiver = GetComponent<SignalReceiver>();
            // The crossing is [previous, now), and takes in the end when the playhead reaches it.
            bool reachedEnd = now == timeline.duration && previous < now;
            foreach (var emitter in timeline.Emitters())
            {
                if (emitter.time < previous || emitter.time > now || (emitter.time == now && !reachedEnd) || receiver == null) continue;
                receiver.Notify(emitter);
                // A reaction that seeks ends this crossing.
                if (time != now) break;
            }
            Evaluate();
        }
    }
}
