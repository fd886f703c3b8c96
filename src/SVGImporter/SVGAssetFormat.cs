/*
 * Names the asset output formats: opaque, transparent, or for uGUI rendering.
 */
using UnityEngine;

namespace SVGImporter
{
	public enum SVGAssetFormat
	{
		Opaque,
		Transparent,
		uGUI
	}
}
