using Microsoft.Practices.Prism.Commands;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Commands shared by the whole program. Modules register their own exit commands with
    /// ExitApplicationCommand; the shell executes it when the program closes, and any registered
    /// command that cannot execute keeps the program open.
    /// </summary>
    public static class GlobalCommands
    {
        public static CompositeCommand ExitApplicationCommand = new CompositeCommand();
    }
}
