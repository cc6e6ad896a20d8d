// Stand-in for the Unity engine's asset and built-in component types (plain replacement; draws nothing).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            floats = new Dictionary<string, float>(source.floats);
            vectors = new Dictionary<string, Vector4>(source.vectors);
        }
        internal override Object CloneAsset() { return new Material(this) { name = name + "(Clone)" }; }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }
        public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
        public void SetVector(string propertyName, Vector4 value) { vectors[propertyName] = value; }
        public Vector4 GetVector(string propertyName) { Vector4 v; return vectors.TryGetValue(propertyName, out v) ? v : Vector4.zero; }
        public bool HasProperty(string propertyName)
        {
            return colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName)
                || floats.ContainsKey(propertyName) || vectors.ContainsKey(propertyName);
        }
    }

    public class Texture : Object
    {
        protected int w = 2, h = 2;
        protected Texture() { }
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { w = width; h = height; }
        public bool LoadImage(byte[] data) { return data != null; }
        public void Apply() { }
        public void SetPixel(int x, int y, Color color) { }
        public Color GetPixel(int x, int y) { return Color.white; }
    }

    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get { return 0; } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
    }

    public class Font : Object { }

    public class Renderer : Component
    {
        [SerializeField] bool on = true;
        [SerializeField] Material[] mats = new Material[1];
        bool instanced;

        public bool enabled { get { return on; } set { on = value; } }
        public bool isVisible { get { return on && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial
        {
            get
            {
                if (mats.Length == 0) return null;
                if (mats[0] == null) mats[0] = new Material { name = "Default-Material" };
                return mats[0];
            }
            set
            {
                if (mats.Length == 0) mats = new Material[1];
                mats[0] = value;
                instanced = false;
            }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
        }
        public Material material
        {
            get { Instance(); return mats.Length > 0 ? mats[0] : null; }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { Instance(); return (Material[])mats.Clone(); }
            set { sharedMaterials = value; instanced = true; }
        }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            if (mats.Length == 0) mats = new Material[1];
            for (int i = 0; i < mats.Length; i++)
                mats[i] = mats[i] == null ? new Material { name = "Default-Material (Instance)" }
                    : new Material(mats[i]) { name = mats[i].name + " (Instance)" };
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        [SerializeField] float dur = 1f;
        [SerializeField] float lifetime = 1f;
        [SerializeField] bool looping;
        [SerializeField] bool playAwake;
        bool playing;
        double playStart;

        public float duration { get { return dur; } set { dur = value; } }
        public float startLifetime { get { return lifetime; } set { lifetime = value; } }
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float emissionRate { get; set; } = 10f;
        public bool loop { get { return looping; } set { looping = value; } }
        public bool playOnAwake { get { return playAwake; } set { playAwake = value; } }
        public float time { get { return playing ? (float)(Time.timeD - playStart) : 0f; } }
        public int particleCount { get { return 0; } }
        public bool isPlaying { get { return playing && (looping || Time.timeD - playStart < dur); } }
        public bool isStopped { get { return !isPlaying; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var p in Systems(withChildren)) { p.playing = true; p.playStart = Time.timeD; }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) p.playing = false; }
        public void Pause() { Stop(true); }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        public void Simulate(float t) { }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren)
        {
            foreach (var p in Systems(withChildren)) if (p.isPlaying) return true;
            return false;
        }
        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        [SerializeField] float size = 5f;
        [SerializeField] float fov = 60f;
        [SerializeField] bool ortho;
        [SerializeField] Color background = new Color(0.19f, 0.3f, 0.47f, 0f);
        [SerializeField] float camDepth;
        [SerializeField] int mask = -1;

        public float orthographicSize { get { return size; } set { size = value; } }
        public float fieldOfView { get { return fov; } set { fov = value; } }
        public bool orthographic { get { return ortho; } set { ortho = value; } }
        public Color backgroundColor { get { return background; } set { background = value; } }
        public float depth { get { return camDepth; } set { camDepth = value; } }
        public int cullingMask { get { return mask; } set { mask = value; } }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToViewportPoint(Vector3 p) { return p; }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return p; }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return p; }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return p; }

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var go in Scene.objects)
                {
                    if (go.destroyed || !go.activeInHierarchy) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam == null || !cam.enabled) continue;
                    if (go.CompareTag("MainCamera")) return cam;
                    if (first == null) first = cam;
                }
                return first;
            }
        }
        public static Camera current { get { return main; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<string> calls = new List<string>();
        public float speed { get; set; } = 1f;

        public void SetTrigger(string name) { parameters[name] = true; calls.Add("SetTrigger " + name); }
        public void ResetTrigger(string name) { parameters.Remove(name); calls.Add("ResetTrigger " + name); }
        public void SetBool(string name, bool value) { parameters[name] = value; calls.Add("SetBool " + name + " " + value); }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; calls.Add("SetInteger " + name + " " + value); }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; calls.Add("SetFloat " + name + " " + value); }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void Play(string stateName) { calls.Add("Play " + stateName); }
        public void Play(string stateName, int layer) { Play(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] float vol = 1f;
        [SerializeField] AudioClip audioClip;
        [SerializeField] bool looping;

        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        public AudioClip clip { get { return audioClip; } set { audioClip = value; } }
        public bool loop { get { return looping; } set { looping = value; } }
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        public float time { get; set; }
        public bool isPlaying { get { return false; } }

        public void Play() { }
        public void Play(ulong delay) { }
        public void Stop() { }
        public void Pause() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Collider : Component
    {
        [SerializeField] bool on = true;
        [SerializeField] bool trigger;
        public bool enabled { get { return on; } set { on = value; } }
        public bool isTrigger { get { return trigger; } set { trigger = value; } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 boxCenter;
        [SerializeField] Vector3 boxSize = Vector3.one;
        public Vector3 center { get { return boxCenter; } set { boxCenter = value; } }
        public Vector3 size { get { return boxSize; } set { boxSize = value; } }
    }
}
