// Stand-in for the Unity engine's built-in components: renderers, colliders, rigid bodies,
// cameras, GUI elements, text meshes, animations, audio and particles. Nothing is drawn or heard
// and nothing moves by physics: each keeps its values, and timed ones (animations, sounds) run
// their length on the frame clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        private Material mat;
        private Material[] mats, own;
        public bool enabled = true;
        public bool castShadows, receiveShadows;
        public int sortingOrder;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material material { get { Material m = sharedMaterial; return materials[0]; } set { sharedMaterial = value; } }
        public Material sharedMaterial
        {
            get { if (mat == null) { mat = new Material(Shader.Find("Diffuse")); mats = new[] { mat }; } return mat; }
            // as in the engine, only the first of the materials is replaced
            set { mat = value; if (mats == null || mats.Length == 0) mats = new[] { value }; else mats[0] = value; }
        }
        // as in the engine, the first read gives this renderer its own copies (a copied renderer's
        // arrays are new ones, so a copy of a prefab makes its own too)
        public Material[] materials
        {
            get { if (own != sharedMaterials) sharedMaterials = own = Array.ConvertAll(mats, m => m == null ? null : new Material(m)); return mats; }
            set { sharedMaterials = value; }
        }
        public Material[] sharedMaterials
        {
            get { if (mats == null) { Material m = sharedMaterial; } return mats; }
            set { mats = value; mat = value != null && value.Length > 0 ? value[0] : null; }
        }
        /// <summary>
        /// The box is centred on the position and sized by the scale, where Unity fits it to what
        /// is drawn.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public partial class MeshRenderer : Renderer { }
    public partial class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public partial class LineRenderer : Renderer { }

    public partial class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
    }

    public partial class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// The box is centred on the position and sized by the scale, where Unity fits it to the
        /// collider's shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public partial class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z))); }
        }
    }
    public partial class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; float d = 2 * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d)); }
        }
    }
    public partial class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2; }
    public partial class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
        public override Bounds bounds
        {
            get
            {
                if (sharedMesh == null || sharedMesh.vertexCount == 0) return base.bounds;
                sharedMesh.RecalculateBounds();
                Bounds b = sharedMesh.bounds;
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
            }
        }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
        public RigidbodyConstraints constraints;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                // The force changes the velocity at once, scaled by this frame's deltaTime, and
                // nothing moves the body by its velocity; Unity applies forces at the next physics
                // step.
                case ForceMode.Force: velocity += f * (Time.deltaTime / mass); break;
                case ForceMode.Acceleration: velocity += f * Time.deltaTime; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                default: velocity += f; break;
            }
        }
        /// <summary>
        /// Mass alone divides the torque, and the mode is ignored, where Unity uses the inertia
        /// tensor and the mode.
        /// </summary>
        public void AddTorque(Vector3 t) { angularVelocity += t / mass; }
        public void AddTorque(Vector3 t, ForceMode mode) { angularVelocity += t / mass; }
        public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
        public bool IsSleeping() { return velocity.sqrMagnitude == 0; }
    }

    public partial class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Vector3 relativeVelocity;
        public Collision(Collider other) { collider = other; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public partial class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, orthographicSize = 5, aspect = (float)Screen.width / Screen.height;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor;
        public CameraClearFlags clearFlags;
        public Rect rect = new Rect(0, 0, 1, 1);
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) continue;
                    if (c.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                // With no enabled camera tagged MainCamera this falls back to the first enabled
                // one, where Unity gives null.
                return first;
            }
        }
        public static Camera[] allCameras { get { return Array.FindAll(Object.FindObjectsOfType<Camera>(), c => c.enabled); } }

        private float HalfH(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfH(l.z);
            if (h == 0) h = 1e-6f;
            // The projection uses the whole screen and its ratio, ignoring rect and the aspect
            // field, where Unity uses the camera's viewport and aspect.
            float a = (float)Screen.width / Screen.height;
            return new Vector3((l.x / (h * a) + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float h = HalfH(s.z), a = (float)Screen.width / Screen.height;
            Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * h * a, (s.y / Screen.height * 2 - 1) * h, s.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Ray r;
            if (orthographic) r = new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
            else r = new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1)) - transform.position);
            r.screenPoint = s;
            return r;
        }
        public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }
        public void Render() { }
    }

    /// <summary>Finds the GUI element on top at a screen point.</summary>
    public partial class GUILayer : Behaviour
    {
        public GUIElement HitTest(Vector3 screenPosition)
        {
            // a press the start aimed at a scene object meets that object, not a GUI element
            if (Input.pointed != null && screenPosition == Input.mousePosition) return null;
            GUIElement best = null;
            foreach (GUIElement e in Object.FindObjectsOfType<GUIElement>())
                if (e.enabled && e.HitTest(screenPosition) && (best == null || e.transform.position.z >= best.transform.position.z)) best = e;
            return best;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public partial class GUIElement : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        /// <summary>The element's rectangle on the screen.</summary>
        public virtual Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            return new Rect(p.x * Screen.width - s.x * Screen.width / 2, p.y * Screen.height - s.y * Screen.height / 2, s.x * Screen.width, s.y * Screen.height);
        }
        public Rect GetScreenRect(Camera c) { return GetScreenRect(); }
        // where the element's rectangle is, shown or not; GUILayer.HitTest takes the shown ones
        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
        public bool HitTest(Vector3 screenPosition, Camera c) { return HitTest(screenPosition); }
    }

    public partial class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;
        public RectOffset border = new RectOffset();
        public override Rect GetScreenRect()
        {
            Rect r = base.GetScreenRect();
            return new Rect(r.x + pixelInset.x, r.y + pixelInset.y, r.width + pixelInset.width, r.height + pixelInset.height)
                .Normalized();
        }
    }

    public partial class RectOffset { public int left, right, top, bottom; }

    internal static partial class RectExt
    {
        // a rectangle made from a centre-based scale and an inset, with a width that may be negative
        internal static Rect Normalized(this Rect r)
        {
            if (r.width < 0) { r.x += r.width; r.width = -r.width; }
            if (r.height < 0) { r.y += r.height; r.height = -r.height; }
            return r;
        }
    }

    public partial class GUIText : GUIElement
    {
        public string text = "";
        public Font font;
        public Material material;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public Vector2 pixelOffset;
        public int fontSize;
        public FontStyle fontStyle;
        public float lineSpacing = 1, tabSize = 4;
        public bool richText = true;
        // text is measured at half its font size a character, as no font is drawn
        public override Rect GetScreenRect()
        {
            int size = fontSize > 0 ? fontSize : 16;
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.Length);
            float w = Math.Max(1, longest) * size * 0.5f, h = lines.Length * size;
            Vector3 p = transform.position;
            float x = p.x * Screen.width + pixelOffset.x, y = p.y * Screen.height + pixelOffset.y;
            int col = (int)anchor % 3, row = (int)anchor / 3;
            x -= col * w / 2; y -= (2 - row) * h / 2;
            return new Rect(x, y, w, h);
        }
    }

    public partial class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1, offsetZ, lineSpacing = 1;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public FontStyle fontStyle;
        public bool richText = true;
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public sealed partial class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        public float frameRate = 30;
    }

    public sealed partial class AnimationState
    {
        internal float startTime;
        public string name;
        public AnimationClip clip;
        public int layer;
        public float speed = 1, weight = 1;
        public bool enabled;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public float length { get { return clip != null ? clip.length : 1f; } }
        public float time { get { return enabled ? (Time.time - startTime) * speed : 0; } set { startTime = Time.time - value / (speed == 0 ? 1 : speed); } }
        public float normalizedTime { get { return time / length; } set { time = value * length; } }
        public void AddMixingTransform(Transform t) { }
        internal bool Running(WrapMode owner)
        {
            WrapMode m = wrapMode == WrapMode.Default ? owner : wrapMode;
            return enabled && (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever || time < length);
        }
    }

    public partial class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool playAutomatically = true, animatePhysics;

        // a clip the prefab would have held is a blank one of one second
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // Unity gives null for a name it holds no clip for.
                if (!states.TryGetValue(name, out s))
                {
                    AnimationClip c = new AnimationClip { name = name };
                    s = new AnimationState { name = name, clip = c };
                    states[name] = s;
                }
                return s;
            }
        }
        public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
        public void RemoveClip(string name) { states.Remove(name); }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { return this[name].clip; }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
        public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.Running(wrapMode)) return true; return false; } }
        public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.Running(wrapMode); }
        public bool Play() { return Play(clip != null ? clip.name : "default", PlayMode.StopSameLayer); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = this[name];
            foreach (AnimationState o in states.Values)
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
            s.enabled = true; s.startTime = Time.time;
            // True even for a name with no clip, where Unity returns false.
            return true;
        }
        /// <summary>
        /// The fade time is ignored: the clip starts at once with no blending, where Unity fades
        /// over that time.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fade) { Play(name); }
        public void CrossFade(string name, float fade, PlayMode mode) { Play(name, mode); }
        /// <summary>
        /// The clip starts at once instead of waiting for the others to end, as Unity does.
        /// </summary>
        public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
        public AnimationState PlayQueued(string name, QueueMode q) { Play(name); return this[name]; }
        public AnimationState PlayQueued(string name, QueueMode q, PlayMode m) { Play(name, m); return this[name]; }
        public void Blend(string name) { this[name].enabled = true; }
        public void Blend(string name, float w) { this[name].enabled = true; }
        public void Blend(string name, float w, float f) { this[name].enabled = true; }
        public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
        public void Stop(string name) { this[name].enabled = false; }
        public void Sample() { }
    }

    public partial class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    public partial class AudioSource : Behaviour
    {
        private float playStart = -1;
        public AudioClip clip;
        public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500;
        public bool loop, mute, playOnAwake = true;
        /// <summary>The clips started as one-shots, newest last.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public bool isPlaying
        {
            get { return playStart >= 0 && clip != null && (loop || Time.time - playStart < clip.length); }
        }
        public float time { get { return playStart < 0 ? 0 : Time.time - playStart; } }
        public void Play() { playStart = Time.time; }
        /// <summary>
        /// The delay is ignored, and the clip starts at once.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { playStart = -1; }
        /// <summary>
        /// Pausing forgets the position as Stop does, so time reads 0 and Play starts over, where
        /// Unity resumes from the paused point.
        /// </summary>
        public void Pause() { playStart = -1; }
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
        public void PlayOneShot(AudioClip c, float v) { oneShots.Add(c); }
        /// <summary>
        /// Does nothing, where Unity makes a temporary object that plays the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
    }

    public partial class ParticleSystem : Component
    {
        private float playStart = -1;
        public float duration = 1, startDelay, startLifetime = 1, startSpeed = 1, startSize = 1, playbackSpeed = 1;
        public bool loop, playOnAwake = true, enableEmission = true;
        public Color startColor = Color.white;
        public int particleCount { get; private set; }
        public bool isPlaying { get { return playStart >= 0 && (loop || Time.time - playStart < duration + startLifetime); } }
        public bool isStopped { get { return !isPlaying; } }
        public bool IsAlive() { return isPlaying; }
        public bool IsAlive(bool withChildren) { return isPlaying; }
        public void Play() { playStart = Time.time; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { playStart = -1; }
        public void Stop(bool withChildren) { Stop(); }
        /// <summary>
        /// Pausing clears the play state as Stop does, where Unity keeps it.
        /// </summary>
        public void Pause() { playStart = -1; }
        public void Clear() { particleCount = 0; }
        /// <summary>
        /// Emit only counts here; particles never expire, so the count grows until Clear, where
        /// Unity's particles die after their lifetime.
        /// </summary>
        public void Emit(int count) { particleCount += count; }
        public void Simulate(float t) { }
    }

    public enum LightType { Spot, Directional, Point }
    public partial class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1, range = 10;
        public LightType type = LightType.Point;
    }

    public static partial class Graphics
    {
        // nothing is drawn: the calls are counted
        public static int drawCalls;
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { drawCalls++; }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { drawCalls++; }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material m, int layer) { drawCalls++; }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Stand-in for the engine's UI namespace, which the scripts name and do not use.</summary>
    public partial class Graphic : UnityEngine.Behaviour { }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Stand-in for the engine's social platform namespace, which the scripts name and do not use.</summary>
    public interface ISocialPlatform { }
}
