// A plain stand-in for the Unity engine: the components, assets and UI that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Animator : Component
    {
        private Dictionary<string, int> integers = new Dictionary<string, int>();
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1;

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        // Host side
        public int GetInteger(string name)
        {
            return integers.GetValueOrDefault(name);
        }

        // Host side
        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);
        public bool enabled { get; set; } = true;
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        // Reads from the Resources folder beside the build: a TextAsset from path.json, a Sprite from path.png
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset = null;
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".json"))
            {
                asset = new TextAsset(File.ReadAllText(file + ".json"));
            }
            else if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
            {
                asset = new Sprite();
            }
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
            }
            return asset as T;
        }
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();

        // One screen unit is one world unit
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // z passes through unchanged, unlike Unity, where z is the distance from the camera.
            return position;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        /// <summary>
        /// Starts as null in this stub, while Unity's Text starts with an empty string.
        /// </summary>
        public string text { get; set; }
    }
}
