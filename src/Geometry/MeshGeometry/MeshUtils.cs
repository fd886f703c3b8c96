/*
 * Builds a Unity mesh from closed 2D contours using the LibTessDotNet tessellator, then assigns
 * planar UVs taken from the vertex positions. The one-argument RebuildUVs derives a scale from the
 * mesh's extent and delegates to the two-argument overload, which can also be called directly with
 * a fixed scale.
 */
using System.Collections.Generic;
using SVGImporter.LibTessDotNet;
using UnityEngine;

namespace Geometry.MeshGeometry
{
    public static class MeshUtils
    {
        /// <summary>
        /// Every contour goes into one tessellation, so the even-odd rule decides which regions are
        /// filled. An outer square with an inner square gives a ring with the middle left empty.
        /// </summary>
        public static Mesh BuildMesh(List<Vector2[]> contours)
        {
            var tess = new Tess();
            foreach (var contour in contours)
            {
                // Null entries are skipped, not rejected.
                if (contour == null) continue;

                var len = contour.Length;
                var pos = new ContourVertex[len];
                for (var i = 0; i < len; i++)
                {
                    var v = contour[i];
                    pos[i].Position = new Vec3
                    {
                        X = v.x,
                        Y = v.y,
                        Z = 0,
                    };
                }
                tess.AddContour(pos);
            }
            // Polygons of at most 3 vertices means every element is a triangle, so Elements holds
            // exactly ElementCount × 3 indices.
            tess.Tessellate(WindingRule.EvenOdd, ElementType.Polygons, 3); // Drawing only the interior

            var m = new Mesh();

            var vertCount = tess.Vertices.Length;
            var verts = new Vector3[vertCount];
            for (var i = 0; i < vertCount; i++)
            {
                verts[i] = new Vector3(tess.Vertices[i].Position.X, tess.Vertices[i].Position.Y, 0);
            }

            var count = tess.ElementCount;
            var tris = new int[count * 3];
            for (var i = 0; i < count; i++)
            {
                tris[i * 3] = tess.Elements[i * 3];
                tris[i * 3 + 1] = tess.Elements[i * 3 + 1];
                tris[i * 3 + 2] = tess.Elements[i * 3 + 2];
            }
            m.vertices = verts;
            m.triangles = tris;
            RebuildUVs(m);
            return m;
        }

        /// <summary>
        /// UVs are scaled by the reciprocal of the mesh's width and height. Example: x in [0,2], y in
        /// [0,1] gives scale (0.5,1).
        /// </summary>
        public static void RebuildUVs(Mesh mesh)
        {
            // Minimums start at int.MaxValue and maximums at int.MinValue, so the first vertex
            // replaces both.
            var maxX = (float) int.MinValue;
            var maxY = (float) int.MinValue;
            var minX = (float) int.MaxValue;
            var minY = (float) int.MaxValue;
            foreach (var v in mesh.vertices)
            {
                maxX = Mathf.Max(maxX, v.x);
                maxY = Mathf.Max(maxY, v.y);
                minX = Mathf.Min(minX, v.x);
                minY = Mathf.Min(minY, v.y);
            }
            // Only scaling is applied, with no offset by the minimum: x in [1,3] gives scale 0.5
            // and UVs from 0.5 to 1.5.
            var scale = new Vector2(1f / (maxX - minX), 1f / (maxY - minY));
            RebuildUVs(mesh, scale);
        }
        
        public static void RebuildUVs(Mesh mesh, Vector2 scale)
        {
            var uvs = new Vector2[mesh.vertexCount];
            for (var i = 0; i < mesh.vertexCount; i++)
            {
                // Vector2.Scale multiplies per component, and the z coordinate is dropped in the
                // conversion to Vector2.
                uvs[i] = Vector2.Scale(mesh.vertices[i], scale);
            }
            mesh.SetUVs(0, new List<Vector2>(uvs));
        }
    }
}
