/*
 * Stores which Windows event log and which machine to use; every Listener carries one of these in
 * WindowsEventLogData.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.Logging
{
    [Serializable]
    public class EventLogListener : BaseLogItem
    {
        string _LogName;
        string _MachineName;

        public string LogName
        {
            get { return _LogName; }
            set
            {
                _LogName = value;
                this.OnPropertyChanged("LogName");
            }
        }

        public string MachineName
        {
            get { return _MachineName; }
            set
            {
                _MachineName = value;
                this.OnPropertyChanged("MachineName");
            }
        }

        /// <summary>
        /// The defaults are the Application log and the machine running the code, read from
        /// Environment.MachineName when the object is built; a value loaded from the settings file
        /// then replaces it.
        /// </summary>
        public EventLogListener()
        {
            this.LogName = "Application";
            this.MachineName = Environment.MachineName;
        }
    }
}
