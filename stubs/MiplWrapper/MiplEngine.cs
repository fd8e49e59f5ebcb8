// Stand-in for the native Mipl image engine: the calls the managers make, answered with images of
// the right size.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MiplWrapper
{
    public static class MiplEngine
    {
        public static MiplContext? Context { get; private set; }

        public static void Init(MiplContext context)
        {
            Context = context;
        }

        public static IMiplImage Crop(IMiplImage image, Int32Rect rect)
        {
            return new MiplImage(rect.Width, rect.Height);
        }

        /// <summary>
        /// Blends the images, the first at the bottom, into one of the first one's size.
        /// </summary>
        public static IMiplImage Blend(IEnumerable<IMiplImage> images)
        {
            var bottom = images.First();
            return new MiplImage(bottom.Width, bottom.Height);
        }

        public static IMiplImage CreateLuminosityMask(IMiplImage image)
        {
            return new MiplImage(image.Width, image.Height);
        }
    }

    /// <summary>
    /// A brush or clone and stamp tool working on one layout: it keeps the settings, points and
    /// strokes it is given.
    /// </summary>
    public class MiplController
    {
        public MiplController(uint layoutID, IMiplImage source = null)
        {
            LayoutID = layoutID;
            Source = source;
        }

        public uint LayoutID { get; }
        public IMiplImage Source { get; }
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
        public List<Point> Strokes { get; } = new List<Point>();
        public bool IsStarted { get; private set; }
        public bool IsFinished { get; private set; }

        /// <summary>
        /// The clone and stamp result: an image of the source's size once a stroke was made.
        /// </summary>
        public IMiplImage Result => Source != null && Strokes.Count > 0 ? new MiplImage(Source.Width, Source.Height) : null;

        public void Set(string name, object value) => Values[name] = value;

        public void Start() => IsStarted = true;

        public void Stroke(Point point) => Strokes.Add(point);

        public void Finish() => IsFinished = true;

        public void Cancel() => Strokes.Clear();
    }
}
