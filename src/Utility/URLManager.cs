using System.IO;
using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Where local files, shipped files and the content server are.
    /// </summary>
    public static class URLManager
    {
        /// <summary>
        /// The content server's address; names are appended to it.
        /// </summary>
        public static string ContentServer = "http://127.0.0.1:8080/";

        public const string AssetBundleStorageFolder = "Bundles";

        public static string LocalPageRepository
        {
            get { return InStreamingAssets("pages.json"); }
        }

        public static string LocalBookRepository
        {
            get { return InStreamingAssets("books.json"); }
        }

        public static string LocalTextureRepository
        {
            get { return InStreamingAssets("textures.json"); }
        }

        /// <summary>
        /// A path under persistentDataPath.
        /// </summary>
        public static string Local(string path)
        {
            return CombinePath(Application.persistentDataPath, path);
        }

        public static void CreatePath(string path)
        {
            Directory.CreateDirectory(path);
        }

        public static string CombinePath(string root, string path)
        {
            return Path.Combine(root, path);
        }

        public static string InStreamingAssets(string path)
        {
            return CombinePath(Application.streamingAssetsPath, path);
        }

        public static string OnContentServer(string name)
        {
            return ContentServer + name;
        }
    }
}
