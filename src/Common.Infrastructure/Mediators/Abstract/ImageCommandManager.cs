/*
 * Declares image commands for subclasses to supply: rotations and flips take no argument, while
 * lens distortion, chromatic aberration and defringe commands carry a double.
 */
using Common.Infrastructure.Mediators.Base;

namespace Common.Infrastructure.Mediators.Abstract
{
    public abstract class ImageCommandManager
    {
        public abstract CommandMediator RotateRight { get; protected set; }
        public abstract CommandMediator RotateLeft { get; protected set; }
        public abstract CommandMediator FlipVertical { get; protected set; }
        public abstract CommandMediator FlipHorizontal { get; protected set; }
        public abstract ParametricCommandMediator<double> FixLensDistortion { get; protected set; }
        public abstract ParametricCommandMediator<double> RemoveChromaticAberration { get; protected set; }
        public abstract ParametricCommandMediator<double> Defringe { get; protected set; }
    }
}
