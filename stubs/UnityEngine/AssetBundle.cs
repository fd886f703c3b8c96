// Stand-in for Unity's asset bundles: a bundle is a zip archive with one entry per asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>A zip archive of assets: NAME.png or NAME.jpg for textures, NAME.json for any other asset.</summary>
    public class AssetBundle : Object
    {
        private Dictionary<string, byte[]> entries;

        /// <summary>Opens the bundle file; null (and an error log) when it is missing or not a zip.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return Open(path, () => File.ReadAllBytes(path));
        }

        /// <summary>Opens a bundle from its bytes; null (and an error log) when they are not a zip.</summary>
        public static AssetBundle LoadFromMemory(byte[] bytes)
        {
            return Open("bytes in memory", () => bytes);
        }

        private static AssetBundle Open(string source, Func<byte[]> read)
        {
            try
            {
                var entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
                using (var zip = new ZipArchive(new MemoryStream(read()), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        using (Stream stream = entry.Open())
                        using (var copy = new MemoryStream())
                        {
                            stream.CopyTo(copy);
                            entries[entry.FullName] = copy.ToArray();
                        }
                    }
                }
                return new AssetBundle { entries = entries, name = Path.GetFileName(source) };
            }
            catch (Exception e)
            {
                Debug.LogError("AssetBundle: cannot load " + source + ": " + e.Message);
                return null;
            }
        }

        /// <summary>A new instance of the named asset, named after it; null when the bundle has no such asset.</summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            byte[] data;
            Object asset;
            if (entries == null || name == null) return null;
            if (typeof(T) == typeof(Texture2D) || typeof(T) == typeof(Texture))
            {
                if (!entries.TryGetValue(name + ".png", out data) && !entries.TryGetValue(name + ".jpg", out data)) return null;
                var texture = new Texture2D(1, 1);
                if (!texture.LoadImage(data))
                {
                    Debug.LogError("AssetBundle: cannot decode image " + name);
                    return null;
                }
                asset = texture;
            }
            else
            {
                if (!entries.TryGetValue(name + ".json", out data)) return null;
                asset = (Object)Activator.CreateInstance(typeof(T));
                JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'), asset);
            }
            asset.name = name;
            return (T)asset;
        }

        /// <summary>Drops the archive, so LoadAsset returns null; objects already loaded stay usable.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            entries = null;
        }
    }
}
