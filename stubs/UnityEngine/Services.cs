// Stands in for the Unity engine's input, camera, application, scenes, saved settings, UI and the other
// components that src/ touches, written from what src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    // Set by the host one frame at a time (EngineHost.SetInput).
    public static class Input
    {
        internal static bool escapeDown, escapeUp, down, held, up;
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escapeDown;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Escape && escapeUp;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && (down || held);
    }

    // Screen units are world units here.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Aspect is a plain field that starts at 1 here, unlike Unity, which works it out from the
        /// screen size unless it is set.
        /// </summary>
        public float aspect = 1;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        // What Quit and OpenURL asked for, recorded.
        public static bool quitRequested;
        public static string openedURL;

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("Application.OpenURL " + url);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // Silent: there is no sound here.
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
    }

    public static class Social
    {
        /// <summary>
        /// Active starts null in this stub, so localUser and ReportScore throw until a platform is
        /// set, unlike Unity, which supplies a default platform.
        /// </summary>
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    // A load happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int index) => EngineHost.Request(index);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class RawImage : Behaviour
    {
        public Rect uvRect;
    }
}
