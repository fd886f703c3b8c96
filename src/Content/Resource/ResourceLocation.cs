/*
 * Names an asset inside an asset bundle and resolves the bundle's local path and remote address on
 * demand. Each path is computed on first access from BundleName and then cached.
 */
using System;
using Content.Location;

namespace Content.Resource
{
    [Serializable]
    public class ResourceLocation
    {
        public string BundleName;

        public string ResourceName;

        /// <summary>
        /// Private and not marked for serialization, so Unity does not store this cache and it is
        /// resolved again after deserialization.
        /// </summary>
        private string local;

        private string remote;

        public ResourceLocation(string resourceName, string bundleName)
        {
            BundleName = bundleName;
            ResourceName = resourceName;
        }

        public string Local
        {
            get
            {
                // An empty result from the resolver is never cached and is resolved again on each
                // access. A change to BundleName after the first access is not reflected, because
                // the cached value wins.
                if (String.IsNullOrEmpty(local))
                {
                    local = LocalPathResolver.ResolveBundlePath(BundleName);
                }
                return local;
            }
        }

        /// <summary>
        /// Also serves as the cache key in MonoResourceLoader, so two locations with the same
        /// Remote share one loaded bundle.
        /// </summary>
        public string Remote {
            get
            {
                if (String.IsNullOrEmpty(remote))
                {
                    remote = RemotePathResolver.ResolveBundlePath(BundleName);
                }
                return remote;
            }
        }

    }
}
