/*
 * Loads assets out of asset bundles, keeping every opened bundle in a static cache keyed by
 * ResourceLocation.Remote so each bundle is opened once and shared. Remote URLs are downloaded in
 * coroutines that run on the singleton instance. Concurrent requests for the same URL join one
 * in-flight download through bundleLoadQueue. Other locations are read synchronously from the
 * streaming assets folder. Any path that registers a bundle makes it visible to both the async and
 * sync paths. The Unload methods drop bundles from the cache so a later request reopens them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Content.Resource
{
    public class MonoResourceLoader : AbstractMonoSingleton<MonoResourceLoader>
    {
        /// <summary>
        /// Static, so cached bundles outlive any single MonoResourceLoader instance. Keys are
        /// Remote strings, even for bundles read from local files.
        /// </summary>
        private static readonly Dictionary<string, AssetBundleReference> loadedBundles = new Dictionary<string, AssetBundleReference>();

        /// <summary>
        /// Holds only downloads still in progress, keyed by URL, so a second request can attach its
        /// callback instead of starting another download.
        /// </summary>
        private static readonly Dictionary<string, AssetBundleLoaderTask> bundleLoadQueue = new Dictionary<string, AssetBundleLoaderTask>();

        public static void LoadAsync<T>(ResourceLocation resource, System.Action<T> callback) where T : Object
        {
            if (resource.Remote.Contains("://"))
            {
                // Coroutines need a MonoBehaviour host, which is why the static API goes through
                // Instance.
                Instance.StartCoroutine(LoadResource(resource, callback));
            }
            else
            {
                callback(LoadSync<T>(resource));
            }
        }

        public static void UnloadAllBundles(bool unloadBundleAssets = true)
        {
            DebugLog.LogFormat("UNLOAD BUNDLES");
            // Keys are copied first because UnloadBundle removes entries from loadedBundles, and
            // the dictionary cannot change while it is being enumerated.
            List<string> keys = new List<string>(loadedBundles.Keys);
            foreach (string key in keys)
            {
                AssetBundleReference assetBundleReference = loadedBundles[key];
                UnloadBundle(assetBundleReference.Resource, unloadBundleAssets);
            }
        }

        /// <summary>
        /// Does nothing if the bundle was never loaded or is already unloaded. With
        /// unloadBundleAssets true, assets already taken from the bundle are destroyed too.
        /// </summary>
        public static void UnloadBundle(ResourceLocation resource, bool unloadBundleAssets = true)
        {
            if (loadedBundles.ContainsKey(resource.Remote))
            {
                AssetBundle bundle = loadedBundles[resource.Remote].Bundle;
                // The entry is removed before Unload, so the cache no longer holds the bundle even
                // if Unload throws.
                loadedBundles.Remove(resource.Remote);
                try
                {
                    bundle.Unload(unloadBundleAssets);
                }
                catch (System.Exception ex)
                {
                    DebugLog.LogException(ex);
                }
                DebugLog.LogFormat("UNLOADED BUNDLE: {0}", resource.BundleName);
            }
        }

        private static IEnumerator LoadResource<T>(ResourceLocation resource, System.Action<T> callback) where T : Object
        {
            // A cached bundle is served at once, without yielding a frame.
            if (loadedBundles.ContainsKey(resource.Remote))
            {
                OnResourceLoaded(resource, callback);
            }
            else
            {
                // The callback runs only if the download succeeds; on a download error, the
                // callbacks waiting on that download never fire, and a later request tries again.
                yield return LoadBundle<T>(resource, delegate
                {
                    OnResourceLoaded(resource, callback);
                });
            }
        }

        private static void OnResourceLoaded<T>(ResourceLocation resource, System.Action<T> callback) where T : Object
        {
            // Yields null to the callback instead of throwing when the bundle is not cached or its
            // reference is null.
            if (loadedBundles.ContainsKey(resource.Remote) && loadedBundles[resource.Remote].Bundle != null)
            {
                callback(loadedBundles[resource.Remote].Bundle.LoadAsset<T>(resource.ResourceName));
            }
            else
            {
                callback(null);
            }
        }


        /// <summary>
        /// Downloads (or fetches from Unity's cache) the bundle at resource.Remote and runs
        /// callback once it is registered in loadedBundles. The type parameter T is not used in the
        /// body.
        /// </summary>
        private static IEnumerator LoadBundle<T>(ResourceLocation resource, System.Action callback) where T : Object
        {
            // LoadFromCacheOrDownload relies on the cache system, so the coroutine waits frame by
            // frame until it is ready.
            while (!Caching.ready)
            {
                yield return null;
            }
            if (bundleLoadQueue.ContainsKey(resource.Remote))
            {
                // Another coroutine is already downloading this URL. This request only adds its
                // callback, and that coroutine's OnLoadComplete invocation fires it.
                bundleLoadQueue[resource.Remote].OnLoadComplete += callback;
            }
            else
            {
                AssetBundleLoaderTask bundleLoadTask = new AssetBundleLoaderTask(resource.Remote, callback);
                // Version 0 is passed for every bundle, so the cache serves the first stored copy
                // of a URL.
                using (WWW www = WWW.LoadFromCacheOrDownload(resource.Remote, 0))
                {
                    // The task is registered before the first yield, so any request arriving while
                    // the download runs sees it.
                    bundleLoadQueue.Add(resource.Remote, bundleLoadTask);
                    yield return www;
                    // The download is over whether it failed or not, so a later request starts a
                    // new one instead of joining this task.
                    bundleLoadQueue.Remove(resource.Remote);
                    if (www.error == null)
                    {
                        AssetBundleReference assetBundleReference = new AssetBundleReference(resource, 0)
                        {
                            Bundle = www.assetBundle
                        };
                        loadedBundles.Add(resource.Remote, assetBundleReference);
                        // Invokes the combined delegate, so the first requester and every joined
                        // requester are notified in the order they attached.
                        bundleLoadTask.OnLoadComplete();
                    }
                } // memory is freed from the web stream (www.Dispose() gets called implicitly)
            }
        }

        /// <summary>
        /// Returns the asset immediately, opening the bundle from disk and caching it under
        /// resource.Remote if it is not cached yet. A bundle cached by an earlier download is
        /// reused here without touching disk.
        /// </summary>
        public static T LoadSync<T>(ResourceLocation resource) where T : Object
        {
            AssetBundle bundle;
            if (!loadedBundles.ContainsKey(resource.Remote))
            {
                // Using local files
                bundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/Bundles/" + resource.BundleName);
                DebugLog.LogFormat("\t\t Loading bundle {0} from {1}", resource.BundleName, resource.Remote);
            
                var assetBundleReference = new AssetBundleReference(resource, 0)
                {
                    Bundle = bundle
                };
            
                loadedBundles.Add(resource.Remote, assetBundleReference);
            }
            else
            {
                bundle = loadedBundles[resource.Remote].Bundle;
            }
            return bundle.LoadAsset<T>(resource.ResourceName);
        }
    }
}
