/*
 * Declares undo, redo and a history-step command that takes a string; only subclasses can assign
 * them.
 */
using Common.Infrastructure.Mediators.Base;

namespace Common.Infrastructure.Mediators.Abstract
{
    public abstract class HistoryCommandManager
    {
        public abstract CommandMediator Undo { get; protected set; }
        public abstract CommandMediator Redo { get; protected set; }
        public abstract ParametricCommandMediator<string> HistoryStep { get; protected set; }
    }
}
