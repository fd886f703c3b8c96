/*
 * Drives the menu from the console. It settles the scene, prints a snapshot of one line per
 * visible fact, and then for each input line taps a target, settles again and prints only the
 * lines that are new since the last snapshot. Find turns "tile N" or "swatch N" into a container
 * child and otherwise searches the canvas by name. Describe reads the scene's fields and the
 * singletons. DescribeTile reads UIPageItem's private page through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ApplicationSupport;
using Game;
using UI.MainMenu.GridBuilder;
using UI.MainMenu.PaletteBuilder;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utility;

namespace Example
{
    /// <summary>
    /// The host's part: builds the menu scene, runs frames until the coroutines settle, prints the
    /// scene, then taps the GameObject each input line names and prints what changed.
    /// Arguments: an optional content server address, such as http://127.0.0.1:8080/.
    /// </summary>
    public static class Program
    {
        private static readonly FieldInfo tilePage = typeof(UIPageItem).GetField("page", BindingFlags.Instance | BindingFlags.NonPublic);

        public static void Main(string[] args)
        {
            // OnContentServer prefixes names such as iotd.json with this base.
            if (args.Length > 0) URLManager.ContentServer = args[0];

            var scene = MenuScene.Build();
            // Settling first lets the startup coroutines finish before the first snapshot.
            MenuScene.Settle();
            var before = Describe(scene);
            Console.WriteLine("== Scene");
            before.ForEach(Console.WriteLine);
            Console.WriteLine("== Type the name of a GameObject to tap (or 'tile N', 'swatch N'); an empty line or end of input quits.");

            string line;
            // Ends on end of input (null) or a blank or whitespace-only line.
            while (!string.IsNullOrWhiteSpace(line = Console.ReadLine()))
            {
                Console.WriteLine("> tap " + line.Trim());
                Console.WriteLine(Tap(scene, line.Trim()));
                MenuScene.Settle();
                var after = Describe(scene);
                // This is a set difference on whole lines. A line that only disappears is not
                // printed, and duplicate lines collapse. For example, "no-ads popup: closed"
                // turning into "open" prints just the open line.
                foreach (var changed in after.Except(before))
                {
                    Console.WriteLine("  now " + changed);
                }

                before = after;
            }
        }

        /// <summary>
        /// Taps a Button or flips a Toggle, as a touch would; inactive objects and disabled buttons
        /// take no taps.
        /// </summary>
        public static string Tap(MenuScene scene, string target)
        {
            var go = Find(scene, target);
            if (go == null) return "  no such object";
            // activeInHierarchy means a button inside a closed popup reports hidden even when the
            // button itself is active.
            if (!go.activeInHierarchy) return "  " + go.name + " is hidden";

            // A Toggle is checked before a Button, and setting isOn raises its onValueChanged,
            // which is how SettingsPopup mutes or unmutes.
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                toggle.isOn = !toggle.isOn;
                return "  " + go.name + " is " + (toggle.isOn ? "on" : "off");
            }

            var button = go.GetComponent<Button>();
            if (button == null || !button.enabled) return "  " + go.name + " takes no taps";
            button.onClick.Invoke();
            return "  tapped " + go.name;
        }

        private static GameObject Find(MenuScene scene, string target)
        {
            // "swatch 2" gives index 2 and child 1. "tile 0", a non-numeric index or an unknown
            // prefix falls through to the name search.
            var parts = target.Split(' ');
            int index;
            if (parts.Length == 2 && int.TryParse(parts[1], out index) && index >= 1)
            {
                var container = parts[0] == "tile" ? scene.GridContainer : parts[0] == "swatch" ? scene.PaletteContainer : null;
                // An index past the last child yields null instead of falling back to the name
                // search.
                if (container != null) return index <= container.childCount ? container.GetChild(index - 1).gameObject : null;
            }

            return FindInTree(scene.Root.transform, target);
        }

        /// <summary>
        /// Depth-first and parent before children, so with duplicate names the first one in child
        /// order wins.
        /// </summary>
        private static GameObject FindInTree(Transform node, string name)
        {
            if (node.gameObject.name == name) return node.gameObject;
            for (var i = 0; i < node.childCount; i++)
            {
                var found = FindInTree(node.GetChild(i), name);
                if (found != null) return found;
            }

            return null;
        }

        /// <summary>
        /// One line per thing the screen shows.
        /// </summary>
        public static List<string> Describe(MenuScene scene)
        {
            // A fixed line order keeps each fact on a stable line for the Except comparison in
            // Main.
            var lines = new List<string>
            {
                "active scene: " + SceneManager.GetActiveScene().name,
                "background: " + scene.Background.color,
                "grid cell size: " + scene.GridContainer.GetComponent<GridLayoutGroup>().cellSize,
                "image of the day: " + IOTDChecker.Instance.State
            };

            for (var i = 0; i < scene.GridContainer.childCount; i++)
            {
                // Numbered from one, matching the "tile N" form Find accepts.
                lines.Add("tile " + (i + 1) + ": " + DescribeTile(scene.GridContainer.GetChild(i).gameObject));
            }

            for (var i = 0; i < scene.PaletteContainer.childCount; i++)
            {
                var swatch = scene.PaletteContainer.GetChild(i).GetComponent<ColorView>();
                lines.Add("swatch " + (i + 1) + ": " + swatch.ColorSprite.color + (swatch.Outline.enabled ? ", outlined" : ""));
            }

            lines.Add("chosen material: " + MaterialManager.Active);
            lines.Add("settings popup: " + (scene.Settings.gameObject.activeSelf ? "open" : "closed") + ", sound toggle " + (scene.Settings.SoundToggle.isOn ? "on" : "off"));
            lines.Add("no-ads popup: " + (scene.NoAds.gameObject.activeSelf ? "open" : "closed"));
            lines.Add("sound: " + (scene.Sound.mute ? "muted" : "on") + ", clips played " + scene.Sound.Played.Count);
            lines.Add("preloader: " + (scene.Preloader.alpha > 0f ? "shown" : "hidden"));
            lines.Add("selected page: " + GameManager.Instance.SelectedPageId);
            // Events are numbered from one, with parameters appended as key=value when the
            // dictionary is not null; the list only grows, so each new event prints as a new line.
            lines.AddRange(AppMetrica.Instance.Events.Select((e, i) => "analytics event " + (i + 1) + ": " + e.Key
                + (e.Value == null ? "" : " " + string.Join(", ", e.Value.Select(p => p.Key + "=" + p.Value)))));
            return lines;
        }

        private static string DescribeTile(GameObject tile)
        {
            var item = tile.GetComponent<UIPageItem>();
            // A child without UIPageItem is the get-more tile MenuScene builds.
            if (item == null) return "get more";

            var page = (Content.Page) tilePage.GetValue(item);
            var cover = item.PageCover.sprite == null ? "none" : item.PageCover.sprite.texture.name + " " + item.PageCover.sprite.texture.width + "x" + item.PageCover.sprite.texture.height;
            return (page == null ? "no page" : "page " + page.ID + " '" + page.Alias + "'")
                + ", cover " + cover + (item.PageCover.enabled ? "" : " (hidden)")
                + (item.Button.enabled ? ", tappable" : "")
                + (item.DailyImageMark.activeSelf ? ", daily mark '" + item.DailyImageLabel.text.Replace("\n", " ") + "'" : "")
                + (item.NoPictureText.gameObject.activeSelf ? ", text '" + item.NoPictureText.text + "'" : "");
        }
    }
}
