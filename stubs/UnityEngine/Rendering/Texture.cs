// Stands in for the Unity engine's textures: Texture, Texture2D (a real Color32 pixel array, PNG through BigGustave),
// RenderTexture (its own pixel store) and their enums. Row 0 is the bottom row, as in the engine.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        internal Color32[] pixels;
        internal int w;
        internal int h;

        public int width { get { return w; } }
        public int height { get { return h; } }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;

        internal override Object CloneObject()
        {
            Texture copy = (Texture)base.CloneObject();
            copy.pixels = (Color32[])pixels.Clone();
            return copy;
        }

        internal void Allocate(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color32[Math.Max(0, width * height)];
        }

        // Copies the source's pixels into this one, scaled to this size (nearest pixel).
        internal void CopyScaled(Texture src)
        {
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    pixels[y * w + x] = src.pixels[(y * src.h / h) * src.w + x * src.w / w];
                }
            }
        }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Allocate(width, height);
        }

        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % w) + w) % w;
                y = ((y % h) + h) % h;
            }
            else
            {
                x = Mathf.Clamp(x, 0, w - 1);
                y = Mathf.Clamp(y, 0, h - 1);
            }
            return y * w + x;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h)
            {
                pixels[y * w + x] = color;
            }
        }

        public Color[] GetPixels()
        {
            return GetPixels(0, 0, w, h);
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    result[j * blockWidth + i] = pixels[(y + j) * w + x + i];
                }
            }
            return result;
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, w, h, colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (x < 0 || y < 0 || x + blockWidth > w || y + blockHeight > h || colors.Length < blockWidth * blockHeight)
            {
                throw new ArgumentException("Texture2D.SetPixels: block does not fit the texture or the array is too small");
            }
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    pixels[(y + j) * w + x + i] = colors[j * blockWidth + i];
                }
            }
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length < pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels32: the array is too small");
            }
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>
        /// Empty in this stub because reads and writes go straight to the pixel array, while Unity
        /// needs Apply to upload changed pixels before they are drawn.
        /// </summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        // Reads from RenderTexture.active; with none active the screen gives blank pixels.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
            {
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    Color32 c = rt != null && sx < rt.w && sy < rt.h ? rt.pixels[sy * rt.w + sx] : new Color32(0, 0, 0, 0);
                    SetPixel(destX + i, destY + j, c);
                }
            }
        }

        public byte[] EncodeToPNG()
        {
            BigGustave.PngBuilder png = BigGustave.PngBuilder.Create(w, h, true);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    png.SetPixel(new BigGustave.Pixel(c.r, c.g, c.b, c.a, false), x, h - 1 - y);
                }
            }
            return png.Save();
        }

        public bool LoadImage(byte[] data)
        {
            BigGustave.Png png;
            try
            {
                // Only PNG data decodes in this stub; JPG data, which Unity's LoadImage also
                // accepts, fails to open here and returns false, leaving the texture unchanged.
                png = BigGustave.Png.Open(data);
            }
            catch (Exception)
            {
                return false;
            }
            Allocate(png.Width, png.Height);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    BigGustave.Pixel p = png.GetPixel(x, h - 1 - y);
                    pixels[y * w + x] = new Color32(p.R, p.G, p.B, p.A);
                }
            }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        static readonly bool resetHooked = Hook();
        public int depth;
        public RenderTextureFormat format;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.depth = depth;
            this.format = format;
            Allocate(width, height);
        }

        static bool Hook()
        {
            EngineHost.Resetting += () => active = null;
            return true;
        }

        // The pixel store exists from the start; nothing is held on a device.
        public bool Create()
        {
            return true;
        }

        /// <summary>
        /// Empty in this stub, so the pixels stay readable after a release, while Unity frees the
        /// texture's GPU memory.
        /// </summary>
        public void Release()
        {
        }
    }
}
