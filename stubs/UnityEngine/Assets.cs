// Stand-in for the Unity engine's assets and values: Resources, text, sound, sprites and textures
// (decoded with StbImageSharp), Rect, Vector2, Color and CanvasGroup. A plain stand-in; the speaker
// prints what it plays.
using System;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// The asset at that path under Resources/ beside the program, by its file type; null where
        /// there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            switch (Path.GetExtension(file))
            {
                case ".txt":
                    return new TextAsset { name = path, text = File.ReadAllText(file) };
                case ".png":
                case ".jpg":
                    return new Sprite { name = path };
                case ".ogg":
                case ".wav":
                    return new AudioClip { name = path };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public float spatialBlend;
        public bool playOnAwake = true;
        public bool loop;
        public float time;
        public float pitch = 1f;

        public void Play()
        {
            string line = "plays " + (clip ? clip.name : "nothing");
            if (time != 0f)
            {
                line += " from " + time + " s";
            }
            if (pitch != 1f)
            {
                line += " at pitch " + pitch;
            }
            if (loop)
            {
                line += " in a loop";
            }
            Debug.Log(line);
        }

        /// <summary>
        /// Nothing sounds, so there is nothing to stop.
        /// </summary>
        public void Stop()
        {
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { name = texture.width + "x" + texture.height };
    }

    public enum TextureFormat { RGB24 = 3 }

    public enum FilterMode { Trilinear = 2 }

    public class Texture2D : Object
    {
        public FilterMode filterMode;

        public int width { get; private set; }

        public int height { get; private set; }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Decodes a PNG or JPG and takes its size; false on bad data.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(data);
                width = image.Width;
                height = image.Height;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Only made: the stand-in's sprites take their size from the texture.
    /// </summary>
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
