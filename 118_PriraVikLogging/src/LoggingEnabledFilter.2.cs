/*
 * Wraps the single AllLoggingEnabled switch that LogSettings keeps as LoggingFilters.
 */
using System;

namespace PriraVik.Logging
{
    [Serializable]
    public class LoggingEnabledFilter : BaseLogItem
    {
        bool _AllLoggingEnabled;

        public bool AllLoggingEnabled
        {
            get { return _AllLoggingEnabled; }
            set {
                _AllLoggingEnabled = value;
                this.OnPropertyChanged("AllLoggingEnabled");
            }
        }

        public LoggingEnabledFilter()
        {
            // The constructor writes the field rather than the property, so building the object
            // raises no PropertyChanged; the default is enabled.
            _AllLoggingEnabled = true;
        }
    }
}
