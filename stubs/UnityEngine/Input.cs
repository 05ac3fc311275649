// Stand-in for the Unity engine's Input, Physics and WWW. Input holds the pointer that the start
// presses and releases; Physics finds colliders along a ray by their bounds; WWW does real HTTP.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Input only reports the presses, releases and key taps that the start schedules for the next
    /// frame; Physics hits collider bounding boxes rather than collider shapes, and the object
    /// pressed comes first; WWW fetches through HttpClient, and each frame waits for pending
    /// requests.
    /// </summary>
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public partial struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public static partial class Input
    {
        private static Vector3 pointer;
        private static int downFrame = -1, upFrame = -1;
        private static bool held;
        private static readonly Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();
        /// <summary>The object the start pointed at with its last press, if a scene object.</summary>
        internal static GameObject pointed;

        public static bool multiTouchEnabled = true;
        public static bool imeIsSelected;
        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// touchCount is fixed at 0 and touches is always empty, unlike Unity on a touch device.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int i) { throw new ArgumentOutOfRangeException("i", "no touch is down"); }
        /// <summary>
        /// Only button 0 ever reports here, while Unity also reports the right and middle buttons
        /// as 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int b) { return b == 0 && downFrame == EngineLoop.frameCount; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && upFrame == EngineLoop.frameCount; }
        public static bool GetMouseButton(int b) { return b == 0 && (held || downFrame == EngineLoop.frameCount); }
        public static bool GetKeyDown(KeyCode k) { int f; return keyFrames.TryGetValue(k, out f) && f == EngineLoop.frameCount; }
        /// <summary>
        /// GetKeyUp is true on the frame a key is pressed, not the frame it is released as in
        /// Unity.
        /// </summary>
        public static bool GetKeyUp(KeyCode k) { return GetKeyDown(k); }
        /// <summary>
        /// GetKey is true only on the press frame, whereas Unity keeps it true while the key is
        /// held.
        /// </summary>
        public static bool GetKey(KeyCode k) { return GetKeyDown(k); }
        /// <summary>
        /// The string overload always gives false and GetAxis always gives 0, unlike Unity, which
        /// reads the named key or the configured axis.
        /// </summary>
        public static bool GetKeyDown(string k) { return false; }
        public static float GetAxis(string axis) { return 0; }
        public static bool anyKeyDown { get { return downFrame == EngineLoop.frameCount || keyFrames.ContainsValue(EngineLoop.frameCount); } }
        public static bool anyKey { get { return held || anyKeyDown; } }

        /// <summary>Puts the pointer down at a screen point during the next frame; target is the scene object meant.</summary>
        public static void Press(Vector3 screenPoint, GameObject target)
        {
            pointer = screenPoint; pointed = target; held = true;
            downFrame = EngineLoop.frameCount + 1;
        }
        /// <summary>Lifts the pointer during the next frame.</summary>
        public static void Release() { held = false; upFrame = EngineLoop.frameCount + 1; }
        /// <summary>Moves the pointer.</summary>
        public static void Move(Vector3 screenPoint) { pointer = screenPoint; }
        /// <summary>Presses a key during the next frame.</summary>
        public static void Key(KeyCode k) { keyFrames[k] = EngineLoop.frameCount + 1; }
    }

    public partial struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        /// <summary>
        /// This always gives -1, so every name counts as undefined; Unity gives the layer index for
        /// a defined name.
        /// </summary>
        public static int NameToLayer(string name) { return -1; }
    }

    public partial struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static partial class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float dist) { return Raycast(ray, out hit, dist, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float dist, int mask)
        {
            RaycastHit[] all = RaycastAll(ray, dist, mask);
            hit = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }
        public static bool Raycast(Ray ray, float dist) { RaycastHit h; return Raycast(ray, out h, dist, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float dist, int mask) { RaycastHit h; return Raycast(ray, out h, dist, mask); }
        public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float dist, int mask) { return Raycast(new Ray(origin, dir), out hit, dist, mask); }
        public static bool Raycast(Vector3 origin, Vector3 dir, float dist, int mask) { RaycastHit h; return Raycast(new Ray(origin, dir), out h, dist, mask); }
        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float dist) { return RaycastAll(ray, dist, DefaultRaycastLayers); }
        // Hits are colliders whose bounds the ray crosses, nearest first; a ray from the screen point
        // the start pressed at meets the object it pointed at first.
        public static RaycastHit[] RaycastAll(Ray ray, float dist, int mask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            HashSet<Collider> meantHits = new HashSet<Collider>();
            bool fromPress = ray.screenPoint.HasValue && ray.screenPoint.Value == Input.mousePosition && Input.pointed != null;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (mask & (1 << c.gameObject.layer)) == 0) continue;
                float d;
                bool meant = fromPress && c.transform.IsChildOf(Input.pointed.transform);
                bool crossed = Intersect(ray, c.bounds, out d);
                if (!meant && (!crossed || d > dist)) continue;
                // the object pressed is met where the ray enters it, else at its middle
                Vector3 point = crossed ? ray.GetPoint(d) : c.bounds.center;
                if (!crossed) d = Vector3.Distance(ray.origin, point);
                // The normal is always the reverse of the ray direction, not the surface normal
                // that Unity reports.
                hits.Add(new RaycastHit { collider = c, distance = d, point = point, normal = -ray.direction });
                if (meant) meantHits.Add(c);
            }
            // the object pressed comes first, the rest nearest first
            hits.Sort((a, b) => meantHits.Contains(a.collider) != meantHits.Contains(b.collider) ? meantHits.Contains(b.collider).CompareTo(meantHits.Contains(a.collider)) : a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        private static bool Intersect(Ray r, Bounds b, out float dist)
        {
            // Because tmin starts at 0, a ray whose origin lies inside a box hits it at distance
            // 0, while Unity does not report colliders that the ray starts inside.
            float tmin = 0, tmax = float.PositiveInfinity;
            Vector3 mn = b.min, mx = b.max;
            dist = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = r.origin[i], d = r.direction[i];
                if (Math.Abs(d) < 1e-8f) { if (o < mn[i] || o > mx[i]) return false; continue; }
                float t1 = (mn[i] - o) / d, t2 = (mx[i] - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            dist = tmin;
            return true;
        }
    }

    public sealed partial class WWWForm
    {
        internal readonly List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, object>(name, value ?? "")); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        public void AddBinaryData(string name, byte[] data) { fields.Add(new KeyValuePair<string, object>(name, data)); }
        /// <summary>
        /// fileName and mimeType are ignored here.
        /// </summary>
        public void AddBinaryData(string name, byte[] data, string fileName) { AddBinaryData(name, data); }
        public void AddBinaryData(string name, byte[] data, string fileName, string mimeType) { AddBinaryData(name, data); }
        /// <summary>
        /// This is always empty, unlike Unity, whose form headers carry the Content-Type.
        /// </summary>
        public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }
        public byte[] data
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (KeyValuePair<string, object> f in fields)
                    parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value as string ?? Convert.ToBase64String((byte[])f.Value)));
                return System.Text.Encoding.UTF8.GetBytes(string.Join("&", parts));
            }
        }
    }

    /// <summary>Real HTTP (and file://) loading. A frame does not begin while a request is still in flight,
    /// so a request made in one frame is done by the next.</summary>
    public sealed partial class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private static readonly List<Task> pending = new List<Task>();
        private readonly Task task;
        private byte[] body = new byte[0];
        private Texture2D tex;

        public string url { get; private set; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Progress is only ever 0 or 1 here, with no fractions in between as in Unity.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public float uploadProgress { get { return isDone ? 1 : 0; } }
        public byte[] bytes { get { Wait(); return body; } }
        public string text { get { Wait(); return System.Text.Encoding.UTF8.GetString(body); } }
        public Texture2D texture { get { Wait(); if (tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(body); } return tex; } }
        /// <summary>
        /// This always returns a new empty clip, and the downloaded body is never decoded as audio.
        /// </summary>
        public AudioClip audioClip { get { return new AudioClip(); } }

        public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }) { }
        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDict(headers)) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Fetch(url, postData, headers);
            lock (pending) pending.Add(task);
        }
        private static Dictionary<string, string> ToDict(Hashtable h)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (h != null) foreach (DictionaryEntry e in h) d[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
            return d;
        }

        private async Task Fetch(string u, byte[] post, Dictionary<string, string> headers)
        {
            try
            {
                if (u.StartsWith("file://"))
                {
                    // file:///tmp/x and file:////tmp/x both name /tmp/x
                    string path = "/" + u.Substring("file://".Length).TrimStart('/');
                    if (File.Exists(path)) body = await File.ReadAllBytesAsync(path).ConfigureAwait(false);
                    else error = "Couldn't open file " + path;
                    return;
                }
                HttpRequestMessage req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, u);
                string contentType = "application/x-www-form-urlencoded";
                if (post != null) req.Content = new ByteArrayContent(post);
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                        else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                if (req.Content != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
                {
                    body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    Dictionary<string, string> rh = new Dictionary<string, string>();
                    rh["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
                    foreach (KeyValuePair<string, IEnumerable<string>> h in res.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    foreach (KeyValuePair<string, IEnumerable<string>> h in res.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    responseHeaders = rh;
                    if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
        private void Wait() { try { task.Wait(); } catch (AggregateException) { } }

        /// <summary>Waits for every request in flight; the engine loop calls it before each frame.</summary>
        public static void WaitPending()
        {
            Task[] all;
            lock (pending) { all = pending.ToArray(); pending.Clear(); }
            try { Task.WaitAll(all, TimeSpan.FromSeconds(35)); } catch (AggregateException) { }
        }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
        public void LoadImageIntoTexture(Texture2D t) { t.LoadImage(bytes); }
        /// <summary>
        /// Dispose does nothing here, while Unity's aborts a request still in progress.
        /// </summary>
        public void Dispose() { }
    }
}
