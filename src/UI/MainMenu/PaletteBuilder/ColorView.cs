/*
 * A palette swatch bound to one material index. It takes that material's color as both its fill
 * and its button's normal tint. On click, it makes the material active, plays the pencil sound,
 * has the palette clear every outline, and then outlines itself.
 */
using Audio;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Utility;

namespace UI.MainMenu.PaletteBuilder
{
    public class ColorView : MonoBehaviour
    {
        public Image ColorSprite;
        public Button button;
        public Image Outline;
        private int index;

        public void Init(int index)
        {
            this.index = index;
            button.onClick.AddListener(ChooseColor);

            // Button colors is a struct copy, so it is edited and then assigned back.
            var tmpColors = button.colors;
            tmpColors.normalColor = MaterialManager.Materials[index].color;
            ColorSprite.color = MaterialManager.Materials[index].color;
            button.colors = tmpColors;

            if(MaterialManager.Active == index)EnableOutline();
        }

        private void ChooseColor()
        {
            MaterialManager.Active = index;
            SFXManager.Instance.OnPressPencil();
            PaletteBuilder.Active.DeselectAll();
            EnableOutline();
        }

        private void EnableOutline()
        {
            Outline.enabled = true;
        }

        public void DisableOutline()
        {
            Outline.enabled = false;
        }
    }
}
