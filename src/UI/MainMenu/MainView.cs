/*
 * Wires the main menu buttons for settings, gallery and no-ads, and shows a preloader overlay just
 * before any scene load. Awake starts the overlay hidden and lets input pass through it. The game
 * manager's before-load event then makes it fully visible and blocks input until the scene
 * changes.
 */
using Game;
using UI.Popups;
using UI.Popups.Content;
using UnityEngine;
using UnityEngine.UI;
using Utility;

namespace UI.MainMenu
{
    public partial class MainView : MonoBehaviour
    {
        public Button SettingsButton;
        public Button GalleryButton;
        public Button NoAdsButton;

        public CanvasGroup PreloaderCanvasGroup;

        private void Awake()
        {
            Subscribe();
            PreloaderCanvasGroup.alpha = 0;
            PreloaderCanvasGroup.interactable = false;
            PreloaderCanvasGroup.blocksRaycasts = false;
        }

        private void Subscribe()
        {
            SettingsButton.onClick.AddListener(OpenSettings);
            GalleryButton.onClick.AddListener(OpenGallery);
            NoAdsButton.onClick.AddListener(OpenNoAdsPopUp);
            
            GameManager.OnBeforeSceneLoad += ShowPreloader;
        }

        private void UnSubscribe()
        {
            if (GameManager.Destroyed) return;
            
            // Without this unsubscription, the static event would keep calling into this destroyed
            // view.
            GameManager.OnBeforeSceneLoad -= ShowPreloader;
        }

        private void OpenGallery()
        {
            GameManager.GoToGalleryScene();
        }

        private void ShowPreloader(string sceneName)
        {
            PreloaderCanvasGroup.alpha = 1;
            PreloaderCanvasGroup.interactable = true;
            PreloaderCanvasGroup.blocksRaycasts = true;
        }

        private void OnDestroy()
        {
            UnSubscribe();
        }
    }
}
