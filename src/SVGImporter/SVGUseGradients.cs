using UnityEngine;

namespace SVGImporter
{
	/// <summary>
	/// Chooses whether gradients are used always, automatically, or never.
	/// </summary>
	public enum SVGUseGradients
	{
		Always,
		Auto,
		Never
	}
}
