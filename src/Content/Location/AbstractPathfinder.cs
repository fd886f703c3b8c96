/*
 * Base for the pathfinders that turn an asset bundle name into the path or URL it is loaded from.
 */
namespace Content.Location
{
    public abstract class AbstractPathfinder : IPathfinder
    {
        public abstract string ResolveBundlePath(string bundleName);
    }
}
