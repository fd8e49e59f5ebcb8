using System;
using System.Windows.Threading;

namespace Common.Infrastructure.ApplicationEnvironment
{
    /// <summary>
    /// Runs the calls on the WPF dispatcher of the UI thread.
    /// </summary>
    public class WpfDispatcher : IDispatcher
    {
        private readonly Dispatcher _dispatcher;

        public WpfDispatcher(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void Invoke(Action callback, DispatcherPriority priority)
        {
            _dispatcher.Invoke(callback, priority);
        }
    }
}
