/*
 * Supplies fake analytics that keep every event in order, and PNG headers written to temp files
 * and opened as documents. The engine reads only the width and height, so a header is all an image
 * needs.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Common.Core.Interfaces;
using Common.Core.Models.Documents;
using Common.Infrastructure.Logics.Special;
using Common.Web.Interfaces;

namespace Sydalin.Tests
{
    /// <summary>
    /// Records the analytics events the services send.
    /// </summary>
    internal class RecordingAnalytics : IAnalyticsHelper
    {
        public List<AnalyticsEventsEnum> Events { get; } = new List<AnalyticsEventsEnum>();

        public Task<bool> SendAnalyticsAsync(AnalyticsEventsEnum analyticsEvent, bool isTrial, object additionalData = null)
        {
            // isTrial and additionalData are ignored, and every call is kept, repeats included.
            Events.Add(analyticsEvent);
            return Task.FromResult(true);
        }
    }

    internal static class TestImages
    {
        /// <summary>
        /// A PNG file's signature and header, which is all the engine stand-in reads.
        /// </summary>
        public static string WritePng(int width, int height)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            var bytes = new byte[33];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(bytes, 0);
            for (var i = 0; i < 4; i++)
            {
                // Writes the width and height big-endian: i = 0 shifts by 24 for the top byte.
                // Width 40 gives 0, 0, 0, 40 at offsets 16 to 19, which MiplImage.Load reads back
                // as 40.
                bytes[16 + i] = (byte)(width >> (24 - 8 * i));
                bytes[20 + i] = (byte)(height >> (24 - 8 * i));
            }

            File.WriteAllBytes(path, bytes);
            return path;
        }

        public static IImageDocument OpenDocument(int width = 40, int height = 30)
        {
            // The 40 by 30 default is the size the service tests expect back.
            return new ImageLoader(new ImageReaderWrapper()).LoadImage(WritePng(width, height));
        }
    }
}
