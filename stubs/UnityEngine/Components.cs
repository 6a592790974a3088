// Stand-in for UnityEngine's built-in components: Animator, AudioSource, Camera, Canvas, colliders and renderers.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>No state machine: remembers its parameters (triggers stay set until reset) and the state last played.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();
        private string state;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public void ResetTrigger(string name) => parameters[StringToHash(name)] = false;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out var value) && value;

        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;

        /// <summary>Leaves recorder playback mode; without a recorder there is nothing to stop.</summary>
        public void StopPlayback()
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A silent clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public float pitch = 1;
        public float volume = 1;
        public bool mute;

        public bool isPlaying { get; private set; }

        /// <summary>Plays from time; with no clip there is nothing to play.</summary>
        public void Play() => isPlaying = clip != null;
        public void Pause() => isPlaying = false;

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        /// <summary>While playing, time advances by real frame time times pitch; at the clip's end it stops.</summary>
        private void Update()
        {
            if (!isPlaying) return;
            time += Time.unscaledDeltaTime * pitch;
            if (clip == null || time >= clip.length) Stop();
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in EngineLoop.objects)
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.isActiveAndEnabled) return cam;
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
        public Transform transform => collider.transform;
    }

    public class Renderer : Behaviour
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>With autodestruct on, the object is destroyed once time seconds have passed.</summary>
    public class TrailRenderer : Renderer
    {
        public float time = 5;
        public bool emitting = true;
        private bool autodestructValue;
        private float age;

        public bool autodestruct
        {
            get => autodestructValue;
            set
            {
                autodestructValue = value;
                age = 0;
            }
        }

        private void Update()
        {
            if (!autodestructValue) return;
            age += Time.deltaTime;
            if (age >= time) Destroy(gameObject);
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public static class GUI
    {
        /// <summary>Where the host clicks while it draws an inspector; null when nothing is clicked.</summary>
        internal static Vector2? click;

        /// <summary>True when the click lies on the button; the click is used up.</summary>
        public static bool Button(Rect position, string text)
        {
            if (click is Vector2 at && position.Contains(at))
            {
                click = null;
                return true;
            }
            return false;
        }
    }
}
