/*
 * Declares one parameterless command per editing tool, from brush and crop to color picker, plus a
 * clipping show/hide toggle. Subclasses supply and assign all of them through protected setters.
 */
using Common.Infrastructure.Mediators.Base;

namespace Common.Infrastructure.Mediators.Abstract
{
    public abstract class ToolsCommandManager
    {
        public abstract CommandMediator Brush { get; protected set; }
        public abstract CommandMediator Crop { get; protected set; }
        public abstract CommandMediator Move { get; protected set; }
        public abstract CommandMediator Gradient { get; protected set; }
        public abstract CommandMediator Radial { get; protected set; }
        public abstract CommandMediator CloneNStamp { get; protected set; }
        public abstract CommandMediator Erase { get; protected set; }
        public abstract CommandMediator Transform { get; protected set; }
        public abstract CommandMediator ColorPicker { get; protected set; }
        public abstract CommandMediator ShowHideClipping { get; protected set; }
    }
}
