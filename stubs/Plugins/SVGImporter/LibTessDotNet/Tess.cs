// Stand-in for the tessellation library: hands the work on to Clipper2 (union, then triangulation).
using System.Collections.Generic;
using Clipper2Lib;

namespace SVGImporter.LibTessDotNet
{
    /// <summary>
    /// A point in 3D; tessellation uses X and Y, Z stays 0.
    /// </summary>
    public struct Vec3
    {
        public float X, Y, Z;
    }

    /// <summary>
    /// Tessellates contours into triangles. Vertices are shared: each distinct point is listed once.
    /// </summary>
    public class Tess
    {
        private readonly PathsD _paths = new PathsD();

        public ContourVertex[] Vertices { get; private set; } = new ContourVertex[0];
        public int[] Elements { get; private set; } = new int[0];
        public int ElementCount { get; private set; }

        public void AddContour(ContourVertex[] vertices)
        {
            var path = new PathD(vertices.Length);
            foreach (var v in vertices) path.Add(new PointD(v.Position.X, v.Position.Y));
            _paths.Add(path);
        }

        /// <summary>
        /// Only ElementType.Polygons with polySize 3 is supported; both are taken as given.
        /// </summary>
        public void Tessellate(WindingRule windingRule, ElementType elementType, int polySize)
        {
            // AbsGeqTwo has no Clipper2 counterpart, so it is treated as NonZero.
            var rule = windingRule == WindingRule.EvenOdd ? FillRule.EvenOdd
                : windingRule == WindingRule.Positive ? FillRule.Positive
                : windingRule == WindingRule.Negative ? FillRule.Negative
                : FillRule.NonZero;
            Vertices = new ContourVertex[0];
            Elements = new int[0];
            ElementCount = 0;
            var union = Clipper.Union(_paths, rule);
            if (union.Count == 0) return;
            PathsD tris;
            if (Clipper.Triangulate(union, 4, out tris, true) != TriangulateResult.success) return;
            var verts = new List<ContourVertex>();
            var index = new Dictionary<(double, double), int>();
            var elems = new List<int>();
            foreach (var tri in tris)
            {
                if (tri.Count != 3) continue;
                foreach (var p in tri)
                {
                    int i;
                    if (!index.TryGetValue((p.x, p.y), out i))
                    {
                        i = verts.Count;
                        index.Add((p.x, p.y), i);
                        verts.Add(new ContourVertex { Position = new Vec3 { X = (float) p.x, Y = (float) p.y } });
                    }
                    elems.Add(i);
                }
            }
            Vertices = verts.ToArray();
            Elements = elems.ToArray();
            ElementCount = elems.Count / 3;
        }
    }
}
