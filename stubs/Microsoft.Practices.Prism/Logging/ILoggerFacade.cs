// Stand-in for Prism 4's logger facade (ILoggerFacade, Category, Priority), written from this
// program's callers: the bootstrapper's CreateLogger returns one, and the module initializers take one.
using System;

namespace Microsoft.Practices.Prism.Logging
{
    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }

    public enum Category
    {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum Priority
    {
        None,
        High,
        Medium,
        Low
    }

    /// <summary>The bootstrapper's default logger: one line per entry on standard output.</summary>
    internal class TextLogger : ILoggerFacade
    {
        public void Log(string message, Category category, Priority priority)
        {
            Console.Out.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + category + " (" + priority + "): " + message);
        }
    }
}
