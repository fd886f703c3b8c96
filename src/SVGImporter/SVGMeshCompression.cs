/*
 * Orders mesh compression levels from Off through Low and Medium to High.
 */
using UnityEngine;

namespace SVGImporter
{
	public enum SVGMeshCompression
	{
		Off,
		Low,
		Medium,
		High
	}
}
