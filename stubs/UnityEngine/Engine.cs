// Stand-in for the Unity engine: time, the application, saved preferences, input, settings, sound and
// the plain value types, with only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float scale = 1f;

        // 0 holds Update-driven play and every Invoke that still has time to wait
        public static float timeScale
        {
            get => scale;
            set => Host.Change(ref scale, value, "time scale");
        }

        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.now;
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        // The desktop player this runs on
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static void Quit()
        {
            Host.Quit();
        }

        public static void OpenURL(string url)
        {
            // Only prints the address in this stub, unlike Unity, which opens it in the system's
            // browser.
            Host.Print("opened " + url);
        }

        public static void LoadLevel(int index)
        {
            Host.Load(index);
        }
    }

    // Kept in memory for the run
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        // True in the one frame after the key was pressed
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // This stub only prints the index and ignores applyExpensiveChanges, unlike Unity,
            // which switches the quality level.
            Host.Print("quality " + index);
        }
    }

    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Host.Print("resolution " + width + "x" + height + (fullscreen ? " fullscreen " : " windowed ") + preferredRefreshRate + " Hz");
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Print("sound " + name + " started");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Host.Print("sound " + name + " stopped");
            }
        }
    }

    public static class AudioListener
    {
        private static float level = 1f;

        public static float volume
        {
            get => level;
            set => Host.Change(ref level, value, "volume");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print("log " + message);
        }
    }

    public record struct Color(float r, float g, float b, float a);

    public record struct Vector3(float x, float y, float z);

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Animation : Behaviour
    {
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are ignored in this stub, unlike Unity, where yielding this from a coroutine
        /// suspends it for that much scaled time.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
        }
    }
}
