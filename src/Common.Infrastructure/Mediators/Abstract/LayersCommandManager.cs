/*
 * Declares the layer commands a subclass must supply, for adding layers and merging; none takes a
 * parameter.
 */
using Common.Infrastructure.Mediators.Base;

namespace Common.Infrastructure.Mediators.Abstract
{
    public abstract class LayersCommandManager
    {
        public abstract CommandMediator Add { get; protected set; }
        public abstract CommandMediator AddImage { get; protected set; }
        public abstract CommandMediator AddStamped { get; protected set; }
        public abstract CommandMediator MergeVisible { get; protected set; }
        public abstract CommandMediator MergeAll { get; protected set; }
    }
}
