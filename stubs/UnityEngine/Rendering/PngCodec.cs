// Stand-in for the Unity engine's PNG image encoding and decoding used by Texture2D.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    internal static class PngCodec
    {
        private static readonly byte[] s_signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] s_crcTable;

        public static byte[] Encode(Color32[] pixels, int width, int height)
        {
            using (MemoryStream output = new MemoryStream())
            {
                output.Write(s_signature, 0, s_signature.Length);
                byte[] header = new byte[13];
                WriteInt(header, 0, width);
                WriteInt(header, 4, height);
                header[8] = 8;
                header[9] = 6;
                WriteChunk(output, "IHDR", header);
                using (MemoryStream raw = new MemoryStream())
                {
                    using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
                    {
                        byte[] row = new byte[1 + width * 4];
                        for (int y = height - 1; y >= 0; y--)
                        {
                            for (int x = 0; x < width; x++)
                            {
                                Color32 c = pixels[y * width + x];
                                int o = 1 + x * 4;
                                row[o] = c.r;
                                row[o + 1] = c.g;
                                row[o + 2] = c.b;
                                row[o + 3] = c.a;
                            }
                            zlib.Write(row, 0, row.Length);
                        }
                    }
                    WriteChunk(output, "IDAT", raw.ToArray());
                }
                WriteChunk(output, "IEND", new byte[0]);
                return output.ToArray();
            }
        }

        public static bool TryDecode(byte[] data, out Color32[] pixels, out int width, out int height)
        {
            pixels = null;
            width = 0;
            height = 0;
            if (data == null || data.Length < s_signature.Length)
            {
                return false;
            }
            for (int i = 0; i < s_signature.Length; i++)
            {
                if (data[i] != s_signature[i])
                {
                    return false;
                }
            }
            int bitDepth = 0;
            int colorType = 0;
            int interlace = 0;
            byte[] palette = null;
            byte[] paletteAlpha = null;
            MemoryStream compressed = new MemoryStream();
            int pos = s_signature.Length;
            while (pos + 8 <= data.Length)
            {
                int length = ReadInt(data, pos);
                string type = Encoding.ASCII.GetString(data, pos + 4, 4);
                int start = pos + 8;
                if (length < 0 || start + length > data.Length)
                {
                    return false;
                }
                if (type == "IHDR")
                {
                    width = ReadInt(data, start);
                    height = ReadInt(data, start + 4);
                    bitDepth = data[start + 8];
                    colorType = data[start + 9];
                    interlace = data[start + 12];
                }
                else if (type == "PLTE")
                {
                    palette = new byte[length];
                    Array.Copy(data, start, palette, 0, length);
                }
                else if (type == "tRNS")
                {
                    paletteAlpha = new byte[length];
                    Array.Copy(data, start, paletteAlpha, 0, length);
                }
                else if (type == "IDAT")
                {
                    compressed.Write(data, start, length);
                }
                else if (type == "IEND")
                {
                    break;
                }
                pos = start + length + 4;
            }
            int channels = Channels(colorType);
            if (width <= 0 || height <= 0 || bitDepth != 8 || interlace != 0 || channels == 0 || (colorType == 3 && palette == null))
            {
                return false;
            }
            int stride = width * channels;
            byte[] raw = new byte[(stride + 1) * height];
            try
            {
                compressed.Position = 0;
                using (ZLibStream zlib = new ZLibStream(compressed, CompressionMode.Decompress))
                {
                    int read = 0;
                    while (read < raw.Length)
                    {
                        int n = zlib.Read(raw, read, raw.Length - read);
                        if (n <= 0)
                        {
                            return false;
                        }
                        read += n;
                    }
                }
            }
            catch (InvalidDataException)
            {
                return false;
            }
            byte[] current = new byte[stride];
            byte[] previous = new byte[stride];
            pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
            {
                int rowStart = y * (stride + 1);
                Unfilter(raw[rowStart], raw, rowStart + 1, current, previous, channels);
                int target = (height - 1 - y) * width;
                for (int x = 0; x < width; x++)
                {
                    pixels[target + x] = ToColor(current, x * channels, colorType, palette, paletteAlpha);
                }
                byte[] swap = previous;
                previous = current;
                current = swap;
            }
            return true;
        }

        private static int Channels(int colorType)
        {
            switch (colorType)
            {
                case 0:
                    return 1;
                case 2:
                    return 3;
                case 3:
                    return 1;
                case 4:
                    return 2;
                case 6:
                    return 4;
                default:
                    return 0;
            }
        }

        private static Color32 ToColor(byte[] row, int o, int colorType, byte[] palette, byte[] paletteAlpha)
        {
            switch (colorType)
            {
                case 0:
                    return new Color32(row[o], row[o], row[o], 255);
                case 2:
                    return new Color32(row[o], row[o + 1], row[o + 2], 255);
                case 3:
                    int index = row[o];
                    if (index * 3 + 2 >= palette.Length)
                    {
                        return new Color32(0, 0, 0, 255);
                    }
                    byte alpha = paletteAlpha != null && index < paletteAlpha.Length ? paletteAlpha[index] : (byte)255;
                    return new Color32(palette[index * 3], palette[index * 3 + 1], palette[index * 3 + 2], alpha);
                case 4:
                    return new Color32(row[o], row[o], row[o], row[o + 1]);
                default:
                    return new Color32(row[o], row[o + 1], row[o + 2], row[o + 3]);
            }
        }

        private static void Unfilter(byte filter, byte[] raw, int start, byte[] current, byte[] previous, int bpp)
        {
            for (int i = 0; i < current.Length; i++)
            {
                int left = i >= bpp ? current[i - bpp] : 0;
                int up = previous[i];
                int upLeft = i >= bpp ? previous[i - bpp] : 0;
                int value = raw[start + i];
                switch (filter)
                {
                    case 1:
                        value += left;
                        break;
                    case 2:
                        value += up;
                        break;
                    case 3:
                        value += (left + up) >> 1;
                        break;
                    case 4:
                        value += Paeth(left, up, upLeft);
                        break;
                }
                current[i] = (byte)value;
            }
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a);
            int pb = Math.Abs(p - b);
            int pc = Math.Abs(p - c);
            if (pa <= pb && pa <= pc)
            {
                return a;
            }
            return pb <= pc ? b : c;
        }

        private static void WriteChunk(Stream output, string type, byte[] payload)
        {
            byte[] length = new byte[4];
            WriteInt(length, 0, payload.Length);
            output.Write(length, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            output.Write(typeBytes, 0, 4);
            output.Write(payload, 0, payload.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, typeBytes), payload) ^ 0xFFFFFFFFu;
            byte[] crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)crc);
            output.Write(crcBytes, 0, 4);
        }

        private static uint Crc(uint crc, byte[] bytes)
        {
            if (s_crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                s_crcTable = table;
            }
            foreach (byte b in bytes)
            {
                crc = s_crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static int ReadInt(byte[] buffer, int offset)
        {
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }
    }
}
