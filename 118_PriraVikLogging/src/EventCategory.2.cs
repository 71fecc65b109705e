/*
 * Binds a category Name to a MinimumSeverity, an AutoFlush flag and its own Listener; LogSettings
 * holds these in Events, and ValidateModulesAndAdd creates one for each missing module name.
 */
using System;

namespace PriraVik.Logging
{
    [Serializable]
    public class EventCategory : BaseLogItem
    {
        string _Name;
        Severity _MinimumSeverity;
        Listener _Listener;
        bool _AutoFlush;

        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public bool AutoFlush
        {
            get { return _AutoFlush; }
            set
            {
                _AutoFlush = value;
                this.OnPropertyChanged("AutoFlush");
            }
        }

        public Listener Listener
        {
            get { return _Listener; }
            set
            {
                _Listener = value;
                this.OnPropertyChanged("Listener");
            }
        }

        public Severity MinimumSeverity
        {
            get { return _MinimumSeverity; }
            set
            {
                _MinimumSeverity = value;
                this.OnPropertyChanged("MinimumSeverity");
            }
        }

        /// <summary>
        /// A new category has an empty (not null) name, AutoFlush on, a fresh Listener with that
        /// class's defaults and Severity.All; ValidateModulesAndAdd then lowers the severity to Off
        /// for every module except STARTUP.
        /// </summary>
        public EventCategory()
        {
            this.Name = "";
            this.AutoFlush = true;
            this.Listener = new Listener();
            this.MinimumSeverity = Severity.All;
        }
    }
}
