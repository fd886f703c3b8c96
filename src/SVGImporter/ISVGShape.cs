/*
 * Declares read access to a shape given as an array of SVG paths.
 */
using UnityEngine;

namespace SVGImporter
{
    public interface ISVGShape
    {
        SVGPath[] shape{get;}
    }
}
