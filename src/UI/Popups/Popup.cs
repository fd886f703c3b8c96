using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups
{
    /// <summary>
    /// A window shown over the menu; its close button hides it.
    /// </summary>
    public class Popup : MonoBehaviour
    {
        public Button CloseButton;

        protected virtual void Awake()
        {
            CloseButton.onClick.AddListener(Close);
        }

        public void Open()
        {
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
