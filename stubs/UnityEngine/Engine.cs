// Stand-in for the Unity engine (UnityEngine): time, input, screen, device and settings, plain
// values that the host or a test sets, with PlayerPrefs, Resources and the attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get { return PlayerLoop.fFrameTime * timeScale; } }
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled;
        public float updateInterval;
        public Quaternion attitude = Quaternion.identity;
    }

    // One key (or mouse button, KeyCode.Mouse0 to Mouse2) is held at a time; GetKeyDown is true
    // in the first frame that it is held.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static Gyroscope gyro;
        public static Touch[] touches;

        internal static KeyCode keyHeld;
        internal static bool bKeyDown;

        public static int touchCount { get { return touches.Length; } }
        public static bool anyKey { get { return keyHeld != KeyCode.None; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return key != KeyCode.None && keyHeld == key;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return bKeyDown && GetKey(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static void SetKey(KeyCode key)
        {
            keyHeld = key;
            bKeyDown = key != KeyCode.None;
        }

        internal static void Reset()
        {
            mousePosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            acceleration = new Vector3(0f, 0f, -1f);
            gyro = new Gyroscope();
            touches = new Touch[0];
            SetKey(KeyCode.None);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
        public static int sleepTimeout;

        internal static void Reset()
        {
            width = 1280;
            height = 720;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class SystemInfo
    {
        public static int graphicsShaderLevel;
        public static int graphicsPixelFillrate;
        public static int graphicsMemorySize;
        public static int processorCount;
        public static bool supportsGyroscope;

        internal static void Reset()
        {
            graphicsShaderLevel = 30;
            graphicsPixelFillrate = -1;
            graphicsMemorySize = 1024;
            processorCount = 4;
            supportsGyroscope = false;
        }
    }

    public static class QualitySettings
    {
        private static int iLevel = 2;

        public static void SetQualityLevel(int index)
        {
            iLevel = index;
        }

        public static int GetQualityLevel()
        {
            return iLevel;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// Fixed to LinuxPlayer unless the host sets it; Unity reports the platform the game
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName = string.Empty;

        // The scene is built at the end of the frame.
        public static void LoadLevel(string name)
        {
            PlayerLoop.sLevelToLoad = name;
        }
    }

    // Ints and floats in memory; with filePath set, Save writes them to that plain text file,
    // one "key<TAB>i|f<TAB>value" a line, and Load reads them back.
    public static class PlayerPrefs
    {
        public static string filePath;

        private static Dictionary<string, object> dictValues = new Dictionary<string, object>();
        private static bool bDirty;

        public static int GetInt(string key, int defaultValue)
        {
            object val;
            return dictValues.TryGetValue(key, out val) && val is int ? (int)val : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object val;
            return dictValues.TryGetValue(key, out val) && val is float ? (float)val : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            dictValues[key] = value;
            bDirty = true;
        }

        public static void SetFloat(string key, float value)
        {
            dictValues[key] = value;
            bDirty = true;
        }

        public static void DeleteAll()
        {
            dictValues.Clear();
            bDirty = true;
        }

        public static void Save()
        {
            // Writes only after a change and only when filePath is set, while Unity's Save writes
            // to the platform's own preference store rather than a chosen file.
            if (!bDirty || filePath == null)
                return;
            List<string> listLines = new List<string>();
            foreach (KeyValuePair<string, object> pair in dictValues)
                listLines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "f") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(filePath, listLines);
            bDirty = false;
        }

        public static void Load()
        {
            dictValues.Clear();
            if (filePath == null || !File.Exists(filePath))
                return;
            foreach (string sLine in File.ReadAllLines(filePath))
            {
                string[] listParts = sLine.Split('\t');
                if (listParts.Length != 3)
                    continue;
                if (listParts[1] == "i")
                    dictValues[listParts[0]] = int.Parse(listParts[2], CultureInfo.InvariantCulture);
                else
                    dictValues[listParts[0]] = float.Parse(listParts[2], CultureInfo.InvariantCulture);
            }
        }
    }

    // No art here: every path loads a blank GameObject named after it, kept out of the scene.
    public static class Resources
    {
        public static Object Load(string path)
        {
            // Any path gives an object, named from the text after the last slash, e.g.
            // "Prefabs/Ship" gives "Ship"; Unity returns null for a path with no asset.
            GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            PlayerLoop.listObjects.Remove(go);
            return go;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Goes to standard error here rather than to Unity's console and log file.
            Console.Error.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
