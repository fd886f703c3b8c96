/*
 * A serializable texture record that pairs a numeric ID with the bundle location of its image and
 * loads the Texture2D asynchronously on request. The ID makes it usable as an IHaveID<uint> entry,
 * for example in TextureRepository.
 */
using System;
using Content.Resource;
using Content.Location;
using UnityEngine;
using Utility;

namespace Content
{
    [Serializable]
    public class Texture : IHaveID<uint>
    {
        [SerializeField]
        private uint id;

        [SerializeField]
        private ResourceLocation resource;

        [SerializeField]
        private LoadableResource<Texture2D> texture2D;

        public Texture(uint id, string resourceName, string assetBundleName)
        {
            ID = id;
            // The resource name comes first and the bundle name second, matching the
            // ResourceLocation constructor's order.
            resource = new ResourceLocation(resourceName, assetBundleName);
        }

        public uint ID
        {
            get { return id; }
            private set { id = value; }
        }

        public ResourceLocation Location
        {
            get { return resource; }
        }

        public void LoadTextureAsync(System.Action<Texture2D> callback)
        {
            // Each call builds a fresh LoadableResource. Bundle reuse still happens through
            // MonoResourceLoader's cache, keyed by the location's Remote.
            new LoadableResource<Texture2D>(resource).LoadAsync(callback);
        }
    }
}
