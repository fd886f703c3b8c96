using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ColoringBook.Serialization;
using Content;
using Content.MonoTextureLoader;
using Content.Resource;
using NUnit.Framework;
using UnityEngine;
using Utility;

namespace ColoringBook.Tests
{
    public class CatalogueJobTests
    {
        private string server;

        [SetUp]
        public void FreshContentServer()
        {
            // A fresh folder per test keeps files written by earlier tests from being served; the
            // trailing slash lets a bundle name be appended directly.
            server = Directory.CreateTempSubdirectory("cat4-server").FullName;
            URLManager.ContentServer = new Uri(server).AbsoluteUri + "/";
        }

        /// <summary>
        /// Writes a zip bundle with one entry, pic.jpg, a JPEG of a blank size-by-size texture; the
        /// loaded width then shows which copy of the bundle was read.
        /// </summary>
        private void WriteBundle(string name, int size)
        {
            var stream = new MemoryStream();
            // The archive must be disposed before stream.ToArray, since ZipArchive writes its
            // central directory on dispose.
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            using (var entry = zip.CreateEntry("pic.jpg").Open())
                entry.Write(new Texture2D(size, size).EncodeToJPG(90));
            File.WriteAllBytes(Path.Combine(server, name), stream.ToArray());
        }

        /// <summary>
        /// Always the same file, cat4_tex.jpg, so a later call replaces the image behind an earlier
        /// URL.
        /// </summary>
        private string WriteImage(int w, int h)
        {
            var path = Path.Combine(server, "cat4_tex.jpg");
            File.WriteAllBytes(path, new Texture2D(w, h).EncodeToJPG(90));
            return new Uri(path).AbsoluteUri;
        }

        private static void Request(string asset, string bundle, Action<Texture2D> callback)
        {
            new LoadableResource<Texture2D>(new ResourceLocation(asset, bundle)).LoadAsync(callback);
        }

        /// <summary>
        /// Starts a load whose callback stores the texture, settles, and returns it; null means the
        /// callback gave null or never ran.
        /// </summary>
        private static Texture2D Settled(Action<Action<Texture2D>> load)
        {
            Texture2D result = null;
            load(t => result = t);
            TestSetup.Settle();
            return result;
        }

        [Test]
        public void LibraryGetsFindsAndAddsChunksSkippingKnownIds()
        {
            // A list lookup returns only known IDs, in list order: 2 and 0 give flower and cat,
            // and 499 is dropped.
            Assert.That(Library.Pages.Get(new List<uint> { 2, 499, 0 }).Select(p => p.Alias), Is.EqualTo(new[] { "flower", "cat" }));
            Assert.That(Library.Textures.Find(t => t.Location.ResourceName == "book_cover").ID, Is.EqualTo(3));
            Assert.That(Library.Pages.FindAll(p => p.ID <= 2).Count, Is.EqualTo(3));

            // The chunk mixes new ID 400 with IDs already present (page 0, texture 3); AddChunk
            // adds the new ones and keeps the existing cat page and book_cover texture.
            var chunk = new LibraryChunk();
            // Arguments are ID, resource name, bundle name, alias and preview texture ID, as later
            // assertions read them back.
            var page = new Page(400, "cat", "content", "cat4_page", 0);
            chunk.Books.Add(new Book(400, "cat4_book"));
            chunk.Pages.AddRange(new[] { page, new Page(0, "x", "cat4_other") });
            chunk.Textures.AddRange(new[] { new Content.Texture(400, "cat_preview", "content"), new Content.Texture(3, "x", "cat4_other") });
            Library.Instance.AddChunk(chunk);

            Assert.That(Library.Pages.Get(400), Is.SameAs(page));
            Assert.That(Library.Books.Get(400).Alias, Is.EqualTo("cat4_book"));
            Assert.That(Library.Textures.Get(400).Location.ResourceName, Is.EqualTo("cat_preview"));
            Assert.That(Library.Pages.Get(0).Alias, Is.EqualTo("cat"));
            Assert.That(Library.Textures.Get(3).Location.ResourceName, Is.EqualTo("book_cover"));
        }

