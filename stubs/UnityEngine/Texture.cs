// Stand-in for Unity's textures and sprites: pixels live in memory as RGBA bytes, there is no GPU.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>Base of all textures: a size in pixels and RGBA pixels, top row first.</summary>
    public class Texture : Object
    {
        /// <summary>Width in pixels.</summary>
        public int width { get; protected set; }

        /// <summary>Height in pixels.</summary>
        public int height { get; protected set; }

        /// <summary>RGBA bytes, 4 per pixel, rows from the top (Unity's y counts from the bottom).</summary>
        internal byte[] pixels;
    }

    /// <summary>Pixel formats named by callers; every texture is kept as RGBA in memory.</summary>
    public enum TextureFormat { RGB24, RGBA32, ARGB32 }

    /// <summary>A texture whose pixels come from image files or from a render texture.</summary>
    public class Texture2D : Texture
    {
        /// <summary>A blank (all zero) texture of the given size.</summary>
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>A blank (all zero) texture; format and mipChain are ignored.</summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        /// <summary>Decodes PNG or JPEG data and takes its size and pixels; false (content kept) when it fails.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            if (image == null) return false;
            width = image.Width;
            height = image.Height;
            pixels = image.Data;
            return true;
        }

        /// <summary>The pixels encoded as JPEG with the given quality (1-100).</summary>
        public byte[] EncodeToJPG(int quality)
        {
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
                return stream.ToArray();
            }
        }

        /// <summary>Copies the source rectangle of RenderTexture.active to destX/destY, clipped to both textures.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            if (from == null) throw new InvalidOperationException("ReadPixels needs an active RenderTexture.");
            int sx = (int)source.x, sy = (int)source.y;
            int x0 = Math.Max(0, Math.Max(-sx, -destX));
            int x1 = Math.Min((int)source.width, Math.Min(from.width - sx, width - destX));
            int y0 = Math.Max(0, Math.Max(-sy, -destY));
            int y1 = Math.Min((int)source.height, Math.Min(from.height - sy, height - destY));
            for (int y = y0; y < y1 && x1 > x0; y++)
            {
                int fromRow = from.height - 1 - (sy + y), toRow = height - 1 - (destY + y);
                Buffer.BlockCopy(from.pixels, (fromRow * from.width + sx + x0) * 4, pixels, (toRow * width + destX + x0) * 4, (x1 - x0) * 4);
            }
        }

        /// <summary>Does nothing: there is no GPU copy to update.</summary>
        public void Apply() { }
    }

    /// <summary>A render target; nothing draws into it, so it stays opaque black.</summary>
    public class RenderTexture : Texture
    {
        /// <summary>An opaque black render texture; depth is ignored.</summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
            for (int i = 3; i < pixels.Length; i += 4) pixels[i] = 255;
        }

        /// <summary>The render texture that Texture2D.ReadPixels reads from.</summary>
        public static RenderTexture active { get; set; }
    }

    /// <summary>A rectangle of a texture with a pivot, as shown by UI images.</summary>
    public class Sprite : Object
    {
        /// <summary>The texture the sprite shows.</summary>
        public Texture2D texture { get; private set; }

        /// <summary>The part of the texture, in pixels.</summary>
        public Rect rect { get; private set; }

        /// <summary>The pivot as given to Create (fractions of the rect).</summary>
        public Vector2 pivot { get; private set; }

        /// <summary>A sprite showing rect of texture around pivot.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }
}
