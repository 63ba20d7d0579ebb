using System;
using System.Windows.Input;

namespace DraneTro.Common.Business.Helpers
{
    /// <summary>
    /// An ICommand over an action; it can always execute. The second form hands the command
    /// parameter to the action.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;

        public DelegateCommand(Action execute) : this(parameter => execute())
        {
        }

        public DelegateCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
