// Stand-in for UnityEngine's static services: Time, Input, Screen, Application, Debug and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        internal static float unscaledTime;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { F, R }

    public static class Input
    {
        internal static readonly Dictionary<object, (bool held, int frame)> states = new Dictionary<object, (bool, int)>();

        private static bool Is(object key, bool held, bool thisFrame) =>
            states.TryGetValue(key, out var s) && s.held == held && (!thisFrame || s.frame == Time.frameCount);

        public static bool GetMouseButton(int button) => Is(button, true, false);
        public static bool GetMouseButtonUp(int button) => Is(button, false, true);
        public static bool GetKeyDown(KeyCode key) => Is(key, true, true);
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static bool fullScreen { get; set; }
    }

    public static class Application
    {
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>A console host has no URL handler: the address is recorded on the host and logged.</summary>
        public static void OpenURL(string url)
        {
            EngineHost.OpenedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Host side of the stand-in engine, with no Unity counterpart: what the Unity player does around the
    /// scripts (step the player loop, reset the scene, read keys, mouse and screen).
    /// </summary>
    public static partial class EngineHost
    {
        public const float FrameTime = 0.02f;

        /// <summary>The last address Application.OpenURL was given.</summary>
        public static string OpenedURL { get; internal set; }

        public static void Step(float deltaTime = FrameTime) => EngineLoop.Frame(deltaTime);

        /// <summary>Runs frames of FrameTime real seconds until the given seconds have passed.</summary>
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--) Step();
        }

        /// <summary>Empties the scene and puts time, input and screen back to their start.</summary>
        public static void Reset()
        {
            EngineLoop.Reset();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.unscaledTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.states.Clear();
            SetScreenSize(1920, 1080);
            Screen.fullScreen = false;
            OpenedURL = null;
        }

        /// <summary>Takes effect from the next frame: GetKeyDown is true in that frame only.</summary>
        public static void SetKey(KeyCode key, bool down) => Input.states[key] = (down, Time.frameCount + 1);

        public static void SetMouseButton(int button, bool down) => Input.states[button] = (down, Time.frameCount + 1);

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
