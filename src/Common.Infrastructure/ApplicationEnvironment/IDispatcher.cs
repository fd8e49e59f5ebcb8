/*
 * Lets code run a callback at a chosen dispatcher priority.
 */
using System;
using System.Windows.Threading;

namespace Common.Infrastructure.ApplicationEnvironment
{
    public interface IDispatcher
    {
        void Invoke(Action callback, DispatcherPriority priority);
    }
}
