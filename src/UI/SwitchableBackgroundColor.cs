/*
 * In Start, sets the attached Image, fetched in Awake, to one fixed color, replacing whatever
 * color it had.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    [RequireComponent(typeof(Image))]
    public class SwitchableBackgroundColor : MonoBehaviour
    {
        private static readonly Color32 basicColor = new Color32(200, 200, 215, 255);
        private Image img;

        private void Awake()
        {
            img = GetComponent<Image>();
        }

        private void Start()
        {
            img.color = basicColor;
        }
    }
}
