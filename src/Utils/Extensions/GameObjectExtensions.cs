/*
 * Makes a grid's cells square, sized as the root RectTransform width divided by column count times
 * 1.2. For example, width 600 and 4 columns give 125-unit cells. It does nothing if either
 * component is missing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Utils.Extensions
{
    public static class GameObjectExtensions
    {
        public static void UpdateGridScaleSize(this GameObject gridRoot)
        {
            var gridTransform = gridRoot.GetComponent<RectTransform>();
            var grid = gridRoot.GetComponentInChildren<GridLayoutGroup>();
            if (gridTransform != null && grid != null)
            {
                var numYCell = 1.2f;
                var x = gridTransform.rect.width / (grid.constraintCount * numYCell);
                grid.cellSize = Vector2.one * x;
            }
        }
    }
}
