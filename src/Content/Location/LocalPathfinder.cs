/*
 * Resolves bundle names to files in the local asset bundle storage folder. LocalPathResolver wraps
 * a LocalPathfinder in a singleton so callers can use a static method.
 */
using Utility;

namespace Content.Location
{
    public class LocalPathfinder : AbstractPathfinder
    {
        public override string ResolveBundlePath(string bundleName)
        {
            return URLManager.CombinePath(URLManager.Local(URLManager.AssetBundleStorageFolder), bundleName);
        }
    }

    public class LocalPathResolver : AbstractSingleton<LocalPathResolver>
    {
        private readonly IPathfinder pathfinder;

        public LocalPathResolver()
        {
            // Typed as IPathfinder so the resolver uses only the interface call.
            pathfinder = new LocalPathfinder();
        }

        public static string ResolveBundlePath(string bundleName)
        {
            return Instance.pathfinder.ResolveBundlePath(bundleName);
        }
    }
}
