// Stand-in for the Unity engine's Mesh, MeshFilter and BoneWeight (engine stand-in; see README).
// A mesh holds its arrays (given and returned as copies, as in Unity); nothing is drawn.
namespace UnityEngine
{
    public struct BoneWeight
    {
        public int boneIndex0 { get; set; }
        public float weight0 { get; set; }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector2[] m_Uv = new Vector2[0];
        private int[] m_Triangles = new int[0];
        private Matrix4x4[] m_Bindposes = new Matrix4x4[0];
        private BoneWeight[] m_BoneWeights = new BoneWeight[0];

        // The mesh filter this mesh is the own copy of.
        internal MeshFilter m_Owner;

        public Mesh()
        {
        }

        internal Mesh(Mesh source)
        {
            name = source.name + " Instance";
            m_Vertices = source.vertices;
            m_Normals = source.normals;
            m_Uv = source.uv;
            m_Triangles = source.triangles;
            m_Bindposes = (Matrix4x4[])source.m_Bindposes.Clone();
            m_BoneWeights = (BoneWeight[])source.m_BoneWeights.Clone();
        }

        public Rendering.IndexFormat indexFormat { get; set; }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
        }

        // Unity refuses indices past the vertex count.
        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set
            {
                int[] t = value ?? new int[0];
                foreach (int i in t)
                {
                    if (i < 0 || i >= m_Vertices.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                        return;
                    }
                }
                m_Triangles = (int[])t.Clone();
            }
        }

        public Matrix4x4[] bindposes
        {
            set { m_Bindposes = value != null ? (Matrix4x4[])value.Clone() : new Matrix4x4[0]; }
        }

        public BoneWeight[] boneWeights
        {
            set { m_BoneWeights = value != null ? (BoneWeight[])value.Clone() : new BoneWeight[0]; }
        }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;

        // As in Unity: the filter's own copy of its mesh (made on first use; a new mesh if it has none).
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    m_Mesh.m_Owner = this;
                }
                else if (!ReferenceEquals(m_Mesh.m_Owner, this))
                {
                    m_Mesh = new Mesh(m_Mesh);
                    m_Mesh.m_Owner = this;
                }
                return m_Mesh;
            }
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum IndexFormat
    {
        UInt32 = 1
    }
}
