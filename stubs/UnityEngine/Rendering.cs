// Stand-in for Unity's rendering types: materials, cameras and meshes. The renderer itself is not
// rebuilt, so a camera draws nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Surface settings; only the colour is kept.
    /// </summary>
    public class Material : Object
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Camera settings; Render draws nothing, so its target keeps its blank pixels.
    /// </summary>
    public class Camera : Behaviour
    {
        public float aspect = 1f;
        public float orthographicSize = 5f;

        /// <summary>
        /// Viewport rectangle, 0 to 1 on each axis.
        /// </summary>
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public RenderTexture targetTexture;

        public void Render()
        {
            Debug.Log("Camera " + name + " rendered to " + (targetTexture == null ? "the screen" : "a render texture"));
        }
    }

    /// <summary>
    /// Vertices, UVs and one triangle list per submesh.
    /// </summary>
    public class Mesh : Object
    {
        private Vector3[] meshVertices = new Vector3[0];
        private Vector2[] meshUV = new Vector2[0];
        private readonly List<int[]> subMeshes = new List<int[]> { new int[0] };

        public Vector3[] vertices
        {
            get { return (Vector3[]) meshVertices.Clone(); }
            set { meshVertices = (Vector3[]) value.Clone(); }
        }

        /// <summary>
        /// All submeshes' triangles; setting it leaves one submesh.
        /// </summary>
        public int[] triangles
        {
            get { return subMeshes.SelectMany(t => t).ToArray(); }
            set
            {
                subMeshes.Clear();
                subMeshes.Add((int[]) value.Clone());
            }
        }

        public Vector2[] uv
        {
            get { return (Vector2[]) meshUV.Clone(); }
            set { meshUV = (Vector2[]) value.Clone(); }
        }

        public int vertexCount
        {
            get { return meshVertices.Length; }
        }

        public int subMeshCount
        {
            get { return subMeshes.Count; }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[]) subMeshes[submesh].Clone();
        }

        /// <summary>
        /// The submesh count grows to fit the index.
        /// </summary>
        public void SetTriangles(List<int> triangleList, int submesh)
        {
            while (subMeshes.Count <= submesh)
            {
                subMeshes.Add(new int[0]);
            }

            subMeshes[submesh] = triangleList.ToArray();
        }

        public void SetVertices(List<Vector3> inVertices)
        {
            meshVertices = inVertices.ToArray();
        }

        /// <summary>
        /// One UV set is kept, whatever the channel.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs)
        {
            meshUV = uvs.ToArray();
        }
    }
}
