using UnityEngine;

// NOTE: This script is not the greatest thing in the world - it isn't optimized and
// is rather slow, but it is only for use at game start-up

public class MeshMerger : MonoBehaviour
{
    // List the mesh filters you would like to combine here
	public MeshFilter[] meshFilters;
    public Material material; // Material to give object

	/// <summary>
	/// Merges meshes into one skinned mesh with one bone per source, so each part still follows its
	/// own transform.
	/// </summary>
	private void Start() {

        
		// Auto-populate mesh filter array if it hasn't been filled in
		if (meshFilters.Length == 0)
		{
			// This also returns a MeshFilter on this object itself, and it skips inactive
			// children.
			Component[] components = GetComponentsInChildren(typeof(MeshFilter));
			meshFilters = new MeshFilter[components.Length];
			int i = 0;
			foreach (Component c in components) {
				meshFilters[i++] = (MeshFilter)c;
            }
		}


		// Now iterate through all the mesh filters to add all the vertices, normals and uv coordinates to the new mesh
		int numVertices = 0;
		int numNormals = 0;
		int numTriangles = 0;
		int numUVs = 0;
		
		foreach (MeshFilter meshFilter in meshFilters)
		{
			// Count the number of vertices and normals we need to allocate
			numVertices += meshFilter.mesh.vertices.Length;
			numNormals += meshFilter.mesh.normals.Length;
			numTriangles += meshFilter.mesh.triangles.Length;
			numUVs += meshFilter.mesh.uv.Length;

            // When no material is assigned, the first filter's material is used for every part.
            if (material == null)
            {
                // Get the material to use
                material = meshFilter.gameObject.GetComponent<Renderer>().material;
            }
		}


        // Now constuct the arrays
        Vector3[] vertices = new Vector3[numVertices];
        Vector3[] normals = new Vector3[numNormals];
        Transform[] transforms = new Transform[meshFilters.Length];
        Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
        BoneWeight[] boneWeights = new BoneWeight[numVertices];
        int[] triangles = new int[numTriangles];
        Vector2[] uvs = new Vector2[numUVs];

        // Track where we are in the arrays
        int currentVertex = 0;
        int currentNormal = 0;
        int currentTriangle = 0;
        int currentUV = 0;
        int currentIndex = 0;

        foreach (MeshFilter meshFilter in meshFilters)
        {
            // Handle the triangle layout
            foreach (int triangle in meshFilter.mesh.triangles)
            {
                // Indices shift by the vertices already copied. After a 24-vertex mesh, the next
                // mesh's index 0 becomes 24.
                triangles[currentTriangle++] = triangle + currentVertex;
            }

            // Create the transform for this bone
            transforms[currentIndex] = meshFilter.transform;
            // With an identity bind pose, vertices stay in their source's local space and the bone
            // transform places them.
            bindPoses[currentIndex] = Matrix4x4.identity;

            // Handle the vertex data, setting each vertex to 100% influence by this bone
            foreach (Vector3 vertex in meshFilter.mesh.vertices)
            {
                // Each vertex follows only its own source bone.
                boneWeights[currentVertex].weight0 = 1;
                boneWeights[currentVertex].boneIndex0 = currentIndex;

                vertices[currentVertex++] = vertex;
            }

            // Handle the normals
            foreach (Vector3 normal in meshFilter.mesh.normals)
            {
                normals[currentNormal++] = normal;
            }

            // Handle the UV coordinates
            foreach (Vector2 uv in meshFilter.mesh.uv)
            {
                uvs[currentUV++] = uv;
            }

            // Keep track of what bone we're going to move on to
            currentIndex++;

            // Disable the mesh filter's renderer so we don't see it duplicated
            MeshRenderer renderer = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
            // Source renderers are hidden so the parts are not drawn twice.
            if (renderer)
            {
                renderer.enabled = false;
            }
        }

        // Now assemble the mesh
        Mesh mesh = new Mesh();
        if (numVertices > 65535)
        {
            mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
        }
        mesh.name = gameObject.name;
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.boneWeights = boneWeights;
        mesh.uv = uvs;
        // Triangles are set after vertices, because Unity checks indices against the vertex count
        // already set.
        mesh.triangles = triangles;
        mesh.bindposes = bindPoses;

        // Add a skinned mesh renderer to the object
        MeshRenderer ownRenderer = GetComponent<MeshRenderer>();
        if (ownRenderer)
        {
            DestroyImmediate(ownRenderer);
        }
        SkinnedMeshRenderer skinnedMeshRenderer = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		skinnedMeshRenderer.sharedMesh = mesh;
        skinnedMeshRenderer.bones = transforms;
        
        // Set the object's material
        GetComponent<Renderer>().material = material;
	}
}