        [Test]
        public void RepositoryRoundTripsInIdOrderAndKeepsStorageOnBrokenJson()
        {
            var pages = new PageRepository();
            // IDs go in as 7, 3, 5; the JSON copy lists Storage as 3, 5, 7, each with alias a<id>,
            // resource r<id> and bundle cat4_other.
            foreach (var id in new uint[] { 7, 3, 5 }) pages.Add(new Page(id, "r" + id, "cat4_other", "a" + id));
            var copy = new PageRepository();
            copy.FromJSON(pages.ToJSON());
            Assert.That(copy.Storage.Select(p => p.Key + p.Value.Alias + p.Value.Location.ResourceName + p.Value.Location.BundleName),
                Is.EqualTo(new[] { "3a3r3cat4_other", "5a5r5cat4_other", "7a7r7cat4_other" }));

            // Truncated JSON, non-JSON text and empty input each leave the three entries in place.
            foreach (var broken in new[] { "{\"values\": [", "not json", "" })
            {
                copy.FromJSON(broken);
                Assert.That(copy.Storage.Keys, Is.EqualTo(new uint[] { 3, 5, 7 }), broken);
            }
        }

        [Test]
        public void BundlePathsResolveFromTheBundleName()
        {
            // These two names resolve under StreamingAssets/Bundles, while cat4_other resolves to
            // the content server remotely and under the persistent data path locally.
            foreach (var name in new[] { "content", "cat4_content_extra" })
                Assert.That(new ResourceLocation("a", name).Remote, Is.EqualTo(Path.Combine(Application.streamingAssetsPath, "Bundles", name)));
            var other = new ResourceLocation("a", "cat4_other");
            Assert.That(other.Remote, Is.EqualTo(URLManager.ContentServer + "cat4_other"));
            Assert.That(other.Local, Is.EqualTo(Path.Combine(Application.persistentDataPath, "Bundles", "cat4_other")));
        }

        [Test]
        public void BundleAssetsLoadAtOnceLocallyAndAfterAFrameWhenDownloaded()
        {
            Texture2D cover = null, pic = null;
            // A content bundle asset is handed over before Load returns; book_cover is 64 by 48.
            new LoadableResource<Texture2D>(new ResourceLocation("book_cover", "content")).Load(t => cover = t);
            Assert.That(new[] { cover.width, cover.height }, Is.EqualTo(new[] { 64, 48 }));

            WriteBundle("cat4_remote", 8);
            Request("pic", "cat4_remote", t => pic = t);
            Assert.That(pic, Is.Null);
            MonoBehaviour.RunFrame();
            Assert.That(pic.width, Is.EqualTo(8));
        }

        [Test]
        public void SameFrameRequestsShareOneDownloadAndMissingAssetsGiveNull()
        {
            // missing and local start as real textures, so asserting null proves each callback ran
            // and passed null.
            Texture2D first = null, second = null, missing = new Texture2D(1, 1), local = missing;
            WriteBundle("cat4_remote", 8);
            Request("pic", "cat4_remote", t => first = t);
            // With the file deleted after the first request, second can still get the 8-pixel
            // picture only by sharing that request's download.
            File.Delete(Path.Combine(server, "cat4_remote"));
            Request("pic", "cat4_remote", t => second = t);
            Request("absent", "cat4_remote", t => missing = t);
            TestSetup.Settle();
            Assert.That(new[] { first.width, second.width }, Is.EqualTo(new[] { 8, 8 }));
            Assert.That(missing, Is.Null);
            new LoadableResource<Texture2D>(new ResourceLocation("absent", "content")).Load(t => local = t);
            Assert.That(local, Is.Null);
        }

        [Test]
        public void UnloadingBundlesMakesTheNextLoadReadTheBundleAgain()
        {
            // Loads pic from cat4_other and settles; the width tells which written copy was read.
            Func<int> width = () => Settled(c => Request("pic", "cat4_other", c)).width;
            WriteBundle("cat4_other", 8);
            Assert.That(width(), Is.EqualTo(8));
            // The 16-pixel rewrite is not read while the old bundle stays loaded; after
            // UnloadBundle the next load reads it, and UnloadAllBundles does the same for 24.
            WriteBundle("cat4_other", 16);
            Assert.That(width(), Is.EqualTo(8));
            MonoResourceLoader.UnloadBundle(new ResourceLocation("pic", "cat4_other"));
            Assert.That(width(), Is.EqualTo(16));
            WriteBundle("cat4_other", 24);
            MonoResourceLoader.UnloadAllBundles();
            Assert.That(width(), Is.EqualTo(24));
        }

