/*
 * Checks the geometry code: building a mesh from outline paths, JsonUtility round trips of meshes
 * and paths, nesting contours into a tree, and the Planimetry and Edge helpers. Most cases use
 * axis-aligned squares from Square, whose areas and nesting are easy to work out by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Geometry.MeshGeometry;
using Geometry.MeshGeometry.Serialization;
using NUnit.Framework;
using UnityEngine;

namespace ColoringBook.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// Corners (x0,y0), (x1,y0), (x1,y1), (x0,y1): counter-clockwise when x0 &lt; x1 and y0
        /// &lt; y1.
        /// </summary>
        static Vector2[] Square(float x0, float y0, float x1, float y1)
        {
            return new[] { new Vector2(x0, y0), new Vector2(x1, y0), new Vector2(x1, y1), new Vector2(x0, y1) };
        }

        [TestCase(false)]
        [TestCase(true)]
        public void BuildMeshFillsSquareMinusHoleAndScalesUVsIntoUnitRange(bool holeReversed)
        {
            var hole = Square(3, 3, 7, 7);
            // Both hole orientations must give the same fill, and the null path entry must not
            // stop the build.
            if (holeReversed) Array.Reverse(hole);
            var mesh = MeshUtils.BuildMesh(new List<Vector2[]> { Square(0, 0, 10, 10), null, hole });

            var v = mesh.vertices;
            var t = mesh.triangles;
            var area = 0f;
            // Sums triangle areas as half the absolute cross product; the fill is 10 × 10 minus
            // the 4 × 4 hole, 100 - 16 = 84.
            for (var i = 0; i < t.Length; i += 3)
            {
                Vector2 a = v[t[i]], b = v[t[i + 1]], c = v[t[i + 2]];
                area += Math.Abs((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y)) / 2;
            }
            Assert.That(area, Is.EqualTo(84f).Within(1e-3));
            var uv = mesh.uv;
            Assert.That(uv.Length, Is.EqualTo(v.Length));
            // Every UV lies in 0..1 and the largest x reaches 1, so the UVs span the unit range.
            Assert.That(uv.SelectMany(p => new[] { p.x, p.y }), Has.All.InRange(0f, 1f));
            Assert.That(uv.Max(p => p.x), Is.EqualTo(1f).Within(1e-5));
        }

        [Test]
        public void SerializableMeshJsonRoundTripKeepsVerticesSubmeshesAndUVs()
        {
            var mesh = new Mesh();
            var verts = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) };
            var uvs = new[] { new Vector2(0, 0), new Vector2(0.5f, 0), new Vector2(0.5f, 1), new Vector2(0, 1) };
            mesh.SetVertices(verts.ToList());
            mesh.SetTriangles(new List<int> { 0, 1, 2 }, 0);
            // Submesh 1 has two triangles, so the round trip must keep a separate index list per
            // submesh.
            mesh.SetTriangles(new List<int> { 0, 2, 3, 3, 2, 1 }, 1);
            mesh.SetUVs(0, uvs.ToList());

            Mesh back = JsonUtility.FromJson<SerializableMesh>(JsonUtility.ToJson(new SerializableMesh(mesh)));

            Assert.That(back.vertices, Is.EqualTo(verts));
            Assert.That(back.subMeshCount, Is.EqualTo(2));
            Assert.That(back.GetTriangles(0), Is.EqualTo(new[] { 0, 1, 2 }));
            Assert.That(back.GetTriangles(1), Is.EqualTo(new[] { 0, 2, 3, 3, 2, 1 }));
            Assert.That(back.uv, Is.EqualTo(uvs));
        }

        [Test]
        public void SerializableMeshWithoutUVsFallsBackToSixthScale()
        {
            // With no UV array the UVs are vertex x and y divided by 6: (6,3) gives (1,0.5),
            // (12,0) gives (2,0).
            Mesh back = JsonUtility.FromJson<SerializableMesh>(
                "{\"Vertices\":[{\"x\":6,\"y\":3,\"z\":0},{\"x\":12,\"y\":0,\"z\":0}],\"triangles\":[],\"subMeshes\":[]}");

            Assert.That(back.uv, Is.EqualTo(new[] { new Vector2(1, 0.5f), new Vector2(2, 0) }));
        }

        [Test]
        public void SerializablePathSetJsonRoundTripKeepsIdsOrderAndConversions()
        {
            var paths = new List<Vector2[]> { Square(0, 0, 1, 1), Square(2, 2, 3, 3), Square(4, 4, 5, 5) };
            var set = JsonUtility.FromJson<SerializablePathSet>(JsonUtility.ToJson(new SerializablePathSet(paths)));

            Assert.That(set.GetPath(1), Is.EqualTo(paths[1]));
            // GetPaths answers in ID order, not request order: asking for 2 and 0 gives paths 0
            // then 2.
            Assert.That(set.GetPaths(new List<int> { 2, 0 }), Is.EqualTo(new[] { paths[0], paths[2] }));
            // Implicit conversions turn the set into a list of point arrays and a path into an
            // array or list of points.
            List<Vector2[]> all = set;
            Assert.That(all, Is.EqualTo(paths));

            var path = JsonUtility.FromJson<SerializablePath>(JsonUtility.ToJson(new SerializablePath(7, paths[2])));
            Vector2[] array = path;
            List<Vector2> list = path;
            Assert.That(path.ID, Is.EqualTo(7));
            Assert.That(array, Is.EqualTo(paths[2]));
            Assert.That(list, Is.EqualTo(paths[2]));
        }

        [Test]
        public void ContourTreeNestsSquaresByLevelAndPrintsIndented()
        {
            // The first square stands apart at x 20..30; the others nest 0..10, 2..8, 4..6, giving
            // levels 0, 0, 1, 2 and parent -1 at the top level.
            var tree = new MeshContourTree(new List<Vector2[]>
                { Square(20, 0, 30, 10), Square(0, 0, 10, 10), Square(2, 2, 8, 8), Square(4, 4, 6, 6) });
            var nodes = Enumerable.Range(0, 4).Select(tree.FindById).ToArray();

            Assert.That(nodes.Select(n => n.ID), Is.EqualTo(new[] { 0, 1, 2, 3 }));
            Assert.That(nodes.Select(n => n.Level), Is.EqualTo(new[] { 0, 0, 1, 2 }));
            Assert.That(nodes.Select(n => n.Parent), Is.EqualTo(new[] { -1, -1, 1, 2 }));
            Assert.That(nodes.Select(n => n.Children.ToArray()), Is.EqualTo(new[] { new int[0], new[] { 2 }, new[] { 3 }, new int[0] }));
            Assert.That(nodes.Select(n => n.IsEven), Is.EqualTo(new[] { true, true, false, true }));
            Assert.That(nodes.Select(n => n.IsOdd), Is.EqualTo(new[] { false, false, true, false }));
            Assert.That(tree.FindById(4), Is.Null);
            // Each node starts on a new line, indented by one tab per level.
            Assert.That(nodes[1].ToString(), Is.EqualTo("\n1\n\t2\n\t\t3"));
        }

        /// <summary>Concave hexagon with a notch at (0,3); x=0 runs through vertices (0,0) and (0,3), y=2 through (-2,2) and (2,2).</summary>
        [TestCase(0f, 1f, true)]
        [TestCase(0f, -1f, false)]
        [TestCase(0f, 4f, false)]
        [TestCase(-1f, 2f, true)]
        [TestCase(3f, 2f, false)]
        [TestCase(1f, 3.9f, true)]
        [TestCase(-1f, 4.5f, false)]
        [TestCase(-1f, 0.5f, false)]
        public void PointInConcavePolygonCountsCrossingsThroughVertices(float x, float y, bool inside)
        {
            // Cases lie on lines through vertices, where each vertex crossed must count once for
            // the answer to be right.
            var polygon = new[] { new Vector2(0, 0), new Vector2(2, 2), new Vector2(2, 5), new Vector2(0, 3), new Vector2(-2, 5), new Vector2(-2, 2) };
            var point = new Vector2(x, y);
            Assert.That(Planimetry.IsPointInPolygon(ref point, polygon), Is.EqualTo(inside));
        }

        [Test]
        public void IsLineDetectsCollinearityAndEdgeIsUndirected()
        {
            // (0,0), (1,2), (3,6) lie on y = 2x; moving the last to y 6.1 breaks it.
            Assert.That(Planimetry.IsLine(new Vector2(0, 0), new Vector2(1, 2), new Vector2(3, 6)), Is.True);
            Assert.That(Planimetry.IsLine(new Vector2(0, 0), new Vector2(1, 2), new Vector2(3, 6.1f)), Is.False);

            Vector2 a = new Vector2(1, 2), b = new Vector2(5, -3);
            // Edges ignore direction through both Equals overloads and the hash, while the
            // degenerate edge (a,a) differs.
            Assert.That(new Edge(a, b).Equals(new Edge(b, a)), Is.True);
            Assert.That(new Edge(a, b).Equals((object) new Edge(b, a)), Is.True);
            Assert.That(new Edge(a, b).GetHashCode(), Is.EqualTo(new Edge(b, a).GetHashCode()));
            Assert.That(new Edge(a, b).Equals(new Edge(a, a)), Is.False);
        }
    }
}
