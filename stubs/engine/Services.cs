// Stand-in of Unity's engine (UnityEngine): time, input, saved preferences, the application and
// device, logging, HTTP (WWW) and the Android Java bridge. Only the members that the game calls
// are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using UnityHost;

namespace UnityEngine
{
    /// <summary>Game time: each host frame adds 1/30 s times timeScale.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>True during the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    /// <summary>Kept as JSON in the file that Host.Reset names, written on every change.</summary>
    public static class PlayerPrefs
    {
        class Saved
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static Saved saved = new Saved();
        static string file;

        internal static void load(string path)
        {
            file = path;
            saved = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(path), options) : new Saved();
        }

        static void save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(saved, options));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return saved.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            saved.ints[key] = value;
            save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return saved.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            saved.strings[key] = value;
            save();
        }
    }

    public static class Application
    {
        /// <summary>The bundle id; the host sets it.</summary>
        public static string identifier { get; set; } = "com.mega.four";

        /// <summary>Prints the URL and keeps it in Host.OpenedUrls.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OPEN URL: " + url);
            Host.OpenedUrls.Add(url);
        }

        /// <summary>Ends the host's loop.</summary>
        public static void Quit()
        {
            Debug.Log("APPLICATION QUIT");
            Host.QuitRequested = true;
        }
    }

    public static class SystemInfo
    {
        /// <summary>Stable on one machine (made from its name); a test may set another.</summary>
        public static string deviceUniqueIdentifier { get; set; } =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>A real HTTP POST of the form, started at once; yield it to wait for the answer.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;

        /// <summary>The body of the answer.</summary>
        public string text { get; private set; }
        /// <summary>Null on a 2xx answer, else the status ("404 Not Found") or the connection failure.</summary>
        public string error { get; private set; }

        public WWW(string url, WWWForm form)
        {
            Interlocked.Increment(ref Host.requests_in_flight);
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
                    {
                        text = await answer.Content.ReadAsStringAsync();
                        if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    text = string.Empty;
                    error = e.Message;
                }
                done = true;
                Interlocked.Decrement(ref Host.requests_in_flight);
            });
        }

        public override bool keepWaiting { get { return !done; } }

        /// <summary>Nothing native is held here; the answer was released when it was read.</summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass
    {
        readonly string class_name;

        public AndroidJavaClass(string className) { class_name = className; }

        /// <summary>android.os.Build's MANUFACTURER and MODEL, from Host.DeviceManufacturer and DeviceModel.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            object value = null;
            if (class_name == "android.os.Build" && fieldName == "MANUFACTURER") value = Host.DeviceManufacturer;
            if (class_name == "android.os.Build" && fieldName == "MODEL") value = Host.DeviceModel;
            return (FieldType)value;
        }
    }
}
