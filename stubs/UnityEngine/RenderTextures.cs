// Stand-in for the Unity engine's Texture, Texture2D, TextureFormat, Cubemap and Sprite (engine
// stand-in; see README). A Texture2D keeps its size and the PNG image it holds: EncodeToPNG gives a
// real PNG (a blank one of the texture's size until an image was loaded), LoadImage takes a PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4,
        DXT1 = 10
    }

    public class Texture : Object
    {
    }

    public sealed class Cubemap : Texture
    {
    }

    // A sprite is a part of a texture; only the texture is kept.
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; }
    }

    public sealed class Texture2D : Texture
    {
        private static readonly byte[] s_Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        private int m_Width;
        private int m_Height;
        private byte[] m_Png;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        public byte[] EncodeToPNG()
        {
            if (m_Png == null)
            {
                m_Png = BlankPng(m_Width, m_Height);
            }
            return (byte[])m_Png.Clone();
        }

        // Takes a PNG image: the texture gets its size. Other data is refused.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 33 || !data.AsSpan(0, 8).SequenceEqual(s_Signature)
                || data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
            {
                return false;
            }
            m_Width = ReadInt(data, 16);
            m_Height = ReadInt(data, 20);
            m_Png = (byte[])data.Clone();
            return true;
        }

        private static int ReadInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        // An all-transparent 8-bit RGBA image.
        private static byte[] BlankPng(int width, int height)
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(s_Signature, 0, s_Signature.Length);
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            WriteInt(b, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                b[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            WriteInt(b, 8 + data.Length, (int)~crc);
            s.Write(b, 0, b.Length);
        }
    }
}
