// Stand-in for the Unity engine's static services the scripts call (Time, Screen, Debug, PlayerPrefs,
// Application, Input, Physics, Physics2D, GUI), its yield instructions, the SerializeField attribute,
// and WWW/WWWForm, which send their requests for real (through the http_proxy setting when it is set).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 640 x 960 in this stub; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 960; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Warnings and errors print exactly like Log, with no level marker, whereas Unity's
        /// console marks them as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
    }

    // Keeps typed values for the run; a key read with another type gives the default, as in Unity.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get { return Engine.BuildOrder.IndexOf(loadedLevelName); } }

        // The scene changes at the end of the frame.
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void LoadLevel(int index) { LoadLevel(Engine.BuildOrder[index]); }
        public static void OpenURL(string url) { Engine.Print("[url] " + url); }
    }

    // The host taps an object by name: for that frame the mouse button is down and one touch has ended on it.
    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.tapped ? Engine.tapped.transform.position : Vector3.zero; } }
        public static int touchCount { get { return Engine.tapped ? 1 : 0; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.tapped; }
        /// <summary>
        /// The index is ignored, and every touch is reported as ended at the tapped object; Unity
        /// throws for an index at or above touchCount.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { phase = TouchPhase.Ended, position = mousePosition }; }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        // Only the tapped object is hit, and only while it is active and its collider is enabled.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            GameObject go = Engine.tapped;
            if (!go || !go.activeSelf || !go.collider.enabled) return false;
            hitInfo.transform = go.transform;
            return true;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            GameObject go = Engine.tapped;
            Collider2D c = go ? Engine.Attached<Collider2D>(go) : null;
            return go && go.activeSelf && c && c.enabled ? c : null;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    // Nothing is drawn here.
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal object waitingFor;
        internal double resumeAt;
        internal bool done;
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, int i) { fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString())); }
    }

    public sealed class WWW
    {
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        internal readonly Task<string> request;

        public WWW(string url, WWWForm form)
        {
            request = Send(url, form);
        }

        static async Task<string> Send(string url, WWWForm form)
        {
            HttpResponseMessage response = await Client().PostAsync(url, new FormUrlEncodedContent(form.fields));
            return await response.Content.ReadAsStringAsync();
        }

        // The proxy setting is read at each request, so a test can point the game at its own server.
        static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY") ?? "";
            lock (clients)
            {
                HttpClient client;
                if (!clients.TryGetValue(proxy, out client))
                {
                    var handler = new HttpClientHandler { UseProxy = proxy != "", Proxy = proxy != "" ? new WebProxy(proxy) : null };
                    client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
                    clients[proxy] = client;
                }
                return client;
            }
        }

        internal bool isDone { get { return request.IsCompleted; } }

        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
