// Stand-in for the native Mipl image engine: an image is only its size.
using System;
using System.IO;

namespace MiplWrapper
{
    public interface IMiplImage
    {
        int Width { get; }
        int Height { get; }
    }

    public class MiplImage : IMiplImage
    {
        public MiplImage(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>
        /// Reads the size from a PNG or JPEG file's header.
        /// </summary>
        public static IMiplImage Load(string path)
        {
            var bytes = File.ReadAllBytes(path);
            if (bytes.Length > 24 && bytes[0] == 0x89 && bytes[1] == 'P')
            {
                return new MiplImage(ReadBigEndian(bytes, 16, 4), ReadBigEndian(bytes, 20, 4));
            }

            // JPEG: walks the segments up to a start-of-frame one.
            for (var index = 2; bytes.Length > 1 && bytes[0] == 0xFF && bytes[1] == 0xD8 && index + 9 < bytes.Length;)
            {
                var marker = bytes[index + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    return new MiplImage(ReadBigEndian(bytes, index + 7, 2), ReadBigEndian(bytes, index + 5, 2));
                }

                index += 2 + ReadBigEndian(bytes, index + 2, 2);
            }

            throw new NotSupportedException($"Not a PNG or JPEG image: {path}");
        }

        private static int ReadBigEndian(byte[] bytes, int offset, int count)
        {
            var value = 0;
            for (var i = 0; i < count; i++)
            {
                value = (value << 8) | bytes[offset + i];
            }

            return value;
        }
    }
}
