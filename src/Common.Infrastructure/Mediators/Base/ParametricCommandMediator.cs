/*
 * An ICommand whose behaviour is supplied after binding; AttachHandler installs or replaces the
 * action.
 */
using System;
using System.Windows.Input;

namespace Common.Infrastructure.Mediators.Base
{
    /// <summary>
    /// A command mediator whose handler takes the command parameter.
    /// </summary>
    public class ParametricCommandMediator<T> : ICommand
    {
        private Action<T> _handler;

        public event EventHandler CanExecuteChanged;

        public void AttachHandler(Action<T> handler)
        {
            _handler = handler;
            // Raised on every attach, including a null handler, so bound controls re-query
            // CanExecute.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A parameter of another type, or null, disables the command even with a handler.
        /// </summary>
        public bool CanExecute(object parameter) => _handler != null && parameter is T;

        public void Execute(object parameter) => _handler?.Invoke((T)parameter);
    }
}
