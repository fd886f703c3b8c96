/*
 * A persistent singleton that holds the scene names and a selected page ID and switches scenes. It
 * raises a before-load notification only on the way into the game scene.
 */
using UnityEngine.SceneManagement;
using Utility;

namespace Game
{
    public class GameManager : AbstractMonoSingleton<GameManager>
    {
        public delegate void SceneLoadEvent(string sceneName);

        /// <summary>
        /// Starts as an empty delegate, so invoking it never hits null, even with no subscribers.
        /// </summary>
        private SceneLoadEvent onBeforeSceneLoad = delegate { };

        public string GameSceneName = "coloring_scene";

        public string MenuSceneName = "menu";

        public string GallerySceneName = "gallery_cross_promo";

        /// <summary>
        /// Holds -1 until something assigns a page.
        /// </summary>
        public int SelectedPageId = -1;

        /// <summary>
        /// The static event forwards to the singleton's delegate, so subscribing or unsubscribing
        /// goes through Instance.
        /// </summary>
        public static event SceneLoadEvent OnBeforeSceneLoad
        {
            add
            {
                Instance.onBeforeSceneLoad += value;
            }
            remove
            {
                Instance.onBeforeSceneLoad -= value;
            }
        }

        public static void GoToGameScene()
        {
            // Subscribers run synchronously before the async load starts, and they receive the
            // game scene's name.
            Instance.onBeforeSceneLoad(Instance.GameSceneName);
            SceneManager.LoadSceneAsync(Instance.GameSceneName);
        }

        public static void GoToMenuScene()
        {
            // Loads synchronously and raises no OnBeforeSceneLoad notification.
            SceneManager.LoadScene(Instance.MenuSceneName);
        }

        public static void GoToGalleryScene()
        {
            SceneManager.LoadScene(Instance.GallerySceneName);
        }
    }
}
