// Stand-in for the Unity engine's asset and built-in component types (plain replacement; draws nothing).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }
        internal override Object CloneAsset() => new Material(this) { name = name + "(Clone)" };

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
        /// <summary>
        /// Ignores both arguments, while Unity assigns the texture to the material property.
        /// </summary>
        public void SetTexture(string propertyName, Texture value) { }
    }

    public class Texture : Object
    {
        protected Texture() { }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Private here, so no texture can be made; Unity's Texture2D has public constructors
        /// taking a size.
        /// </summary>
        Texture2D() { }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string name, byte[] data) { this.name = name; bytes = data; }
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public byte[] bytes { get; private set; }
        public override string ToString() => text;
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] mats = new Material[1];
        bool instanced;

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
        public Material material
        {
            get { Instance(); return mats.Length > 0 ? mats[0] : null; }
            set { sharedMaterial = value; instanced = true; }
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
        /// <summary>
        /// Does nothing; Unity removes the system's live particles.
        /// </summary>
        public void Clear() { }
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
        /// <summary>
        /// Always the fixed Screen ratio, 1280 / 720, about 1.78; Unity uses the camera's own pixel
        /// rectangle.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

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

    // Plays nothing.
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Behaviour
    {
        [field: SerializeField] public float volume { get; set; } = 1f;
    }

    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }
}
