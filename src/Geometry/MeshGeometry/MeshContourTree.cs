using System.Collections.Generic;
using UnityEngine;

namespace Geometry.MeshGeometry
{
    /// <summary>
    /// Nesting tree of contours, one node each with its index as ID: a contour's level is how many
    /// others hold its first point, and its parent is the holding contour of the highest level.
    /// </summary>
    public class MeshContourTree
    {
        private readonly List<MeshContour> contours = new List<MeshContour>();

        public MeshContourTree(List<Vector2[]> paths)
        {
            var holders = new List<List<int>>();
            for (var i = 0; i < paths.Count; i++)
            {
                var point = paths[i][0];
                var held = new List<int>();
                for (var j = 0; j < paths.Count; j++)
                {
                    if (j != i && Planimetry.IsPointInPolygon(ref point, paths[j])) held.Add(j);
                }

                holders.Add(held);
                contours.Add(new MeshContour(this, i, held.Count));
            }

            for (var i = 0; i < paths.Count; i++)
            {
                MeshContour parent = null;
                foreach (var j in holders[i])
                {
                    if (parent == null || contours[j].Level > parent.Level) parent = contours[j];
                }

                contours[i].AppendTo(parent);
            }
        }

        public MeshContour FindById(int id)
        {
            return contours.Find(c => c.ID == id);
        }
    }
}
