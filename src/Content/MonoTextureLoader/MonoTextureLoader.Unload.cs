using Object = UnityEngine.Object;

namespace Content.MonoTextureLoader
{
    public partial class MonoTextureLoader
    {
        /// <summary>
        /// Drops the texture from the cache and destroys it; an unknown URL does nothing.
        /// </summary>
        public static void UnloadTexture(string URL)
        {
            UnityEngine.Texture2D texture;
            if (!loadedTextures.TryGetValue(URL, out texture)) return;

            loadedTextures.Remove(URL);
            Object.Destroy(texture);
        }
    }
}
