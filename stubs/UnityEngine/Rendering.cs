// Stand-in for UnityEngine's renderers, lights, cameras, materials, textures and sprites. Nothing is drawn:
// they hold the values the game sets; Texture2D keeps a real pixel buffer and encodes it as PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    // Renderer is a Component in Unity, yet has its own enabled flag (no OnEnable/OnDisable on renderers).
    public class Renderer : Component
    {
        [NonSerialized] Material _material; // each copy gets its own instance, like Unity's renderer.material

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        Vector2? _size;

        public Color color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; _size = null; }
        }

        // Follows the sprite until it is set.
        public Vector2 size
        {
            get { return _size ?? (m_Sprite != null ? (Vector2)m_Sprite.bounds.size : Vector2.zero); }
            set { _size = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteMask : Renderer { }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] _pixels;
        readonly TextureFormat _format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            _format = textureFormat;
            _pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color;
        }

        public void Apply() { }

        // Nothing is rendered, so the screen area read is opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 1f));
        }

        // Uncompressed-filter PNG (8 bits a channel, RGB for RGB24, RGBA otherwise); row 0 of the texture is the bottom.
        public byte[] EncodeToPNG()
        {
            bool alpha = _format != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * channels];
                for (int y = height - 1; y >= 0; y--)
                {
                    int i = 1;
                    for (int x = 0; x < width; x++)
                    {
                        Color c = _pixels[y * width + x];
                        row[i++] = ToByte(c.r);
                        row[i++] = ToByte(c.g);
                        row[i++] = ToByte(c.b);
                        if (alpha) row[i++] = ToByte(c.a);
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, width);
            WriteBE(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = (byte)(alpha ? 6 : 2);
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte ToByte(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }

        static void WriteBE(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            WriteBE(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
            foreach (byte d in data) crc = Crc(crc, d);
            var tail = new byte[4];
            WriteBE(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }

    public class Sprite : Object
    {
        // A blank sprite is one unit square.
        public Bounds bounds { get; private set; } = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));

        // 100 pixels a unit, the pivot given as a fraction of the rect.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            var size = new Vector3(rect.width / 100f, rect.height / 100f, 0f);
            var center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
            return new Sprite { bounds = new Bounds(center, size) };
        }
    }

    public static class RectTransformUtility
    {
        // The point is taken in the rect's own space (an overlay canvas: screen units are world units; the camera is not used).
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 p = rect.InverseTransformPoint(screenPoint);
            Rect r = rect.rect;
            return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum StencilOp { Keep = 0 }
    public enum CompareFunction { NotEqual = 6 }
    public enum ColorWriteMask { All = 15 }
}
