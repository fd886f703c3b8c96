// Stand-in for the SVG importer's path type: empty, only named by an interface.
namespace SVGImporter
{
    /// <summary>
    /// SVG path; holds nothing in this stand-in.
    /// </summary>
    public struct SVGPath { }
}
