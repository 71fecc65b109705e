/*
 * Adapts delegates to WPF's ICommand: Execute calls the stored action, and CanExecute calls the
 * predicate or returns true when none was given. CanExecuteChanged forwards to
 * CommandManager.RequerySuggested, so WPF re-checks CanExecute on its own input and focus
 * triggers, and nothing here raises the event directly.
 */
using System;
using System.Windows.Input;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class RelayCommand : ICommand
    {
        #region Declarations

        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        #endregion

        #region constructor destructor

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null action is rejected when the command is built, so Execute never invokes a null
            // delegate.
            if (execute == null) throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        #region Implementation

        public bool CanExecute(object parameter)
        {
            // Both constructors accept a missing predicate, which makes the command always
            // enabled.
            return _canExecute == null ? true : _canExecute(parameter);
        }
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        
        #endregion
    }
}
