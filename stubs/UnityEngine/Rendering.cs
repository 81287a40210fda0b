// Stands in for UnityEngine's rendering types: renderers, materials, textures, sprites, fonts, cameras, lights,
// particle systems, text meshes, gizmos, render settings and CanvasGroup. They hold state only: nothing is drawn,
// particles are not simulated. A renderer with no material gets a blank one; it is visible while its position
// lies in an enabled camera's view. Host part: the parameterless Material constructor.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored in this stub; Unity's Texture2D keeps them and reports them
        /// through its width and height properties.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        /// <summary>
        /// Keywords are not stored in this stub, while Unity keeps them on the material, where
        /// IsKeywordEnabled reports them.
        /// </summary>
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
    }

    public class Renderer : Component
    {
        // The materials this renderer instanced itself; not copied by Instantiate, so a copy instances its own on
        // first access, as Unity does.
        [NonSerialized] Material[] owned;
        Material[] shared;

        public bool enabled { get; set; } = true;
        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.Sees(transform.position)) return true;
                return false;
            }
        }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;

        public Material[] sharedMaterials
        {
            get => shared == null ? new Material[0] : (Material[])shared.Clone();
            set { shared = (Material[])value.Clone(); owned = null; }
        }
        public Material[] materials
        {
            get
            {
                if (owned == null || owned != shared)
                {
                    if (shared == null || shared.Length == 0) shared = new Material[] { new Material() };
                    owned = new Material[shared.Length];
                    for (int i = 0; i < owned.Length; i++) owned[i] = shared[i] != null ? new Material(shared[i]) : new Material();
                    shared = owned;
                }
                return (Material[])owned.Clone();
            }
            set => sharedMaterials = value;
        }
        public Material material
        {
            get => materials[0];
            set
            {
                Material[] m = shared == null || shared.Length == 0 ? new Material[1] : (Material[])shared.Clone();
                m[0] = value;
                sharedMaterials = m;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public TextAnchor anchor { get; set; }
        public float characterSize { get; set; } = 1f;
        public int fontSize { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Clip planes are fixed at Unity's defaults of 0.3 and 1000 here; Unity lets each camera
        /// set nearClipPlane and farClipPlane.
        /// </summary>
        const float near = 0.3f, far = 1000f;
        /// <summary>
        /// Aspect always comes from the full screen in this stub; Unity's camera aspect follows its
        /// viewport rect and can also be set.
        /// </summary>
        static float aspect => (float)Screen.width / Screen.height;
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // Camera-space direction through a screen point, at depth 1 (pinhole model).
        Vector3 Local(Vector3 p)
        {
            float ty = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3((2f * p.x / Screen.width - 1f) * ty * aspect, (2f * p.y / Screen.height - 1f) * ty, 1f);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = transform.rotation * Local(position);
            return new Ray(transform.position + d * near, d);
        }
        internal bool Sees(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float ty = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * l.z;
            return l.z >= near && l.z <= far && Math.Abs(l.y) <= ty && Math.Abs(l.x) <= ty * aspect;
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (Local(position) * position.z);
    }

    public class ParticleSystem : Component
    {
        bool playing;
        Color startColor = Color.white;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public MainModule main => new MainModule(this);

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Tree(withChildren)) p.playing = true; }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Tree(withChildren)) p.playing = false; }
        ParticleSystem[] Tree(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => new MinMaxGradient(ps.startColor); set => ps.startColor = value.color; }
        }

        /// <summary>
        /// Unlike Unity's MinMaxGradient, this one has no implicit conversion from Color, so a
        /// Color must be wrapped with the constructor.
        /// </summary>
        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }
            public Color color { get; set; }
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public static class RenderSettings
    {
        static RenderSettings() { Host.onReset += Clear; }
        static void Clear() { ambientSkyColor = ambientEquatorColor = ambientGroundColor = fogColor = default; }
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
        public static Color fogColor { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1f;
        public float alpha { get => a; set => a = Mathf.Clamp01(value); }
    }
}
