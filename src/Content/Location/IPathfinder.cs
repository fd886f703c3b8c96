/*
 * Declares a contract that turns a bundle name into a path string.
 */
namespace Content.Location
{
    public interface IPathfinder
    {
        string ResolveBundlePath(string bundleName);
    }
}
