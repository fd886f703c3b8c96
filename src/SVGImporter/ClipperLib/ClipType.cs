/*
 * Enumerates options for the bundled ClipperLib polygon code: boolean clip operations, fill rules,
 * offset end and join styles, and subject versus clip role, plus internal direction and edge-side
 * flags.
 */
namespace SVGImporter.ClipperLib {
    public enum ClipType {
        ctIntersection,
        ctUnion,
        ctDifference,
        ctXor
    };
    internal enum Direction  { dRightToLeft, dLeftToRight};
    internal enum EdgeSide  { esLeft, esRight};
    public enum EndType  { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound};
    public enum JoinType { jtSquare, jtRound, jtMiter};
    public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };
    public enum PolyType { ptSubject, ptClip };
}
