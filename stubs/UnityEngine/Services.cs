// Stand-in for the Unity engine's services: PlayerPrefs kept in a file, Application, WWW as a real
// HTTP GET, Debug, Random and Mathf. A plain stand-in that lets the game's scripts run outside Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values;

        /// <summary>
        /// The keys of the file under persistentDataPath, read again when that path changes.
        /// </summary>
        static Dictionary<string, object> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    values = new Dictionary<string, object>();
                    if (File.Exists(path))
                    {
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                        {
                            values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>
        /// Values reach the file only through this call. Unity also writes PlayerPrefs to disk when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            string text = JsonSerializer.Serialize(Values);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>
        /// The setting PERSISTENT_DATA_PATH, else a folder under the user's home.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".musicquiz") : path;
            }
        }

        /// <summary>
        /// Fixed to Android here, and isEditor to false, whatever machine runs it. Unity reports
        /// the real platform and whether it runs in the editor.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static bool isEditor => false;

        /// <summary>
        /// Only logs the URL. Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("open URL " + url);

        public static void Quit() => Host.quit = true;
    }

    /// <summary>
    /// A GET that is done in its constructor. The setting WWW_REDIRECT, a base URL, replaces the
    /// scheme and host of every request.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public readonly string error;
        public readonly string text;
        public readonly byte[] bytes;

        /// <summary>
        /// Always true, because the request has already finished inside the constructor. Unity's
        /// WWW loads in the background and stays false until it finishes.
        /// </summary>
        public bool isDone => true;

        public WWW(string url)
        {
            string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
            if (!string.IsNullOrEmpty(redirect))
            {
                url = redirect.TrimEnd('/') + new Uri(url).PathAndQuery;
            }
            try
            {
                using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    text = Encoding.UTF8.GetString(bytes);
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public Texture2D texture
        {
            get
            {
                var texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
                texture.LoadImage(bytes);
                return texture;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);

        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }
}
