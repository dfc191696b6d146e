using System;
using System.Windows.Input;

namespace Quadavex.LiveArc.Update.MVVMFramework
{
    /// <summary>
    /// A command that is always enabled and runs the given action.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _action;

        public DelegateCommand(Action action)
        {
            _action = action;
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
            _action();
        }
    }
}
