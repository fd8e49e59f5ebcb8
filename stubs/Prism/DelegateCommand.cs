// Stand-in for the Prism library (Prism.Commands), which NuGet does not serve here: only the
// members this program calls, written from its callers.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// An ICommand that runs the given action and can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _executeMethod;

        public DelegateCommand(Action executeMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _executeMethod();
    }
}
