/*
 * Lists the SVG element kinds the importer names, from basic shapes to containers, gradients,
 * definitions, metadata, clipping, masks, images, use and style.
 */
using UnityEngine;

namespace SVGImporter.Document
{
	public enum SVGNodeName 
	{
		//basic shapes
		Rect,
		Line,
		Circle,
		Ellipse,
		PolyLine,
		Polygon,
		Path,
		//container
		SVG,
		G,
		LinearGradient,
		RadialGradient,
		ConicalGradient,
		Defs,
		Title,
		Desc,
		Stop,
		Symbol,
		ClipPath,
        Mask,
        Image,
        Use,
        Style
    }
}
