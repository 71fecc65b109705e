/*
 * A WPF ICommand that forwards Execute and CanExecute to typed delegates, casting the command
 * parameter to T.
 */
using System;
using System.Windows.Input;
namespace PriraVik.Label.PaperLabelDesigner.Views.Commands {
    public class GenericCommand<T> : ICommand {
        public Predicate<T> CanExecuteDelegate { get; set; }
        public Action<T> ExecuteDelegate { get; set; }
        public GenericCommand() {
        }
        public GenericCommand(Action<T> executeDelegate, Predicate<T> canExecuteDelegate = null) {
            CanExecuteDelegate = canExecuteDelegate;
            ExecuteDelegate = executeDelegate;
        }
        public void Execute(object param) {
            if (ExecuteDelegate != null)
                ExecuteDelegate((T)param);
        }
        public bool CanExecute(object param) {
            // With no CanExecuteDelegate the command is always enabled. Otherwise the parameter is
            // cast to T, so a parameter of another type throws.
            return CanExecuteDelegate == null ? true : CanExecuteDelegate((T)param);
        }
        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// CanExecuteChanged is raised only when a caller invokes this after the predicate's answer
        /// may have changed.
        /// </summary>
        public void RaiseCanExecuteChanged() {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }
    }
}
