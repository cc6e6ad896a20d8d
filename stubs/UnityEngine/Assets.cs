// Stand-in for the Unity engine's asset and built-in component types (plain replacement; draws nothing).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            floats = new Dictionary<string, float>(source.floats);
        }
        internal override Object CloneAsset() => new Material(this) { name = name + "(Clone)" };

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var f) ? f : 0f;
        public bool HasProperty(string propertyName) => true;
    }

    public class Texture : Object
    {
        protected Texture() { }
        [field: SerializeField] public virtual int width { get; set; } = 2;
        [field: SerializeField] public virtual int height { get; set; } = 2;
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] data) => data != null;
        public void Apply() { }
    }

    public class TextAsset : Object
    {
        public TextAsset() { bytes = new byte[0]; }
        internal TextAsset(string name, byte[] data) { this.name = name; bytes = data; }
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public byte[] bytes { get; private set; }
        public override string ToString() => text;
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] mats = new Material[1];
        bool instanced;

        [field: SerializeField] public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        // sharedMaterial is shared with clones; material makes this renderer's own copy on first use.
        public Material sharedMaterial
        {
            get
            {
                if (mats.Length == 0) return null;
                return mats[0] ?? (mats[0] = new Material { name = "Default-Material" });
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
            get => (Material[])mats.Clone();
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
        bool playing;
        double playStart;

        [field: SerializeField] public float duration { get; set; } = 1f;
        [field: SerializeField] public float startLifetime { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        public bool isPlaying => playing && (loop || Time.timeD - playStart < duration);

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var p in Systems(withChildren)) { p.playing = true; p.playStart = Time.timeD; }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) p.playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren)
        {
            foreach (var p in Systems(withChildren)) if (p.isPlaying) return true;
            return false;
        }
        ParticleSystem[] Systems(bool withChildren) =>
            withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }

    public class Camera : Behaviour
    {
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;
        [field: SerializeField] public float fieldOfView { get; set; } = 60f;
        [field: SerializeField] public bool orthographic { get; set; }
        [field: SerializeField] public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        [field: SerializeField] public float depth { get; set; }
        [field: SerializeField] public int cullingMask { get; set; } = -1;
        public float aspect => (float)Screen.width / Screen.height;

        // Nothing is projected: screen and world points are the same.
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToViewportPoint(Vector3 p) => p;
        public Vector3 ViewportToWorldPoint(Vector3 p) => p;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var go in Scene.objects)
                {
                    var cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (cam == null || !cam.enabled) continue;
                    if (go.CompareTag("MainCamera")) return cam;
                    if (first == null) first = cam;
                }
                return first;
            }
        }
    }

    // Records what it is told; plays nothing.
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<string> calls = new List<string>();

        public void SetTrigger(string name) { parameters[name] = true; calls.Add("SetTrigger " + name); }
        public void SetBool(string name, bool value) { parameters[name] = value; calls.Add("SetBool " + name + " " + value); }
        public void SetInteger(string name, int value) { parameters[name] = value; calls.Add("SetInteger " + name + " " + value); }
        public void SetFloat(string name, float value) { parameters[name] = value; calls.Add("SetFloat " + name + " " + value); }
        public void Play(string stateName) { calls.Add("Play " + stateName); }
        public void Play(string stateName, int layer, float normalizedTime = 0f) { Play(stateName); }
    }

    public class AudioSource : Behaviour
    {
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool isPlaying => false;
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
    }
}
