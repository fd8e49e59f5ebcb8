/*
 * Declares mask commands a subclass must supply for clearing, inverting, filling, copying, pasting
 * and showing or hiding a mask; all are parameterless CommandMediators.
 */
using Common.Infrastructure.Mediators.Base;

namespace Common.Infrastructure.Mediators.Abstract
{
    public abstract class MaskCommandManager
    {
        public abstract CommandMediator ClearMask { get; protected set; }
        public abstract CommandMediator InvertMask { get; protected set; }
        public abstract CommandMediator FillMask { get; protected set; }
        public abstract CommandMediator CopyMask { get; protected set; }
        public abstract CommandMediator PasteMask { get; protected set; }
        public abstract CommandMediator ShowMask { get; protected set; }
        public abstract CommandMediator HideMask { get; protected set; }
        public abstract CommandMediator SwitchMaskVisibility { get; protected set; }
    }
}
