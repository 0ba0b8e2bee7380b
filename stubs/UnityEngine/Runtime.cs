// A plain stand-in for the Unity engine: logging, JSON, input, the application and scene loading.
using System;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class JsonUtility
    {
        // Public fields; a field missing from the JSON keeps its initializer
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
    }

    public static class Input
    {
        private static bool mouseButtonUp;
        private static KeyCode[] keysDown = new KeyCode[0];

        public static Vector3 mousePosition { get; private set; }

        // Host side: the input of the coming frame, which holds until it is set again
        public static void SetFrame(Vector3 mouse, bool buttonUp, params KeyCode[] keys)
        {
            mousePosition = mouse;
            mouseButtonUp = buttonUp;
            keysDown = keys;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseButtonUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // By the key's name, as in "space"
        public static bool GetKeyDown(string name)
        {
            return keysDown.Any(k => k.ToString().ToLowerInvariant() == name);
        }
    }

    public static class Application
    {
        // Host side
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static Scene active;

        // Ends the current scene's objects, as a single-scene load does
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.Clear();
            active.buildIndex = sceneBuildIndex;
        }

        // Host side
        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
