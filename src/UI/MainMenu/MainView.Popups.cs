/*
 * Holds MainView's two popup references; each open call activates its popup through Popup.Open.
 */
using UI.Popups;
using UI.Popups.Content;

namespace UI.MainMenu
{
    public partial class MainView
    {
        public SettingsPopup SettingsPopup;
        public Popup NoAdsPopup;

        private void OpenSettings()
        {
            SettingsPopup.Open();
        }

        private void OpenNoAdsPopUp()
        {
            NoAdsPopup.Open();
        }
    }
}