        [Test]
        public void TextureLoaderGivesTheImageAtItsSizeAfterAFrame()
        {
            Texture2D texture = null;
            MonoTextureLoader.Load(WriteImage(10, 7), t => texture = t);
            Assert.That(texture, Is.Null);
            MonoBehaviour.RunFrame();
            Assert.That(new[] { texture.width, texture.height }, Is.EqualTo(new[] { 10, 7 }));
        }

        [Test]
        public void TextureLoaderServesTheCacheUntilUnloaded()
        {
            var url = WriteImage(10, 7);
            Func<Texture2D> load = () => Settled(c => MonoTextureLoader.Load(url, c));
            var first = load();
            // A rewritten file does not change a cached URL: Load hands back the same instance
            // during the call.
            WriteImage(5, 5);
            Texture2D again = null;
            MonoTextureLoader.Load(url, t => again = t);
            Assert.That(again, Is.SameAs(first));

            // Unloading a URL never loaded is tolerated; unloading the real one makes the next
            // load read the 5-by-5 file.
            MonoTextureLoader.UnloadTexture(url + "_unknown");
            MonoTextureLoader.UnloadTexture(url);
            Assert.That(load().width, Is.EqualTo(5));
            WriteImage(3, 3);
            MonoTextureLoader.UnloadAllTexture();
            Assert.That(load().width, Is.EqualTo(3));
        }

        [Test]
        public void AFailedDownloadLetsTheNextRequestForTheSameUrlDownloadAgain()
        {
            // Built like WriteImage's URL but before the file exists, so the first loads give
            // null.
            var url = new Uri(Path.Combine(server, "cat4_tex.jpg")).AbsoluteUri;
            Assert.That(Settled(c => Request("pic", "cat4_late", c)), Is.Null);
            Assert.That(Settled(c => MonoTextureLoader.Load(url, c)), Is.Null);
            // Once the files exist the same requests succeed, so a failed fetch does not stick.
            WriteBundle("cat4_late", 8);
            WriteImage(10, 7);
            Assert.That(Settled(c => Request("pic", "cat4_late", c)).width, Is.EqualTo(8));
            Assert.That(Settled(c => MonoTextureLoader.Load(url, c)).width, Is.EqualTo(10));
        }

        [Test]
        public void PreviewsComeFromTheirTexturesAndOnlyTodaysAliasIsDaily()
        {
            Assert.That(Settled(Library.Books.Get(0).LoadPreviewAsync).name, Is.EqualTo("book_cover"));
            // The fifth argument picks the preview texture: 1 gives house_preview, while 499,
            // unknown to the library, leaves PreviewResource and the callback null.
            Assert.That(Settled(new Page(402, "cat", "content", "cat4_stock", 1).LoadPreviewAsync).name, Is.EqualTo("house_preview"));
            var untextured = new Page(405, "cat", "content", "cat4_untextured", 499);
            Assert.That(untextured.PreviewResource, Is.Null);
            Assert.That(Settled(untextured.LoadPreviewAsync), Is.Null);
            // A page is today's daily picture when its alias is today's date as yyyyMMdd.
            Assert.That(new Page(404, "d", "cat4_other", DateTime.Now.ToString("yyyyMMdd")).IsTodayDailyPicture, Is.True);
            Assert.That(new Page(404, "d", "cat4_other", DateTime.Now.AddDays(-1).ToString("yyyyMMdd")).IsTodayDailyPicture, Is.False);
        }

        [Test]
        public void PagePreviewIsTheSavedOneOnlyWhileStateAndPreviewAreSaved()
        {
            var page = new Page(403, "cat", "content", "cat4_saved", 0);
            page.LoadImageDataAsync(d => { });
            var state = SavedImageState.CreateOrLoad(page);
            // A saved state alone keeps the texture preview; a saved 20-by-10 preview replaces it
            // until RemovePreview.
            state.Save();
            Assert.That(Settled(page.LoadPreviewAsync).name, Is.EqualTo("cat_preview"));
            state.SavePreview(new Texture2D(20, 10));
            var saved = Settled(page.LoadPreviewAsync);
            Assert.That(new[] { saved.width, saved.height }, Is.EqualTo(new[] { 20, 10 }));
            state.RemovePreview();
            Assert.That(Settled(page.LoadPreviewAsync).name, Is.EqualTo("cat_preview"));
        }
    }
}
