/*
 * Gathers every output setting for one category: a ListenerType choice, message and timestamp
 * formats, trace options, and one settings object for each file or event-log kind. All three
 * kind-specific objects are built together and kept whatever ListenerType holds, so switching the
 * type later keeps each block's values. The nested objects are separate BaseLogItem instances. A
 * PropertyChanged handler on the Listener therefore hears only when a whole nested object is
 * replaced, not when a value inside one is edited.
 */
using System;

namespace PriraVik.Logging
{
    /// <summary>
    /// XML and NONE have no matching settings object in Listener; the other three map to
    /// FlatFileData, RollingFlatFileData and WindowsEventLogData.
    /// </summary>
    [Serializable]
    public enum ListenerTypes
    {
        FlatFile = 0,
        RollingFlatFile = 1,
        EventLog = 2,
        XML = 3,
        NONE = 4
    }

    [Serializable]
    public class Listener : BaseLogItem
    {
        string _Name;
        string _MessageFormat;
        string _TimeStampPattern;
        ListenerTypes _ListenerType;
        TraceOutputOptions _TracingOptions;
        FlatFileListener _FlatFileData;
        RollingFlatFileListener _RollingFlatFileData;
        EventLogListener _WindowsEventLogData;

        public EventLogListener WindowsEventLogData
        {
            get { return _WindowsEventLogData; }
            set {
                _WindowsEventLogData = value;
                this.OnPropertyChanged("WindowsEventLogData");
            }
        }

        public RollingFlatFileListener RollingFlatFileData
        {
            get { return _RollingFlatFileData; }
            set {
                _RollingFlatFileData = value;
                this.OnPropertyChanged("RollingFlatFileData");
            }
        }

        public FlatFileListener FlatFileData
        {
            get { return _FlatFileData; }
            set { 
                _FlatFileData = value;
                this.OnPropertyChanged("FlatFileData");
            }
        }

        public string Name
        {
            get { return _Name; }
            set {
                _Name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public TraceOutputOptions TracingOptions
        {
            get { return _TracingOptions; }
            set {
                _TracingOptions = value;
                this.OnPropertyChanged("TracingOptions");
            }
        }

        public ListenerTypes ListenerType
        {
            get { return _ListenerType; }
            set {
                _ListenerType = value;
                this.OnPropertyChanged("ListenerType");
            }
        }

        public string MessageFormat
        {
            get { return _MessageFormat; }
            set {
                _MessageFormat = value;
                this.OnPropertyChanged("MessageFormat");
            }
        }

        public string TimeStampPattern
        {
            get { return _TimeStampPattern; }
            set {
                _TimeStampPattern = value;
                this.OnPropertyChanged("TimeStampPattern");
            }
        }

        /// <summary>
        /// RollingFlatFile is the default type, the same type ValidateModulesAndAdd sets for new
        /// modules.
        /// </summary>
        public Listener() 
        {
            this.Name = "";
            this.TracingOptions = new TraceOutputOptions();
            this.ListenerType = ListenerTypes.RollingFlatFile;
            this.MessageFormat = FormatTokens.DefaultTemplate;
            // A .NET custom DateTime pattern: two-digit month, day and four-digit year separated
            // by dots, then 24-hour hours, minutes and seconds.
            this.TimeStampPattern = "MM.dd.yyyy HH:mm:ss";
            // All three data objects are created here, so none of the three properties is null
            // after construction unless null is assigned later.
            this.FlatFileData = new FlatFileListener();
            this.RollingFlatFileData = new RollingFlatFileListener();
            this.WindowsEventLogData = new EventLogListener();
        }
    }
}
