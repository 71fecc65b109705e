// Stand-in for Prism 4's CompositeCommand, written from this program's callers (GlobalCommands and
// the shell's exit): a command that executes the commands registered with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>Executes every registered command; it can execute when there is one and each of them can.</summary>
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _registeredCommands = new List<ICommand>();

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public IList<ICommand> RegisteredCommands
        {
            get { lock (_registeredCommands) return _registeredCommands.ToList(); }
        }

        public bool CanExecute(object parameter)
        {
            var commands = RegisteredCommands;
            return commands.Count > 0 && commands.All(c => c.CanExecute(parameter));
        }

        public void Execute(object parameter)
        {
            foreach (var command in RegisteredCommands)
                command.Execute(parameter);
        }
    }
}
