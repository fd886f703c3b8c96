/*
 * Wraps one ResourceLocation and hands it to MonoResourceLoader, delivering the loaded asset of
 * type T through a callback. LoadAsync defers to the loader, which may finish later. Load always
 * runs the synchronous path and calls the callback before returning.
 */
using UnityEngine;

namespace Content.Resource
{
    public class LoadableResource<T> where T : Object
    {
        private readonly ResourceLocation resource;

        public LoadableResource(ResourceLocation resource)
        {
            this.resource = resource;
        }

        /// <summary>
        /// The callback may run before this returns (local paths) or on a later frame (remote
        /// URLs), so callers must not assume either.
        /// </summary>
        public void LoadAsync(System.Action<T> callback)
        {
            Utility.DebugLog.LogFormat("\t Content.Resource.LoadAsync({0})", resource.BundleName);
            MonoResourceLoader.LoadAsync(resource, callback);
        }

        public void Load(System.Action<T> callback)
        {
            Utility.DebugLog.LogFormat("\t Content.Resource.LoadAsync( {0} from {1})", resource.BundleName, resource.Remote);
            // The callback receives whatever LoadSync returns, including a null asset when the
            // bundle lacks ResourceName.
            callback(MonoResourceLoader.LoadSync<T>(resource));
        }
    }
}
