/*
 * Checks how colouring progress persists per page: ImageStateManager holds the current page's
 * region-to-material state, Save writes it and an optional preview to a file named from the page
 * alias, and SavedImageState reads those files back. Pages made with one alias share a save, while
 * a different page ID swaps the in-memory state. Two camera tests cover PreviewGenerator's square
 * fitting and capture, and ScaleableCamera's viewport and bounds stretching. All save files land
 * under the temporary persistentDataPath set up before any test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ColoringBook.Serialization;
using Content;
using Game;
using NUnit.Framework;
using UI;
using UnityEngine;

namespace ColoringBook.Tests
{
    public class ProgressTests
    {
        /// <summary>
        /// Makes a page whose image data has been loaded; the callback is ignored.
        /// </summary>
        static Page LoadedPage(uint id, string alias)
        {
            var page = new Page(id, "house", "content", alias, 1);
            page.LoadImageDataAsync(d => { });
            return page;
        }

        static Bounds Box(float w, float h)
        {
            return new Bounds(new Vector3(), new Vector3(w, h, 0));
        }

        static int[] Materials(SavedImageState state)
        {
            // Material IDs by region, in the map's order.
            return state.MaterialsMap.Values.Select(r => r.MaterialID).ToArray();
        }

        [Test]
        public void ColouringProgressIsSavedReloadedPreviewedAndReset()
        {
            var page = LoadedPage(500, "prog5_a");
            ImageStateManager.CreateOrLoad(page);
            // A page with no save starts with all four regions at material 0.
            Assert.That(Materials(ImageStateManager.State), Is.EqualTo(new[] { 0, 0, 0, 0 }));
            ImageStateManager.Update(2, 7);
            ImageStateManager.Save();
            // The save name is the lowercase hex MD5 of the alias, not the page ID.
            var hash = System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("prog5_a"))).ToLowerInvariant();
            var path = Path.Combine(Application.persistentDataPath, "Saves", hash + ".cbsave");
            // The file lists one material per region in order; region 2 holds 7.
            Assert.That(File.ReadAllText(path), Is.EqualTo("{\"regions\":[0,0,7,0]}"));
            Assert.That(Materials(SavedImageState.CreateOrLoad(page)), Is.EqualTo(new[] { 0, 0, 7, 0 }));
            // Saving with no texture writes no preview.
            Assert.That(SavedImageState.HasPreview(page), Is.False);

            ImageStateManager.Save(new Texture2D(32, 16));
            Assert.That(SavedImageState.Exists(page) && SavedImageState.HasPreview(page), Is.True);
            var preview = SavedImageState.LoadPreview(page);
            Assert.That(new[] { preview.width, preview.height }, Is.EqualTo(new[] { 32, 16 }));

            ImageStateManager.Update(0, 3);
            // Region 0 was changed after the save, yet reloading the same page keeps 3, so
            // CreateOrLoad keeps the in-memory state of the current page rather than rereading the
            // file.
            ImageStateManager.CreateOrLoad(page);
            Assert.That(Materials(ImageStateManager.State), Is.EqualTo(new[] { 3, 0, 7, 0 }));
            // Reset clears both the saved colours and the preview.
            ImageStateManager.Reset();
            Assert.That(Materials(SavedImageState.CreateOrLoad(page)), Is.EqualTo(new[] { 0, 0, 0, 0 }));
            Assert.That(SavedImageState.HasPreview(page), Is.False);
        }

        /// <summary>Another page ID swaps the state in from its alias's file; a bad preview or region ID leaves saved colours alone.</summary>
        [Test]
        public void OtherPageLoadsByAliasAndFailedPreviewOrRegionKeepsColours()
        {
            ImageStateManager.CreateOrLoad(LoadedPage(501, "prog5_b"));
            ImageStateManager.Update(1, 5);
            // The test expects a RenderTexture given to Save to leave no preview while the colours
            // are still saved.
            ImageStateManager.Save(new RenderTexture(8, 8, 0));
            var twin = LoadedPage(502, "prog5_b");
            Assert.That(SavedImageState.HasPreview(twin), Is.False);
            // Only regions 0 to 3 exist, so region 9 throws; the saved 5 in region 1 is still
            // there afterwards.
            Assert.Throws<KeyNotFoundException>(() => ImageStateManager.Update(9, 1));

            // Same alias, different ID: the state is reloaded from the shared file and owned by
            // the new page.
            ImageStateManager.CreateOrLoad(twin);
            Assert.That(ImageStateManager.State.ParentPage, Is.SameAs(twin));
            Assert.That(Materials(ImageStateManager.State), Is.EqualTo(new[] { 0, 5, 0, 0 }));
        }

        [Test]
        public void PreviewGeneratorFitsSquareCameraAndCapturesSavedPreview()
        {
            var go = new GameObject("prog5_preview");
            // Adding PreviewGenerator brings a Camera with it and sets Active.
            go.AddComponent<PreviewGenerator>();
            var camera = go.GetComponent<Camera>();
            camera.aspect = 1.5f;
            PreviewGenerator.Active.SetCameraBounds(Box(4, 2));
            // Bounds of 4 by 2 force aspect 1 and size 2, half the larger side.
            Assert.That(new[] { camera.aspect, camera.orthographicSize }, Is.EqualTo(new[] { 1f, 2f }));

            var page = LoadedPage(503, "prog5_c");
            ImageStateManager.CreateOrLoad(page);
            ImageStateManager.Save(PreviewGenerator.Active.CapturePreview());
            var preview = SavedImageState.LoadPreview(page);
            Assert.That(new[] { preview.width, preview.height }, Is.EqualTo(new[] { 512, 512 }));
            Assert.That(camera.targetTexture, Is.Null);
            // After capture neither the camera target nor the active render texture is left set.
            Assert.That(RenderTexture.active, Is.Null);

            PreviewGenerator.Active.SetCameraBounds(Box(1, 6));
            Assert.That(camera.orthographicSize, Is.EqualTo(3f));
            PreviewGenerator.Active.SetCameraBounds(new Bounds());
            // Empty bounds give a floor of 0.01 rather than 0.
            Assert.That(camera.orthographicSize, Is.EqualTo(0.01f));
            Object.Destroy(go);
            // Destroying the object clears Active.
            Assert.That(PreviewGenerator.Active, Is.Null);
        }

        [Test]
        public void ScaleableCameraTakesViewportFromProviderAndStretchesToBounds()
        {
            Screen.width = 800;
            Screen.height = 600;
            var area = new GameObject("prog5_area").AddComponent<ScreenCoordinatesProvider>();
            area.GetComponent<RectTransform>().position = new Vector3(0, 100, 0);
            area.GetComponent<RectTransform>().rect = new Rect(0, 0, 800, 400);
            var go = new GameObject("prog5_camera");
            var camera = go.AddComponent<Camera>();
            var scaleable = go.AddComponent<ScaleableCamera>();
            scaleable.FOVRestrictor = area;
            // One frame lets ScaleableCamera copy the area's screen rectangle into the camera
            // viewport.
            MonoBehaviour.RunFrame();
            var r = camera.rect;
            // The 800×400 area at y 100 on an 800×600 screen gives y = 100/600 = 1/6 and height
            // 400/600 = 2/3.
            Assert.That(new[] { r.x, r.y, r.width, r.height }, Is.EqualTo(new[] { 0f, 1f / 6, 1f, 2f / 3 }).Within(1e-5f));
            Assert.That(camera.orthographicSize, Is.EqualTo(0.01f));

            scaleable.StretchToBounds(Box(10, 4));
            // The expected sizes match the larger of half the height and half the width over the
            // 2:1 viewport, grown by the padding: 10 by 4 gives 2.5 × 1.02 = 2.55, and 2 by 8 with
            // 0.1 gives 4 × 1.1 = 4.4.
            Assert.That(camera.orthographicSize, Is.EqualTo(2.55f).Within(1e-4f));
            scaleable.StretchToBounds(Box(2, 8), 0.1f);
            Assert.That(camera.orthographicSize, Is.EqualTo(4.4f).Within(1e-4f));
            Object.Destroy(go);
            Object.Destroy(area.gameObject);
        }
    }
}
