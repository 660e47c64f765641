// Stand-in for Unity's assets and Resources: every Resources.Load succeeds with a blank
// placeholder (a prefab GameObject that grows children and widgets on demand, or a blank
// sprite, texture, material or audio clip), cached per type and path as Unity caches assets.
// Texture2D.EncodeToPNG writes a real PNG of the texture's size (plain white).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public enum TextureFormat
    {
        ARGB32 = 5,
    }

    public sealed class Texture2D : Texture
    {
        private readonly int m_Width;
        private readonly int m_Height;

        internal Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which copies pixels from the active render
        /// target, so EncodeToPNG still gives plain white.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>
        /// Empty here, while Unity uploads the texture's changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>An 8-bit RGBA PNG of width x height, every pixel opaque white.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });

            var header = new byte[13];
            WriteBigEndian(header, 0, (uint)m_Width);
            WriteBigEndian(header, 4, (uint)m_Height);
            header[8] = 8; // bit depth
            header[9] = 6; // RGBA
            WriteChunk(png, "IHDR", header);

            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + m_Width * 4];
                Array.Fill(row, (byte)255, 1, m_Width * 4); // filter byte 0, then white pixels
                for (int y = 0; y < m_Height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            WriteBigEndian(len, 0, (uint)data.Length);
            s.Write(len);
            var typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                typeAndData[i] = (byte)type[i];
            }
            Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
            s.Write(typeAndData);
            var crc = new byte[4];
            WriteBigEndian(crc, 0, Crc32(typeAndData));
            s.Write(crc);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public int width { get; set; }

        public int height { get; set; }
    }

    public sealed class Sprite : Object
    {
        internal Sprite()
        {
            texture = new Texture2D(100, 100);
        }

        public Texture2D texture { get; }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        /// <summary>
        /// All three setters ignore their arguments here, while Unity sets the named shader
        /// property.
        /// </summary>
        public void SetTexture(string name, Texture value)
        {
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool m_IsDone;
        internal volatile float m_Progress;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_Progress; }
        }

        internal void Finish()
        {
            m_Progress = 1f;
            m_IsDone = true;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> s_Loaded = new Dictionary<(Type, string), Object>();

        /// <summary>
        /// Never null. A GameObject is a placeholder prefab named after the path's last part: not
        /// in the scene, with a RectTransform; Instantiate gives a working copy.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            lock (s_Loaded)
            {
                // A path with no asset still gets a placeholder here, while Unity's Resources.Load
                // returns null.
                if (!s_Loaded.TryGetValue((typeof(T), path), out Object asset))
                {
                    asset = Create(typeof(T), path.Substring(path.LastIndexOf('/') + 1));
                    s_Loaded[(typeof(T), path)] = asset;
                }
                return (T)asset;
            }
        }

        private static Object Create(Type type, string name)
        {
            Object asset;
            if (type == typeof(GameObject))
            {
                asset = new GameObject(name, true) { m_Placeholder = true };
            }
            else if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                asset = new Texture2D(100, 100);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            asset.name = name;
            asset.m_IsAsset = true;
            return asset;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The request is finished before it is returned, so isDone is true at once, while in
            // Unity the load completes over later frames.
            var request = new ResourceRequest { asset = Load<T>(path) };
            request.Finish();
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing and is done at once, and s_Loaded keeps every asset, whereas Unity
            // unloads assets that nothing references.
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}
