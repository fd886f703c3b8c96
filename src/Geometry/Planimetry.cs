/*
 * 2D geometry tests: point-in-polygon by counting crossings of an upward ray, and a collinearity
 * check for three points.
 */
using UnityEngine;

namespace Geometry
{
    public static class Planimetry
    {
        /// <summary>
        /// Each edge the upward ray from point crosses flips the result, so an odd count means
        /// inside. An empty polygon returns false, because the loop never runs.
        /// </summary>
        public static bool IsPointInPolygon(ref Vector2 point, Vector2[] polygon)
        {
            int polylen = polygon.Length;
            int i = 0, k = polylen - 1;
            bool inPolygon = false;

            // k trails i, so the first pair is the closing edge from the last vertex to the first,
            // and after that each pair is consecutive.
            for (; i < polylen; k = i++)
            {
                inPolygon ^= IsUpwardRayIntersects(ref point, ref polygon[k], ref polygon[i]);
            }

            return inPolygon;
        }

        /// <summary>
        /// Tells whether the vertical ray going up from origin crosses the segment v1–v2. Vertical
        /// segments always return false.
        /// </summary>
        public static bool IsUpwardRayIntersects(ref Vector2 origin, ref Vector2 v1, ref Vector2 v2)
        {
            if (v1.x < v2.x)
            {
                // The x-range test is inclusive, so an origin level with an endpoint passes on to
                // the remaining checks.
                if (origin.x < v1.x || origin.x > v2.x) return false;
            }
            else if (v1.x > v2.x)
            {
                if (origin.x > v1.x || origin.x < v2.x) return false;
            }
            else
            {
                return false;
            }

            // Rejects the segment if origin is above its highest point. Horizontal segments skip
            // this test.
            if (v1.y < v2.y)
            {
                if (origin.y > v2.y) return false;
            }
            else if (v1.y > v2.y)
            {
                if (origin.y > v1.y) return false;
            }

            Vector2 a = v1 - origin;
            Vector2 b = v2 - origin;
            // The z of up × a is −a.x, so the sign records which side of the ray's line each
            // endpoint lies on.
            float asignX = Mathf.Sign(Vector3.Cross(Vector2.up, a).z);
            float bsignX = Mathf.Sign(Vector3.Cross(Vector2.up, b).z);
            float angleToA = a != Vector2.zero ? Vector2.Angle(Vector2.up, a) : 0f;
            float angleToB = b != Vector2.zero ? Vector2.Angle(Vector2.up, b) : 0f;

            // Both endpoints are on the same side of the ray, so it is not crossed; an endpoint on
            // the ray counts on one side, since Sign gives 1 for zero.
            if (Mathf.Approximately(asignX, bsignX))
            {
                return false;
            }
            // The angles from straight up add to at most 180 only when the segment passes above
            // origin. With origin (0,0), v1 (−1,−1) and v2 (1,3), the angles are 135 and about
            // 18.4, which sum to 153.4, so the result is true. The segment meets x = 0 at y = 1.
            return angleToA + angleToB <= 180;
        }

        public static bool IsLine(Vector2 a, Vector2 b, Vector2 c)
        {
            // v is twice the signed area of the triangle a-b-c. For (0,0), (1,1), (2,2) it is 0 +
            // 2 − 2 = 0, so the points are collinear.
            float v = a.x * (b.y - c.y) + b.x * (c.y - a.y) + c.x * (a.y - b.y);
            return Mathf.Approximately(v, 0);
        }
        
    }
}
