/*
 * Describes one colouring page: its ID, alias, where its image resource lives and its preview
 * texture ID. It loads image data asynchronously and keeps it in CachedImageData, which
 * SavedImageState needs to build a fresh state. For the preview it prefers the saved coloured JPEG
 * and falls back to the library texture. Pages are equal by ID, which ImageStateManager relies on.
 */
using System;
using Content.MonoTextureLoader;
using Content.Repository;
using Content.Resource;
using ColoringBook.Serialization;
using Utility;

namespace Content
{
    [Serializable]
    public class Page : IHaveID<uint>
    {
        [UnityEngine.SerializeField]
        private uint id;

        [UnityEngine.SerializeField]
        private ResourceLocation resource;
        
        [UnityEngine.SerializeField]
        private LoadableResource<ImageData> imageData;

        public ImageData CachedImageData;

        [UnityEngine.SerializeField] 
        private uint textureID;

        [UnityEngine.SerializeField] 
        private string alias;

        /// <summary>
        /// Uses the resource name as the alias, and the alias decides the save file name.
        /// </summary>
        public Page(uint id, string resourceName, string assetBundleName, uint textureID = 0)
        {
            this.id = id;
            this.alias = resourceName;
            resource = new ResourceLocation(resourceName, assetBundleName);
            this.textureID = textureID;
        }
        
        public Page(uint id, string resourceName, string assetBundleName, string alias, uint textureID = 0)
        {
            this.id = id;
            this.alias = alias;
            resource = new ResourceLocation(resourceName, assetBundleName);
            this.textureID = textureID;
        }

        public uint ID
        {
            get { return id; }
        }

        public ResourceLocation Location
        {
            get { return resource; }
        }

        public ResourceLocation PreviewResource
        {
            // Null when the texture ID is not in the library.
            get { return Library.Textures.Get(textureID)?.Location; }
        }

        public uint TextureID
        {
            set { textureID = value; }
        }

        public string Alias
        {
            get { return alias; }
        }

        public bool IsTodayDailyPicture
        {
            // True only when the alias is today's local date written as eight digits, year then
            // month then day.
            get { return alias == DateTime.Now.ToString("yyyyMMdd"); }
        }

        public string Name
        {
            get { return alias; }
        }

        public void LoadPreviewAsync(Action<UnityEngine.Texture2D> callback)
        {
            if (SavedImageState.Exists(this) && SavedImageState.HasPreview(this))
            {
                // The saved preview is read synchronously, so here the callback runs before this
                // method returns.
                var texture = SavedImageState.LoadPreview(this);
                callback(texture);
            }
            else
            {
                // A texture ID that is not in the library loads nothing, and the callback does not
                // run.
                var texture = Library.Textures.Get(textureID);
                texture?.LoadTextureAsync(callback);
            }
        }

        public void LoadImageDataAsync(Action<ImageData> callback)
        {
            // Each call builds a new LoadableResource rather than using the serialized imageData
            // field.
            var loadable = new LoadableResource<ImageData>(resource);
            loadable.LoadAsync((data) =>
            {
                // Cached before the callback so code it calls, such as SavedImageState's
                // constructor, can read the regions.
                CachedImageData = data;
                callback(data);
            });
        }

        /// <summary>
        /// Pages are equal by ID only; an object that is not a page is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Page))
                return false;
            var page = (Page)obj;
            return this.id == page.ID;
        }

        public override int GetHashCode()
        {
            // Matches Equals by using the ID alone; IDs above int.MaxValue wrap to negative
            // values, which still hash consistently.
            return (int)id;
        }
    }

    public class PageRepository : AbstractRepository<Page>
    {

    }
}
