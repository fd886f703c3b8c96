/*
 * Wraps the whole texture in a new sprite with its pivot at the center.
 */
using UnityEngine;

namespace Utils.Extensions
{
    public static class Texture2DExtensions
    {
        public static Sprite ToSprite(this Texture2D tex)
        {
            return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), Vector2.one * 0.5f);
        }
    }
}
