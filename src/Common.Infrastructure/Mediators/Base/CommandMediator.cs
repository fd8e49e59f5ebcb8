using System;
using System.Windows.Input;

namespace Common.Infrastructure.Mediators.Base
{
    /// <summary>
    /// The command that views and shortcuts bind to; it runs the handler attached to it and can
    /// execute only while one is attached.
    /// </summary>
    public class CommandMediator : ICommand
    {
        private Action _handler;

        public event EventHandler CanExecuteChanged;

        public void AttachHandler(Action handler)
        {
            _handler = handler;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter) => _handler != null;

        public void Execute(object parameter) => _handler?.Invoke();
    }
}
