// Stand-in for Prism 4's DelegateCommand and DelegateCommand<T>, written from this program's
// callers: commands that run the delegates they are built with.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>A command without parameter; it can execute when canExecuteMethod says so (always, without one).</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _executeMethod;
        private readonly Func<bool> _canExecuteMethod;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            if (executeMethod == null)
                throw new ArgumentNullException("executeMethod");
            if (canExecuteMethod == null)
                throw new ArgumentNullException("canExecuteMethod");
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        bool ICommand.CanExecute(object parameter)
        {
            return _canExecuteMethod();
        }

        void ICommand.Execute(object parameter)
        {
            _executeMethod();
        }
    }

    /// <summary>A command that hands its parameter, as a T, to executeMethod.</summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            if (executeMethod == null)
                throw new ArgumentNullException("executeMethod");
            _executeMethod = executeMethod;
        }

        public event EventHandler CanExecuteChanged;

        bool ICommand.CanExecute(object parameter)
        {
            return true;
        }

        void ICommand.Execute(object parameter)
        {
            _executeMethod((T)parameter);
        }
    }
}
