// Stand-in for the Unity engine's renderers, materials, textures, sprites and lights (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        // One Shader per name, as Unity returns the same shader asset each time.
        public static Shader Find(string name)
        {
            // Any name gives a shader here, and the same one on each call, whereas Unity's
            // Shader.Find returns null for a shader it cannot find.
            if (!s_Shaders.TryGetValue(name, out Shader s))
            {
                s = new Shader { name = name };
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        // Unset properties read as zero / null, as for a property the shader lacks.
        public void SetColor(string name, Color value) => m_Colors[name] = value;
        public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : default;
        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out float f) ? f : 0f;
        public void SetTexture(string name, Texture value) => m_Textures[name] = value;

        // The values set on this material, by property name, for the host's inspector dump.
        public IEnumerable<(string, object)> values => m_Floats.Select(p => (p.Key, (object)p.Value))
            .Concat(m_Colors.Select(p => (p.Key, (object)p.Value))).Concat(m_Textures.Select(p => (p.Key, (object)p.Value)));
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Holds only its size, with no pixel data, unlike Unity's Texture2D.
        /// </summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // pivot is normalised (0..1) within rect, as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };

        // Local bounds in world units, pivot at the origin.
        public Bounds bounds => new Bounds(
            new Vector3(rect.width * 0.5f - pivot.x, rect.height * 0.5f - pivot.y, 0f) / pixelsPerUnit,
            new Vector3(rect.width, rect.height, 0f) / pixelsPerUnit);
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        // Copies this renderer made for itself through material/materials.
        [NonSerialized] List<Material> m_Own;

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                Material[] a = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
                a[0] = value;
                m_Materials = a;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_Materials.Clone();
            set => m_Materials = (Material[])value.Clone();
        }

        // The renderer's own copy of its first material, made on first access.
        public Material material => m_Materials.Length > 0 ? Own(0) : null;

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Own(i);
                return (Material[])m_Materials.Clone();
            }
        }

        Material Own(int i)
        {
            Material m = m_Materials[i];
            if (m == null || (m_Own != null && m_Own.Contains(m))) return m;
            Material copy = new Material(m) { name = m.name + " (Instance)" };
            (m_Own ??= new List<Material>()).Add(copy);
            Material[] a = (Material[])m_Materials.Clone();
            a[i] = copy;
            m_Materials = a;
            return copy;
        }

        // World-space box around the local bounds.
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds();
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 min = local.min, max = local.max;
                Bounds b = new Bounds(m.MultiplyPoint3x4(min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
                return b;
            }
        }

        /// <summary>
        /// A MeshRenderer therefore has empty bounds at its transform's position here, whereas
        /// Unity's take the size of the mesh it draws.
        /// </summary>
        internal virtual Bounds LocalBounds() => new Bounds(Vector3.zero, Vector3.zero);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        static Material s_Default;
        public Sprite sprite;

        // A new SpriteRenderer uses the shared default sprite material, as in Unity.
        public SpriteRenderer() { sharedMaterial = s_Default ??= new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" }; }

        internal override Bounds LocalBounds() => sprite != null ? sprite.bounds : base.LocalBounds();
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
