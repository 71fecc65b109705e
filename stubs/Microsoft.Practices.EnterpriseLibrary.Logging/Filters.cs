// Stand-in for Enterprise Library Logging's log filters, written from the program's callers (the
// filters in the program's log settings: all logging on or off, categories allowed or denied,
// and a priority range): each decides whether an entry is written at all.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Filters
{
    public interface ILogFilter
    {
        string Name { get; }

        /// <summary>True when the entry may be written.</summary>
        bool Filter(LogEntry log);
    }

    public enum CategoryFilterMode
    {
        DenyAllExceptAllowed,
        AllowAllExceptDenied
    }

    public class LogEnabledFilter : ILogFilter
    {
        public LogEnabledFilter(string name, bool enabled)
        {
            Name = name;
            Enabled = enabled;
        }

        public string Name { get; }

        public bool Enabled { get; set; }

        public bool Filter(LogEntry log) => Enabled;
    }

    public class CategoryFilter : ILogFilter
    {
        public CategoryFilter(string name, ICollection<string> categoryFilters, CategoryFilterMode categoryFilterMode)
        {
            Name = name;
            CategoryFilters = categoryFilters ?? new List<string>();
            CategoryFilterMode = categoryFilterMode;
        }

        public string Name { get; }

        public ICollection<string> CategoryFilters { get; }

        public CategoryFilterMode CategoryFilterMode { get; set; }

        /// <summary>
        /// With DenyAllExceptAllowed, every category of the entry must be listed; with
        /// AllowAllExceptDenied, none may be.
        /// </summary>
        public bool Filter(LogEntry log)
        {
            bool listed(string c) => CategoryFilters.Contains(c);
            return CategoryFilterMode == CategoryFilterMode.DenyAllExceptAllowed
                ? log.Categories.All(listed)
                : !log.Categories.Any(listed);
        }
    }

    public class PriorityFilter : ILogFilter
    {
        public PriorityFilter(string name, int minimumPriority, int maximumPriority = int.MaxValue)
        {
            Name = name;
            MinimumPriority = minimumPriority;
            MaximumPriority = maximumPriority;
        }

        public string Name { get; }

        public int MinimumPriority { get; set; }

        public int MaximumPriority { get; set; }

        public bool Filter(LogEntry log) => log.Priority >= MinimumPriority && log.Priority <= MaximumPriority;
    }
}
