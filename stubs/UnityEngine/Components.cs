// Stand-in for the Unity engine, written from the calls the program makes: engine components kept as plain state (camera, canvas, audio, animator, particles, renderers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get => mat ??= new Material(Shader.Find("Standard")); set => mat = value; }
        /// <summary>
        /// Here sharedMaterial is the same object as material, and assigning either one replaces
        /// it. In Unity, reading material gives this renderer its own copy of the shared material.
        /// </summary>
        public Material sharedMaterial { get => material; set => mat = value; }
        /// <summary>
        /// Only one material is kept. The getter returns a one-element array, and the setter keeps
        /// element 0, or null for a null or empty array. In Unity a renderer holds one material per
        /// submesh.
        /// </summary>
        public Material[] materials { get => new[] { material }; set => mat = value != null && value.Length > 0 ? value[0] : null; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        /// <summary>
        /// Here visibility only means enabled and active in the hierarchy. Unity reports whether a
        /// camera actually renders the renderer.
        /// </summary>
        public bool isVisible => enabled && go != null && go.activeInHierarchy;
    }
    public class MeshRenderer : Renderer { }
    public sealed class MeshFilter : Component { public Mesh mesh { get; set; } public Mesh sharedMesh { get => mesh; set => mesh = value; } }
    public sealed class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; public bool flipX { get; set; } public bool flipY { get; set; } public Vector2 size { get; set; } }
    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        /// <summary>
        /// Does nothing in this stub; in Unity it erases the trail's points.
        /// </summary>
        public void Clear() { }
    }
    public sealed class LineRenderer : Renderer
    {
        Vector3[] pts = new Vector3[0];
        public int positionCount { get => pts.Length; set => Array.Resize(ref pts, value); }
        public void SetPosition(int i, Vector3 p) => pts[i] = p;
        public Vector3 GetPosition(int i) => pts[i];
        public void SetPositions(Vector3[] p) { pts = (Vector3[])p.Clone(); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public sealed class Camera : Behaviour
    {
        static GameObject hidden;
        // The main camera: the first active one tagged MainCamera, else a hidden one outside the scene.
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.Walk(true))
                    if (g.CompareTag("MainCamera") && g.FindComp(typeof(Camera)) is Camera c && c.enabledFlag) return c;
                if (hidden == null) { hidden = new GameObject("Main Camera", false, false) { tag = "MainCamera" }; hidden.AddComponent<Camera>(); }
                return (Camera)hidden.FindComp(typeof(Camera));
            }
        }
        public static Camera current => main;
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>();
        internal static void Reset() => hidden = null;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Math.Max(1, Screen.height);
        /// <summary>
        /// Screen and world points are treated as the same space, so both conversions return the
        /// point unchanged. Unity projects the point through the camera's position and projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        /// <summary>
        /// Viewport values are screen pixels divided by Screen.width and Screen.height, each
        /// floored at 1. For example, x 480 on a 960-wide screen gives 0.5. The camera's rect and
        /// position play no part.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(p.x / Math.Max(1, Screen.width), p.y / Math.Max(1, Screen.height), p.z);
        public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) => WorldToViewportPoint(p);
        public Vector3 ViewportToScreenPoint(Vector3 p) => ViewportToWorldPoint(p);
        /// <summary>
        /// Renders nothing here.
        /// </summary>
        public void Render() { }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public bool pixelPerfect { get; set; }
        public bool isRootCanvas => go.tr.parentT == null || go.tr.parentT.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas { get { Canvas r = this; for (var t = go.tr.parentT; t != null; t = t.parentT) if (t.go.FindComp(typeof(Canvas)) is Canvas c) r = c; return r; } }
        /// <summary>
        /// Does nothing here; Unity rebuilds pending canvas layouts and graphics.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        float a = 1f;
        public Color color { get; set; } = Color.white;
        public bool cull { get; set; }
        public void SetAlpha(float alpha) => a = alpha;
        public float GetAlpha() => a;
        public void SetColor(Color c) => color = c;
        public Color GetColor() => color;
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing, paused;
        double startedAt;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public float time { get => playing ? (float)(Time.ut - startedAt) : 0f; set => startedAt = Time.ut - value; }
        // Playing until stopped, or until the clip's length has passed when not looping.
        public bool isPlaying => playing && !paused && (loop || (clip != null && Time.ut - startedAt < clip.length));
        public void Play() { playing = true; paused = false; startedAt = Time.ut; }
        /// <summary>
        /// The delay argument is ignored and playback starts at once; in Unity it is a delay
        /// counted in samples.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { Play(); startedAt += delay; }
        /// <summary>
        /// PlayOneShot and PlayClipAtPoint do nothing in this stub, while Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { playing = false; paused = false; }
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float normTime;
        public bool IsName(string name) => Animator.StringToHash(name) == hash;
        public int shortNameHash => hash;
        public int fullPathHash => hash;
        public float normalizedTime => normTime;
        /// <summary>
        /// length, loop and speed are fixed values here; Unity reads them from the current state.
        /// </summary>
        public float length => 1f;
        public bool loop => false;
        public float speed => 1f;
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, object> pars = new Dictionary<int, object>();
        int state; float stateTime;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public bool isInitialized => true;
        public string currentState { get; private set; }
        public static int StringToHash(string name)
        {
            unchecked { int h = (int)2166136261; foreach (char c in name ?? "") h = (h ^ c) * 16777619; return h; }
        }
        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        /// <summary>
        /// The layer is ignored, and one state is shared by all layers.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; state = StringToHash(stateName); stateTime = Math.Max(0, normalizedTime); }
        public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, 0f);
        public void Play(int stateNameHash, int layer, float normalizedTime) { state = stateNameHash; stateTime = Math.Max(0, normalizedTime); }
        /// <summary>
        /// The duration is ignored, so the state switches at once with none of Unity's blending.
        /// </summary>
        public void CrossFade(string stateName, float duration) => Play(stateName);
        public void CrossFade(string stateName, float duration, int layer) => Play(stateName, layer);
        public void CrossFadeInFixedTime(string stateName, float duration) => Play(stateName);
        /// <summary>
        /// layerIndex is ignored, and the returned info reflects the single stored state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { hash = state, normTime = stateTime };
        public void SetBool(string name, bool v) => pars[StringToHash(name)] = v;
        public void SetBool(int id, bool v) => pars[id] = v;
        public bool GetBool(string name) => pars.TryGetValue(StringToHash(name), out var v) && v is bool b && b;
        public bool GetBool(int id) => pars.TryGetValue(id, out var v) && v is bool b && b;
        public void SetInteger(string name, int v) => pars[StringToHash(name)] = v;
        public void SetInteger(int id, int v) => pars[id] = v;
        public int GetInteger(string name) => pars.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0;
        public int GetInteger(int id) => pars.TryGetValue(id, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float v) => pars[StringToHash(name)] = v;
        public void SetFloat(int id, float v) => pars[id] = v;
        public float GetFloat(string name) => pars.TryGetValue(StringToHash(name), out var v) && v is float f ? f : 0f;
        public float GetFloat(int id) => pars.TryGetValue(id, out var v) && v is float f ? f : 0f;
        /// <summary>
        /// A trigger stays set until ResetTrigger or Rebind, because no transition consumes it as
        /// in Unity. Triggers share the dictionary with the other parameters, so a SetBool with the
        /// same id replaces the trigger.
        /// </summary>
        public void SetTrigger(string name) => pars[StringToHash(name)] = "trigger";
        public void SetTrigger(int id) => pars[id] = "trigger";
        public void ResetTrigger(string name) => pars.Remove(StringToHash(name));
        public void ResetTrigger(int id) => pars.Remove(id);
        public bool IsTriggerSet(string name) => pars.TryGetValue(StringToHash(name), out var v) && (v as string) == "trigger";
        public void Rebind() { pars.Clear(); state = 0; currentState = null; }
        /// <summary>
        /// normalizedTime grows by deltaTime times speed, with no clip length to divide by. For
        /// example, 0.5 s at speed 2 adds 1.0, a whole cycle by Unity's measure.
        /// </summary>
        public void Update(float deltaTime) => stateTime += deltaTime * speed;
    }

    public sealed class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animation) { isPlaying = true; return true; }
        public void Stop() => isPlaying = false;
        public void Stop(string name) => isPlaying = false;
        /// <summary>
        /// The name is ignored; the answer is the single playing flag.
        /// </summary>
        public bool IsPlaying(string name) => isPlaying;
        /// <summary>
        /// Enumerates nothing, whereas Unity yields one AnimationState per clip.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator() => Enumerable.Empty<object>().GetEnumerator();
    }

    public sealed class ParticleSystem : Component
    {
        bool playing, paused;
        public bool isPlaying => playing && !paused;
        public bool isPaused => paused;
        public bool isStopped => !playing;
        public bool isEmitting => playing && !paused;
        public float time { get; set; }
        /// <summary>
        /// No particles are simulated: the count is always zero, and Clear, Simulate and Emit do
        /// nothing.
        /// </summary>
        public int particleCount => 0;
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; paused = false; if (withChildren) foreach (var p in Kids()) p.Play(false); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; paused = false; if (withChildren) foreach (var p in Kids()) p.Stop(false); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop(withChildren);
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { if (playing) paused = true; if (withChildren) foreach (var p in Kids()) p.Pause(false); }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren) { }
        public void Emit(int count) { }
        /// <summary>
        /// IsAlive follows only the playing flag; in Unity it stays true after Stop while particles
        /// remain.
        /// </summary>
        public bool IsAlive() => playing;
        public bool IsAlive(bool withChildren) => playing;
        IEnumerable<ParticleSystem> Kids() => go.GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this);
    }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public sealed class TextMesh : Component
    {
        string t = "";
        public string text { get => t; set => t = value ?? ""; }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
        public Font font { get; set; }
        public bool richText { get; set; } = true;
    }
}
