/*
 * Resolves bundle names to their remote source, and RemotePathResolver exposes that through a
 * static singleton call. Names that contain "content" come from StreamingAssets and all other
 * names from the content server.
 */
using System.IO;
using Utility;

namespace Content.Location
{
    public class RemotePathfinder : AbstractPathfinder
    {
        public override string ResolveBundlePath(string bundleName)
        {
            // The check is case-sensitive and matches anywhere in the name, so "basecontent" goes
            // to StreamingAssets/Bundles and "Content" goes to the server.
            return bundleName.Contains("content") ? 
                URLManager.InStreamingAssets(Path.Combine("Bundles", bundleName)) : 
                URLManager.OnContentServer(bundleName);
        }
    }

    public class RemotePathResolver : AbstractSingleton<RemotePathResolver>
    {
        private readonly IPathfinder pathfinder;

        public RemotePathResolver()
        {
            pathfinder = new RemotePathfinder();
        }

        public static string ResolveBundlePath(string bundleName)
        {
            return Instance.pathfinder.ResolveBundlePath(bundleName);
        }
    }
}
