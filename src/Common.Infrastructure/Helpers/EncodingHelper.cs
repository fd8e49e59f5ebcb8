/*
 * Turns bytes into hex text, two lower-case digits per byte, so bytes 0x0A and 0xFF become "0aff".
 */
using System.Text;

namespace Common.Infrastructure.Helpers
{
    public static class EncodingHelper
    {
        /// <summary>
        /// Lower-case hex, two digits a byte.
        /// </summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            // Two characters a byte fixes the capacity exactly; an empty array yields "".
            var builder = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
            {
                builder.Append(b.ToString("x2"));
            }

            return builder.ToString();
        }
    }
}
