/*
 * Drives the menu scene end to end: a one-time setup points the content server at a closed
 * loopback port, snapshots the library's pages and builds the scene, and every test then reads or
 * taps that single shared scene. The tests check grid layout, page and daily tiles, popups, sound,
 * palette and background. Because the scene, GameManager, AppMetrica and IOTDChecker are shared,
 * tests compare against counts taken at build time or just before their own action. The daily test
 * starts a real content server mid-run and repoints URLManager at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ApplicationSupport;
using Audio;
using Content;
using Example;
using Game;
using NUnit.Framework;
using UI.MainMenu.GridBuilder;
using UI.MainMenu.PaletteBuilder;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utility;

namespace ColoringBook.Tests
{
    /// <summary>
    /// The menu scene as the example host builds it, first with the content server down.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Built once for the whole fixture; tests change its state in place.
        /// </summary>
        private MenuScene scene;
        /// <summary>
        /// Pages at build time, so later additions to the library, such as a downloaded daily page,
        /// don't change the expected tile count.
        /// </summary>
        private List<Page> pagesAtBuild;

        [OneTimeSetUp]
        public void BuildMenuWithServerDown()
        {
            // Nothing listens on this port, so the daily-picture check fails and IOTDChecker
            // reaches FAILED, as the daily test expects.
            URLManager.ContentServer = "http://127.0.0.1:" + FreePort() + "/";
            pagesAtBuild = Library.Pages.Storage.Values.ToList();
            scene = MenuScene.Build();
            // Lets the build's coroutines, including the failing daily download, finish before any
            // test runs.
            TestSetup.Settle();
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick an unused loopback port; the listener is stopped so
        /// the port is free when the caller uses it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A refused connect throws SocketException, which reads as nothing listening yet.
        /// </summary>
        private static bool Listening(int port)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Dispose();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private GameObject[] Tiles()
        {
            // Tiles in child order, which is grid order.
            return Enumerable.Range(0, scene.GridContainer.childCount).Select(i => scene.GridContainer.GetChild(i).gameObject).ToArray();
        }

        /// <summary>
        /// Finds a page's tile by matching its cover texture name to the page's preview resource
        /// name.
        /// </summary>
        private GameObject TileOf(uint pageId)
        {
            var cover = Library.Pages.Get(pageId).PreviewResource.ResourceName;
            // The null check skips the trailing get-more tile, which has no UIPageItem, and ?.
            // skips tiles whose cover has no sprite.
            return Tiles().First(t => t.GetComponent<UIPageItem>() != null && t.GetComponent<UIPageItem>().PageCover.sprite?.texture.name == cover);
        }

        [Test]
        public void GridHasDailyTileFirstOneTilePerPageAndGetMoreLast()
        {
            var tiles = Tiles();
            // One daily tile plus one per page plus the get-more tile; with 5 pages that is 7
            // tiles.
            Assert.That(tiles.Length, Is.EqualTo(pagesAtBuild.Count + 2));
            Assert.That(tiles[0].GetComponent<UIPageItem>().DailyImageMark.activeSelf, Is.True);
            var covers = tiles.Skip(1).Take(pagesAtBuild.Count).Select(t => t.GetComponent<UIPageItem>().PageCover.sprite.texture.name);
            Assert.That(covers, Is.EquivalentTo(pagesAtBuild.Select(p => p.PreviewResource.ResourceName)));
            // Cells are square, 600 / 3.6 ≈ 166.67 on each side.
            Assert.That(scene.GridContainer.GetComponent<GridLayoutGroup>().cellSize == Vector2.one * (600f / (3 * 1.2f)), Is.True);

            Assert.That(tiles.Last().GetComponent<UIPageItem>(), Is.Null);
            // Tap names count from one, so "tile N" with N = tiles.Length is the last, get-more
            // tile.
            Program.Tap(scene, "tile " + tiles.Length);
            Assert.That(SceneManager.GetActiveScene().name, Is.EqualTo("gallery_cross_promo"));
        }

        [Test]
        public void TappingPageTileSelectsReportsShowsPreloaderAndLoadsColoringScene()
        {
            TileOf(1).GetComponent<Button>().onClick.Invoke();

            Assert.That(GameManager.Instance.SelectedPageId, Is.EqualTo(1));
            var reported = AppMetrica.Instance.Events.Last();
            Assert.That(reported.Key, Is.EqualTo("PICTURE_SELECT"));
            Assert.That(reported.Value["parameter"], Is.EqualTo(2));
            Assert.That(scene.Preloader.alpha, Is.EqualTo(1f));
            Assert.That(scene.Preloader.blocksRaycasts, Is.True);
            Assert.That(SceneManager.GetActiveScene().name, Is.EqualTo("coloring_scene"));
        }

        [Test]
        public void DailyTileReportsFailureThenShowsTodaysDownloadedPage()
        {
            var daily = Tiles()[0].GetComponent<UIPageItem>();
            // The setup's closed port leaves the daily check failed, so the tile shows the
            // connection message with cover and button both disabled.
            Assert.That(IOTDChecker.Instance.State, Is.EqualTo(IOTDChecker.IOTDState.FAILED));
            Assert.That(daily.NoPictureText.text, Is.EqualTo("Please, check your Internet connection"));
            Assert.That(daily.PageCover.enabled || daily.Button.enabled, Is.False);

            var port = FreePort();
            Task.Run(() => ContentServer.Program.Main(new[] { port.ToString() }));
            // Polls up to 100 times at 50 ms, about five seconds, and goes on even if the server
            // never answers.
            for (var i = 0; i < 100 && !Listening(port); i++) System.Threading.Thread.Sleep(50);
            URLManager.ContentServer = "http://127.0.0.1:" + port + "/";
            IOTDChecker.Instance.LoadIOTD();
            // The text switches to loading at once, before Settle runs the download.
            Assert.That(daily.NoPictureText.text, Is.EqualTo("Loading..."));
            TestSetup.Settle();

            Assert.That(IOTDChecker.IsIOTDReady, Is.True);
            Assert.That(daily.NoPictureText.gameObject.activeSelf, Is.False);
            Assert.That(daily.PageCover.sprite.texture.name, Is.EqualTo("daily_preview"));
            Assert.That(daily.PageCover.sprite.texture.width, Is.EqualTo(128));
            // A second load once the picture is ready; the click after it must still add exactly
            // one event.
            IOTDChecker.Instance.LoadIOTD();
            TestSetup.Settle();
            var events = AppMetrica.Instance.Events.Count;
            daily.Button.onClick.Invoke();
            Assert.That(AppMetrica.Instance.Events.Count, Is.EqualTo(events + 1));
            // The selected page comes from the library and is flagged as today's daily picture.
            Assert.That(Library.Pages.Get((uint) GameManager.Instance.SelectedPageId).IsTodayDailyPicture, Is.True);
        }

        [Test]
        public void ButtonsOpenAndClosePopupsToggleSoundAndOpenGallery()
        {
            var sound = SFXManager.Instance.GetComponent<AudioSource>();
            Program.Tap(scene, "SettingsButton");
            Assert.That(scene.Settings.gameObject.activeSelf, Is.True);
            // Tapping the toggle twice must bring mute back to false, leaving sound on for later
            // tests.
            Program.Tap(scene, "SoundToggle");
            Assert.That(sound.mute, Is.True);
            Program.Tap(scene, "SoundToggle");
            Assert.That(sound.mute, Is.False);
            Program.Tap(scene, "SettingsCloseButton");
            Assert.That(scene.Settings.gameObject.activeSelf, Is.False);

            Program.Tap(scene, "NoAdsButton");
            Assert.That(scene.NoAds.gameObject.activeSelf, Is.True);
            Program.Tap(scene, "NoAdsCloseButton");
            Assert.That(scene.NoAds.gameObject.activeSelf, Is.False);

            Program.Tap(scene, "GalleryButton");
            Assert.That(SceneManager.GetActiveScene().name, Is.EqualTo("gallery_cross_promo"));
        }

        [Test]
        public void PaletteHasOneSwatchPerMaterialAndTapPicksOutlinesAndPlaysPencil()
        {
            var swatches = Enumerable.Range(0, scene.PaletteContainer.childCount).Select(i => scene.PaletteContainer.GetChild(i).GetComponent<ColorView>()).ToArray();
            // Swatches follow the material list in order, one per material.
            Assert.That(swatches.Select(s => s.ColorSprite.color), Is.EqualTo(MaterialManager.Materials.Select(m => m.color)));
            var played = SFXManager.Instance.GetComponent<AudioSource>().Played.Count;

            // Tap names count from one while MaterialManager.Active counts from zero: "swatch 3"
            // gives Active 2 and outlines only the third of six swatches.
            Program.Tap(scene, "swatch 3");

            Assert.That(MaterialManager.Active, Is.EqualTo(2));
            Assert.That(swatches.Select(s => s.Outline.enabled), Is.EqualTo(new[] { false, false, true, false, false, false }));
            Assert.That(SFXManager.Instance.GetComponent<AudioSource>().Played.Count, Is.EqualTo(played + 1));
        }

        [Test]
        public void BackgroundTakesBasicColourAtStart()
        {
            Assert.That(scene.Background.color, Is.EqualTo((Color) new Color32(200, 200, 215, 255)));
        }
    }
}
