/*
 * Declares LibTessDotNet tessellator inputs: contour vertices that carry a position plus user
 * data, a callback that builds data for a new vertex from weighted neighbours, winding rules,
 * contour orientation and output element kinds.
 */
namespace SVGImporter.LibTessDotNet
{
    public delegate object CombineCallback(Vec3 position, object[] data, float[] weights);

    public enum ContourOrientation
    {
        Original,
        Clockwise,
        CounterClockwise
    }

    public struct ContourVertex
    {
        public Vec3 Position;
        public object Data;
    }

    public enum ElementType
    {
        Polygons,
        ConnectedPolygons,
        BoundaryContours
    }

    public enum WindingRule
    {
        EvenOdd,
        NonZero,
        Positive,
        Negative,
        AbsGeqTwo
    }

}
