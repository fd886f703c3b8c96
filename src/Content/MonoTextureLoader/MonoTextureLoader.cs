/*
 * Downloads textures by URL with Unity coroutines and keeps them in a static cache keyed by URL. A
 * request first looks in the cache; otherwise it waits for Unity's Caching system, then either
 * joins a download already running for that URL or starts one. Waiting requests are chained onto
 * one TextureLoaderTask delegate, so every caller for a URL is called back once the single
 * download fills the cache.
 */
using System.Collections.Generic;
using Utility;
using Object = UnityEngine.Object;
using System;
using System.Collections;
using UnityEngine;

namespace Content.MonoTextureLoader
{
    public partial class MonoTextureLoader : AbstractMonoSingleton<MonoTextureLoader>
    {
        private static readonly Dictionary<string, Texture2D> loadedTextures = new Dictionary<string, Texture2D>();
        private static readonly Dictionary<string, TextureLoaderTask> textureLoadQueue = new Dictionary<string, TextureLoaderTask>();

        public static void Load(string URL, Action<Texture2D> callback)
        {
            // Coroutines need a MonoBehaviour, so the work runs on the singleton instance.
            Instance.StartCoroutine(LoadResource(URL, callback));
        }

        public static void UnloadAllTexture()
        {
            // Copies the keys to a list first, so the loop does not enumerate loadedTextures
            // itself while each key is unloaded.
            var keys = new List<string>(loadedTextures.Keys);
            foreach(var key in keys)
            {
                UnloadTexture(key);
            }
        }

        private static IEnumerator LoadResource(string URL, Action<Texture2D> callback)
        {
            if (loadedTextures.ContainsKey(URL))
            {
                OnResourceLoaded(URL, callback);
            }
            else
            {
                yield return LoadTexture(URL, () =>
                {
                    OnResourceLoaded(URL, callback);
                });
            }

        }

        private static void OnResourceLoaded(string URL, Action<Texture2D> callback)
        {
            var tex = loadedTextures[URL];
            callback.Invoke(tex);
        }

        private static IEnumerator LoadTexture(string URL, Action callback)
        {
            while (!Caching.ready)
            {
                yield return null;
            }

            if (textureLoadQueue.ContainsKey(URL))
            {
                // Joins the download already running; this coroutine ends here, and its callback
                // runs when that download finishes.
                textureLoadQueue[URL].OnLoadComplete += callback;
            }
            else
            {
                var textureLoaderTask = new TextureLoaderTask(URL, callback);
                using (WWW www = new WWW(URL))
                {
                    // The task is registered before the first yield, so a request for the same URL
                    // made during the download finds it.
                    textureLoadQueue.Add(URL, textureLoaderTask);

                    yield return www;
                    // The download is over whether it failed or not, so a later request for the
                    // URL fetches it again.
                    textureLoadQueue.Remove(URL);

                    if (www.error != null)
                    {
                        // A failed download throws, and the callbacks waiting on it never run.
                        throw new Exception("WWW download:" + www.error);
                    }

                    // The texture is cached before the callbacks run, because each one reads it
                    // back from loadedTextures by URL.
                    loadedTextures.Add(URL, www.texture);
                    textureLoaderTask.OnLoadComplete();
                }
            }
        }

    }

    public class TextureLoaderTask
    {
        public string URL;
        public Action OnLoadComplete;

        public TextureLoaderTask(string url, Action callback)
        {
            URL = url;
            OnLoadComplete += callback;
        }
    }
}
