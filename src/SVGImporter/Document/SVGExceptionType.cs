/*
 * Names the three kinds of SVG error: wrong type, invalid value, and a matrix that cannot be
 * inverted.
 */
using UnityEngine;

namespace SVGImporter.Document
{
    public enum SVGExceptionType
    {
        WrongType,
        InvalidValue,
        MatrixNotInvertable
    }
}
