/*
 * A Unity-serializable copy of a mesh's vertices, UVs and submesh triangles, with an implicit
 * conversion back to Mesh. All submesh indices are stored in one flat array, plus a per-submesh
 * count that says where each slice ends.
 */
using System;
using System.Collections.Generic;
using Utility;
using Object = UnityEngine.Object;
using UnityEngine;

namespace Geometry.MeshGeometry.Serialization
{
    [Serializable]
    public class SerializableMesh
    {
        public Vector3[] Vertices;
        
        [SerializeField]
        private int[] triangles;

        [SerializeField]
        private int[] subMeshes;

        [SerializeField]
        private Vector2[] uv;

        /// <summary>
        /// The parameterless constructor is there for deserialization.
        /// </summary>
        public SerializableMesh()
        {
        }

        public SerializableMesh(Mesh mesh)
        {
            Vertices = mesh.vertices;
            var tris = new List<int>();
            // Counts are index counts, not triangle counts. Submeshes holding 6 and 3 indices give
            // subMeshes [6,3] and a triangles array of length 9.
            subMeshes = new int[mesh.subMeshCount];
            for (var i = 0; i < subMeshes.Length; i++)
            {
                var smTris = new List<int>(mesh.GetTriangles(i));
                subMeshes[i] = smTris.Count;
                tris.AddRange(smTris);
            }
            triangles = tris.ToArray();
            uv = mesh.uv;
        }

        /// <summary>
        /// Reads the flat triangles array in order. With [6,3], submesh 0 takes indices 0–5 and
        /// submesh 1 takes 6–8. Vertices are set first because SetTriangles rejects indices beyond
        /// the vertex count.
        /// </summary>
        public static implicit operator Mesh(SerializableMesh source)
        {
            var m = new Mesh();
            m.SetVertices(new List<Vector3>(source.Vertices));
            if (source.uv != null)
            {
                m.SetUVs(0, new List<Vector2>(source.uv));
            }
            else
            {
                // Without stored UVs, planar UVs are rebuilt with a fixed scale instead of one
                // measured from the mesh, and a warning is logged.
                MeshUtils.RebuildUVs(m, new Vector2(1 / 6f, 1 / 6f));
                DebugLog.LogWarning("UVs recreated!");
            }
            var index = 0;
            var offset = 0;
            foreach (var triangleSize in source.subMeshes)
            {
                var subMesh = new List<int>();
                for (var ii = 0; ii < triangleSize; ii++)
                {
                    subMesh.Add(source.triangles[offset + ii]);
                }
                offset += triangleSize;
                m.SetTriangles(subMesh, index++);
            }
            return m;
        }
    }
}
