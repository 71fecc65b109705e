/*
 * Holds an Enabled flag and an integer range from MinPriority to MaxPriority, with setters that
 * raise PropertyChanged; LogSettings keeps one as PriorityFilters.
 */
using System;
namespace PriraVik.Logging
{
    [Serializable]
    public class PriorityFilter : BaseLogItem
    {
        bool _enabled;
        int _MaxPriority;
        int _MinPriority;

        public int MinPriority
        {
            get { return _MinPriority; }
            set
            {
                _MinPriority = value;
                this.OnPropertyChanged("MinPriority");
            }
        }

        public int MaxPriority
        {
            get { return _MaxPriority; }
            set
            {
                _MaxPriority = value;
                this.OnPropertyChanged("MaxPriority");
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { 
                _enabled = value;
                this.OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// A call with no arguments binds to this constructor rather than the all-optional one
        /// below, because C# prefers the overload that needs no default values; both give the same
        /// disabled 0 to Int32.MaxValue range.
        /// </summary>
        public PriorityFilter()
        {
            this.Enabled = false;
            this.MinPriority = 0;
            this.MaxPriority = Int32.MaxValue;
        }

        /// <summary>
        /// Any leading subset of arguments may be given; for example, new PriorityFilter(true)
        /// enables the filter with the full range 0 to 2147483647. The values are stored as given,
        /// with no check that the minimum is at most the maximum.
        /// </summary>
        public PriorityFilter(bool enabled = false, int minPriority = 0, int maxPriority = Int32.MaxValue)
        {
            this.Enabled = enabled;
            this.MinPriority = minPriority;
            this.MaxPriority = maxPriority;
        }

    }
}
