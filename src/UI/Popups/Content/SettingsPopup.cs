using Audio;
using UnityEngine.UI;

namespace UI.Popups.Content
{
    /// <summary>
    /// Settings window: its sound toggle mutes and unmutes the sound effects.
    /// </summary>
    public class SettingsPopup : Popup
    {
        public Toggle SoundToggle;

        protected override void Awake()
        {
            base.Awake();
            SoundToggle.onValueChanged.AddListener(OnSoundToggled);
        }

        private void OnSoundToggled(bool soundOn)
        {
            ISoundManager sound = SFXManager.Instance;
            if (soundOn)
            {
                sound.UnMute();
            }
            else
            {
                sound.Mute();
            }
        }
    }
}
