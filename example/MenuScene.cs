/*
 * Builds the menu's object tree in code and keeps handles to the parts the console host reads. The
 * singleton managers come first as top-level objects. Templates go under an inactive holder, and
 * the canvas is filled in while it is still inactive, with each component's fields assigned before
 * the canvas is switched on. Program then uses the public fields to find the containers and report
 * state. Child is the one helper every object goes through; it only names a new GameObject and
 * parents it.
 */
using Audio;
using Game;
using UI;
using UI.MainMenu;
using UI.MainMenu.GridBuilder;
using UI.MainMenu.PaletteBuilder;
using UI.Popups;
using UI.Popups.Content;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The objects Unity would load for the menu scene, built in code: managers, the main view with
    /// its buttons, preloader and popups, the page grid, the palette and the background.
    /// </summary>
    public class MenuScene
    {
        /// <summary>
        /// Build makes one material per entry, so the palette's material index i always has colour
        /// PaletteColors[i].
        /// </summary>
        public static readonly Color[] PaletteColors =
        {
            new Color(0.9f, 0.2f, 0.2f), new Color(1f, 0.6f, 0.1f), new Color(1f, 0.9f, 0.2f),
            new Color(0.3f, 0.8f, 0.3f), new Color(0.2f, 0.5f, 0.9f), new Color(0.6f, 0.3f, 0.8f)
        };

        /// <summary>
        /// Program's search by name starts here, so objects under Prefabs or the manager objects
        /// can never be tapped by name.
        /// </summary>
        public GameObject Root;
        public MainView MainView;
        public GridBuilder Grid;
        /// <summary>
        /// The Content object whose children are the grid's tiles; Find and Describe number them
        /// from one.
        /// </summary>
        public Transform GridContainer;
        public Transform PaletteContainer;
        public Image Background;
        public CanvasGroup Preloader;
        public SettingsPopup Settings;
        public Popup NoAds;
        /// <summary>
        /// The AudioSource on the SFXManager object, which Describe reads to report mute.
        /// </summary>
        public AudioSource Sound;

        /// <summary>
        /// Builds the scene inactive, sets every field the scene file would set, then activates it
        /// so that Awake runs as on load. Start runs on the first frame.
        /// </summary>
        public static MenuScene Build()
        {
            var scene = new MenuScene();

            // For six colours this gives materials named Material0 to Material5.
            var materials = new Material[PaletteColors.Length];
            for (var i = 0; i < materials.Length; i++)
            {
                materials[i] = new Material { name = "Material" + i, color = PaletteColors[i] };
            }

            // Made before anything asks for MaterialManager.Instance, so the singleton lookup
            // finds this object instead of creating an empty holder.
            new GameObject("MaterialManager").AddComponent<MaterialManager>().PaletteMaterials = materials;
            var sfx = new GameObject("SFXManager").AddComponent<SFXManager>();
            sfx.PencilClip = new AudioClip { name = "pencil" };
            scene.Sound = sfx.GetComponent<AudioSource>();
            new GameObject("GameManager").AddComponent<GameManager>();

            // Kept inactive, so the template components stay dormant and hidden, and outside Root
            // so they are never found by name.
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var tilePrefab = TilePrefab(prefabs.transform);
            // The get-more template carries only a Button and no UIPageItem, which is how
            // DescribeTile tells it apart.
            var getMorePrefab = Child("GetMoreTile", prefabs.transform);
            getMorePrefab.AddComponent<Button>();
            var swatchPrefab = SwatchPrefab(prefabs.transform);

            scene.Root = new GameObject("Canvas");
            // Stays inactive until every reference below is set.
            scene.Root.SetActive(false);
            var canvas = scene.Root.transform;

            scene.Background = Child("Background", canvas).AddComponent<SwitchableBackgroundColor>().GetComponent<Image>();

            var view = Child("MainView", canvas);
            scene.MainView = view.AddComponent<MainView>();
            scene.MainView.SettingsButton = Child("SettingsButton", view.transform).AddComponent<Button>();
            scene.MainView.GalleryButton = Child("GalleryButton", view.transform).AddComponent<Button>();
            scene.MainView.NoAdsButton = Child("NoAdsButton", view.transform).AddComponent<Button>();
            scene.Preloader = Child("Preloader", view.transform).AddComponent<CanvasGroup>();
            // The same CanvasGroup is held by the scene and by MainView, so Describe reports the
            // alpha of the group MainView uses.
            scene.MainView.PreloaderCanvasGroup = scene.Preloader;

            var settings = Child("SettingsPopup", view.transform);
            // The popup starts closed; Popup.Open activates it, and Describe treats activeSelf as
            // open.
            settings.SetActive(false);
            scene.Settings = settings.AddComponent<SettingsPopup>();
            // Popup.Awake hooks CloseButton and SettingsPopup.Awake hooks SoundToggle, so both
            // must be assigned before this object is first active.
            scene.Settings.CloseButton = Child("SettingsCloseButton", settings.transform).AddComponent<Button>();
            scene.Settings.SoundToggle = Child("SoundToggle", settings.transform).AddComponent<Toggle>();
            scene.MainView.SettingsPopup = scene.Settings;

            var noAds = Child("NoAdsPopup", view.transform);
            noAds.SetActive(false);
            scene.NoAds = noAds.AddComponent<Popup>();
            scene.NoAds.CloseButton = Child("NoAdsCloseButton", noAds.transform).AddComponent<Button>();
            scene.MainView.NoAdsPopup = scene.NoAds;

            var grid = Child("Grid", canvas);
            grid.AddComponent<RectTransform>().rect = new Rect(0f, 0f, 600f, 900f);
            var content = Child("Content", grid.transform);
            // Three columns per row of tiles.
            content.AddComponent<GridLayoutGroup>().constraintCount = 3;
            scene.GridContainer = content.transform;
            scene.Grid = grid.AddComponent<GridBuilder>();
            scene.Grid.ItemPrefab = tilePrefab;
            scene.Grid.ItemGetMorePrefab = getMorePrefab;
            // The same transform as GridContainer, so the tiles the builder places are the ones
            // Program numbers.
            scene.Grid.Container = content.transform;

            var palette = Child("Palette", canvas);
            scene.PaletteContainer = Child("Swatches", palette.transform).transform;
            var paletteBuilder = palette.AddComponent<PaletteBuilder>();
            paletteBuilder.Container = scene.PaletteContainer;
            paletteBuilder.PrefabColor = swatchPrefab;

            UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
            // Activated last, after all fields are wired.
            scene.Root.SetActive(true);
            return scene;
        }

        /// <summary>
        /// Runs frames until no coroutine runs, at most 100.
        /// </summary>
        public static void Settle()
        {
            // Stops at the first frame whose RunFrame result is not positive. For example, results
            // 2, 1, 0 mean three calls. A coroutine that never finishes is cut off after 100
            // frames.
            for (var i = 0; i < 100 && MonoBehaviour.RunFrame() > 0; i++)
            {
            }
        }

        /// <summary>
        /// Adds no components; each caller adds what the object needs.
        /// </summary>
        private static GameObject Child(string name, Transform parent)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent);
            return child;
        }

        private static GameObject TilePrefab(Transform parent)
        {
            var tile = Child("PageTile", parent);
            var item = tile.AddComponent<UIPageItem>();
            item.Button = tile.AddComponent<Button>();
            item.PageCover = Child("Cover", tile.transform).AddComponent<Image>();
            item.NoPictureText = Child("NoPictureText", tile.transform).AddComponent<Text>();
            item.DailyImageMark = Child("DailyImageMark", tile.transform);
            // The label sits under the mark, so hiding the mark also hides the label.
            item.DailyImageLabel = Child("DailyImageLabel", item.DailyImageMark.transform).AddComponent<Text>();
            return tile;
        }

        private static GameObject SwatchPrefab(Transform parent)
        {
            var swatch = Child("Swatch", parent);
            var view = swatch.AddComponent<ColorView>();
            view.button = swatch.AddComponent<Button>();
            view.ColorSprite = Child("Color", swatch.transform).AddComponent<Image>();
            view.Outline = Child("Outline", swatch.transform).AddComponent<Image>();
            // No swatch starts outlined; Describe adds "outlined" only while this Image is
            // enabled.
            view.Outline.enabled = false;
            return swatch;
        }
    }
}
