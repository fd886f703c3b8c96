/*
 * Builds one swatch per material, passing index i for material i. It keeps a static reference to
 * the live palette so a swatch can clear every outline before marking itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI.MainMenu.PaletteBuilder
{
    public class PaletteBuilder : MonoBehaviour
    {
        public Transform Container;
        public GameObject PrefabColor;
        
        private List<ColorView> colorViews;

        public static PaletteBuilder Active { get; private set; }

        private void Start()
        {
            Active = this;
            colorViews = new List<ColorView>();
            Build();
        }

        private void Build()
        {
            for (var i = 0; i < MaterialManager.Materials.Length; i++)
            {
                var itemView = Instantiate(PrefabColor, Container).GetComponent<ColorView>();
                itemView.Init(i);
                colorViews.Add(itemView);
            }
        }

        public void DeselectAll()
        {
            foreach (var colorView in colorViews)
            {
                colorView.DisableOutline();
            }
        }

        /// <summary>
        /// Clears the static reference so it never points at a destroyed palette.
        /// </summary>
        public void OnDestroy() => 
            Active = null;
    }
}
