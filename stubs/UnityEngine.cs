// Stand-in for the Unity engine, which can't be had here: only the members these scripts call,
// and a frame loop (MonoBehaviour.RunFrame) with which a host plays the engine's part.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class MonoBehaviour {
        static List<MonoBehaviour> fresh = new List<MonoBehaviour>(), running = new List<MonoBehaviour>();
        static List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>
        /// Unlike Unity, where Awake runs as a component is added, this only queues the behaviour
        /// until the next RunFrame.
        /// </summary>
        public MonoBehaviour() {
            fresh.Add(this);
        }

        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) routines.Add(routine);
        }

        // Awake, Start once, Update, then the coroutines whose wait has passed in scaled time.
        public static void RunFrame(float seconds) {
            Time.deltaTime = seconds * Time.timeScale;
            MonoBehaviour[] started = fresh.ToArray();
            fresh.Clear();
            foreach (string message in new[] { "Awake", "Start" })
                foreach (MonoBehaviour behaviour in started) Call(behaviour, message);
            running.AddRange(started);
            foreach (MonoBehaviour behaviour in running.ToArray()) Call(behaviour, "Update");
            foreach (IEnumerator routine in routines.ToArray()) {
                if (routine.Current is WaitForSeconds wait && (wait.left -= Time.deltaTime) > 0) continue;
                if (!routine.MoveNext()) routines.Remove(routine);
            }
        }

        static void Call(MonoBehaviour behaviour, string message) {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }

        internal static void EndScene() {
            fresh.Clear();
            running.Clear();
            routines.Clear();
        }
    }

    public class WaitForSeconds {
        internal float left;

        public WaitForSeconds(float seconds) {
            left = seconds;
        }
    }

    public static class Time {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Mathf {
        public static int CeilToInt(float f) => (int)System.Math.Ceiling(f);
    }

    public struct Vector3 {
        public float x;
    }

    public class Transform {
        /// <summary>
        /// A field here, so position.x can be set in place; Unity's position is a property
        /// returning a copy, whose x can't be assigned that way.
        /// </summary>
        public Vector3 position;
    }

    public class GameObject {
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) {
            activeSelf = value;
        }
    }

    public class Sprite { }

    public class AudioSource {
        public bool mute;
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
        }
    }

    public static class PlayerPrefs {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void DeleteAll() => ints.Clear();
    }
}

namespace UnityEngine.UI {
    public class Text {
        public string text;
    }

    public class Image {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static string sceneToLoad;

        /// <summary>
        /// Unlike Unity, nothing is loaded or built: only the behaviour lists are cleared and the
        /// name recorded.
        /// </summary>
        public static void LoadScene(string sceneName) {
            MonoBehaviour.EndScene();
            sceneToLoad = sceneName;
        }
    }
}
