/*
 * Tags a generated shape as none, fill, stroke or antialiasing geometry.
 */
using UnityEngine;

namespace SVGImporter
{
	public enum SVGShapeType
	{
        NONE,
		FILL,
        STROKE,
        ANTIALIASING
	}
}
