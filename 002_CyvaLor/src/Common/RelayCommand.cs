/*
 * Wraps a parameterless action as an ICommand for binding: Execute runs the action and ignores the
 * command parameter, while CanExecute asks the optional predicate on each call and returns true
 * when none was given.
 */
using System;
using System.Windows.Input;

namespace CyvaLor.Common
{
    /// <summary>
    /// A command that runs an action; canExecute, when given, answers CanExecute.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            // Rejecting a null action here means Execute never has to check it.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
