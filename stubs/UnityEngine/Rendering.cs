// Plain stand-in for the Unity engine (which can't run here): rendering without a renderer. Camera (a plain
// orthographic screen/world mapping), Canvas, renderers, materials, textures, sprites and TextMesh keep their
// values; Texture2D.EncodeToPNG writes a valid blank PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first enabled Camera on an active scene object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_SceneObjects.ToArray())
                {
                    if (go.m_Destroyed || go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    foreach (Component c in go.m_Components)
                    {
                        Camera cam = c as Camera;
                        if (!ReferenceEquals(cam, null) && !cam.m_Destroyed && cam.enabled)
                            return cam;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Every camera is treated as orthographic here, while Unity's default camera is
        /// perspective, whose screen points map along diverging rays.
        /// </summary>
        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float k = UnitsPerPixel;
            return t.position + t.right * ((position.x - Screen.width / 2f) * k) + t.up * ((position.y - Screen.height / 2f) * k)
                + t.forward * position.z;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            float k = UnitsPerPixel;
            Vector3 d = position - t.position;
            return new Vector3(Vector3.Dot(d, t.right) / k + Screen.width / 2f, Vector3.Dot(d, t.up) / k + Screen.height / 2f,
                Vector3.Dot(d, t.forward));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
        }
    }

    public sealed class Canvas : Behaviour
    {
    }

    public class Renderer : Component
    {
        internal Material[] m_Materials = new Material[0];
        internal bool m_Instanced;

        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material (a copy of the shared one, made on first get).</summary>
        public Material material
        {
            get
            {
                Instance();
                return m_Materials[0];
            }
            set
            {
                if (m_Materials.Length == 0)
                    m_Materials = new Material[1];
                m_Materials[0] = value;
                m_Instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
                m_Instanced = true;
            }
        }

        void Instance()
        {
            if (m_Instanced && m_Materials.Length > 0)
                return;
            if (m_Materials.Length == 0)
            {
                m_Materials = new[] { new Material() };
            }
            else
            {
                for (int i = 0; i < m_Materials.Length; i++)
                    m_Materials[i] = ReferenceEquals(m_Materials[i], null) ? new Material() : new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
            }
            m_Instanced = true;
        }

        internal override void OnCloned(Component original)
        {
            m_Instanced = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Material : Object
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        /// <summary>A blank material (Unity needs a Shader here; the stand-in has none).</summary>
        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        public Color color
        {
            get
            {
                Color c;
                return m_Colors.TryGetValue("_Color", out c) ? c : Color.white;
            }
            set { m_Colors["_Color"] = value; }
        }

        public Texture mainTexture
        {
            get
            {
                Texture t;
                return m_Textures.TryGetValue("_MainTex", out t) ? t : null;
            }
            set { m_Textures["_MainTex"] = value; }
        }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        internal override Object CloneAsset() { return new Material(this); }
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// mipChain is ignored; the stub has no mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        /// <summary>
        /// Empty: Unity copies pixels from the active render target here, but this stub keeps no
        /// pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>
        /// Empty, where Unity uploads pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>A valid PNG of this size, all black (the stand-in keeps no pixels).</summary>
        public byte[] EncodeToPNG() { return Png.Blank(m_Width, m_Height); }

        /// <summary>Takes the size from the PNG header (false when the data is not a PNG).</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            // Only PNG is recognised, while Unity's LoadImage also takes JPG; the pixels are never
            // read, only the width and height.
            if (!Png.TryReadSize(data, out w, out h))
                return false;
            m_Width = w;
            m_Height = h;
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        /// <summary>A blank sprite (Unity makes sprites with Sprite.Create; the host may use either).</summary>
        public Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    // PNG writing and header reading for the blank images (zlib from System.IO.Compression, CRC-32 here).
    internal static class Png
    {
        static readonly byte[] Signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        static uint[] s_CrcTable;

        public static byte[] Blank(int width, int height)
        {
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            MemoryStream png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);

            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;   // bit depth
            // Always RGB without alpha, even for RGBA32 textures, where Unity's EncodeToPNG keeps
            // the alpha channel.
            header[9] = 2;   // colour type: RGB
            WriteChunk(png, "IHDR", header);

            byte[] row = new byte[1 + width * 3];   // filter byte 0, then black pixels
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < height; y++)
                    z.Write(row, 0, row.Length);
            }
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public static bool TryReadSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (data == null || data.Length < 24)
                return false;
            for (int i = 0; i < Signature.Length; i++)
            {
                if (data[i] != Signature[i])
                    return false;
            }
            if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
                return false;
            width = (int)ReadBigEndian(data, 16);
            height = (int)ReadBigEndian(data, 20);
            return width > 0 && height > 0;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteBigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
                head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = UpdateCrc(0xFFFFFFFFu, head, 4, 4);
            crc = UpdateCrc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            WriteBigEndian(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static uint UpdateCrc(uint crc, byte[] buffer, int offset, int count)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            for (int i = offset; i < offset + count; i++)
                crc = s_CrcTable[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        static void WriteBigEndian(byte[] b, int offset, uint v)
        {
            b[offset] = (byte)(v >> 24);
            b[offset + 1] = (byte)(v >> 16);
            b[offset + 2] = (byte)(v >> 8);
            b[offset + 3] = (byte)v;
        }

        static uint ReadBigEndian(byte[] b, int offset)
        {
            return ((uint)b[offset] << 24) | ((uint)b[offset + 1] << 16) | ((uint)b[offset + 2] << 8) | b[offset + 3];
        }
    }
}
