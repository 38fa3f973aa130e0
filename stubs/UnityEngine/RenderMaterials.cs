// Stand-in for the Unity engine's Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer,
// LineRenderer, Material and Shader (engine stand-in; see README). Nothing is drawn; renderers and
// materials hold their values. As in Unity, a renderer's material(s) getter gives the renderer its
// own copy of a shared material the first time.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name gives a shader, made and cached on first request, whereas Unity's Shader.Find
        /// returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        // Colours and vectors share one store, as in Unity ("_Color" is both).
        private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        private readonly Shader m_Shader;

        // The renderer this material is the own copy of (null for a shared material).
        internal Renderer m_Owner;

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            name = source.name;
            m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        public Color color
        {
            get
            {
                Vector4 v;
                return m_Vectors.TryGetValue("_Color", out v) ? new Color(v.x, v.y, v.z, v.w) : Color.white;
            }
            set
            {
                m_Vectors["_Color"] = new Vector4(value.r, value.g, value.b, value.a);
            }
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        public void SetVector(string name, Vector4 value)
        {
            m_Vectors[name] = value;
        }
    }

    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return m_Materials.Length > 0 ? Own(0) : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material[] materials
        {
            get
            {
                Material[] result = new Material[m_Materials.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = Own(i);
                }
                return result;
            }
        }

        private Material Own(int index)
        {
            Material m = m_Materials[index];
            if (m != null && !ReferenceEquals(m.m_Owner, this))
            {
                m = new Material(m);
                m.name = m_Materials[index].name + " (Instance)";
                m.m_Owner = this;
                m_Materials[index] = m;
            }
            return m;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();

        /// <summary>
        /// Grows the list to fit the index, padding with zero vectors, whereas Unity's LineRenderer
        /// keeps positionCount fixed and rejects an index past it.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            while (m_Positions.Count <= index)
            {
                m_Positions.Add(Vector3.zero);
            }
            m_Positions[index] = position;
        }
    }
}
