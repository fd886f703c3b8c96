// Stand-in for Unity's services: Debug, Application, Screen, scene loading, audio (a device: it
// logs and records), CanvasGroup and the Android bridge (a device: it logs and keeps the last call).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Writes to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    /// <summary>
    /// Where the program's files are.
    /// </summary>
    public static class Application
    {
        private static string persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ColoringBook");

        /// <summary>
        /// StreamingAssets beside the running program.
        /// </summary>
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>
        /// Settable by the host; a folder in the user's local application data by default.
        /// </summary>
        public static string persistentDataPath
        {
            get { return persistentPath; }
            set { persistentPath = value; }
        }
    }

    /// <summary>
    /// Screen size in pixels, set by the host.
    /// </summary>
    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    /// <summary>
    /// A sound asset.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Sound output is a device: PlayOneShot logs and records the clip unless muted.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1f;

        public readonly List<AudioClip> Played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            if (mute) return;
            Played.Add(clip);
            Debug.Log("Playing " + (clip == null ? "nothing" : clip.name) + " at volume " + volume);
        }
    }

    /// <summary>
    /// Fades and blocks a UI group.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    /// <summary>
    /// The Android bridge is a device: calls are logged and the last one is kept.
    /// </summary>
    public class AndroidJavaObject
    {
        public static AndroidJavaObject LastCallTarget;
        public static string LastCallMethod;
        public static object[] LastCallArgs;

        public readonly string ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
        }

        /// <summary>
        /// A static field of an object type stands as an object named after the field.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("Android: get " + ClassName + "." + fieldName);
            return typeof(T) == typeof(AndroidJavaObject) ? (T) (object) new AndroidJavaObject(ClassName + "." + fieldName) : default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            LastCallTarget = this;
            LastCallMethod = methodName;
            LastCallArgs = args;
            Debug.Log("Android: call " + ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public override string ToString()
        {
            return ClassName;
        }
    }

    /// <summary>
    /// A Java class reached through the bridge.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene, known by name.
    /// </summary>
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// Scenes are not written, so loading one only makes its name the active scene and logs it.
    /// </summary>
    public static class SceneManager
    {
        private static string activeScene = "";

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        public static void LoadScene(string sceneName)
        {
            activeScene = sceneName;
            Debug.Log("Scene loaded: " + sceneName);
        }

        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }
    }
}
