/*
 * Holds the data types used when loading asset bundles: a task that gathers callbacks for one
 * bundle URL, and a reference from a loaded bundle to its resource location and version.
 */
using System;
using Content.Repository;
using Content.Resource;
using UnityEngine;
using Utility;
using Object = UnityEngine.Object;

namespace Content.Resource
{
    #region Subclasses
    public class AssetBundleLoaderTask
    {
        public string URL;
        public Action OnLoadComplete;

        public AssetBundleLoaderTask(string url, Action callback)
        {
            URL = url;
            // Added with += so later requests for the same URL can add their callbacks to the same
            // delegate.
            OnLoadComplete += callback;
        }
    }

    public class AssetBundleReference
    {
        /// <summary>
        /// Not readonly, unlike the other fields, so the bundle can be set after the reference is
        /// created.
        /// </summary>
        public AssetBundle Bundle;
        public readonly ResourceLocation Resource;
        public readonly int Version;

        public AssetBundleReference(ResourceLocation resource, int version = 0)
        {
            Resource = resource;
            Version = version;
        }
    }



    #endregion
}
