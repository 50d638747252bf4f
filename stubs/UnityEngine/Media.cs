// Stand-in for UnityEngine's textures, sprites and fonts: Texture2D keeps its pixels in memory
// (decoded by StbImageSharp, encoded by StbImageWriteSharp); there is no renderer, so the screen is blank.
using System;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] pixels; // rows top to bottom, 3 (RGB24) or 4 (RGBA32) bytes a pixel
        int comps;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height;
            comps = textureFormat == TextureFormat.RGB24 ? 3 : 4;
            pixels = new byte[width * height * comps];
        }

        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = img.Width; height = img.Height; comps = 4; pixels = img.Data;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height,
                comps == 3 ? StbImageWriteSharp.ColorComponents.RedGreenBlue : StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }

        // Copies the screen's rectangle to (destX, destY), counted from the bottom left as in Unity.
        // Nothing is drawn on the stand-in screen, so what it reads is opaque black. As in Unity,
        // the screen can only be read once the frame is drawn (after WaitForEndOfFrame).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (!Engine.drawing) Debug.LogError("ReadPixels: the screen is read outside the drawn frame");
            int w = Math.Min((int)source.width, width - destX), h = Math.Min((int)source.height, height - destY);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int i = ((height - 1 - destY - y) * width + destX + x) * comps;
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
                    if (comps == 4) pixels[i + 3] = 255;
                }
        }

        // Would upload the pixels to the graphics card (there is none); the memory copy is kept unless told not to.
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { if (makeNoLongerReadable) pixels = null; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Font : Object { }
}
