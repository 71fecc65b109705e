/*
 * A set of six independent on/off flags chosen for each Listener through its TracingOptions
 * property. Each setter raises PropertyChanged with its own name, and XmlSerializer writes each
 * flag as a separate element of the settings file.
 */
using System;

namespace PriraVik.Logging
{
    [Serializable]
    public class TraceOutputOptions : BaseLogItem
    {
        bool _LogicalOperationStack;
        bool _DateTime;
        bool _Timestamp;
        bool _ProcessId;
        bool _ThreadId;
        bool _CallStack;

        public bool LogicalOperationStack
        {
            get { return _LogicalOperationStack; }
            set {
                _LogicalOperationStack = value;
                this.OnPropertyChanged("LogicalOperationStack");
            }
        }

        /// <summary>
        /// This bool property shares its name with the System.DateTime type. Inside this class the
        /// name DateTime refers to the property, so code here that needs the type must qualify it
        /// as System.DateTime.
        /// </summary>
        public bool DateTime
        {
            get { return _DateTime; }
            set {
                _DateTime = value;
                this.OnPropertyChanged("DateTime");
            }
        }

        public bool Timestamp
        {
            get { return _Timestamp; }
            set {
                _Timestamp = value;
                this.OnPropertyChanged("Timestamp");
            }
        }

        public bool ProcessId
        {
            get { return _ProcessId; }
            set {
                _ProcessId = value;
                this.OnPropertyChanged("ProcessId");
            }
        }

        public bool ThreadId
        {
            get { return _ThreadId; }
            set {
                _ThreadId = value;
                this.OnPropertyChanged("ThreadId");
            }
        }

        public bool CallStack
        {
            get { return _CallStack; }
            set {
                _CallStack = value;
                this.OnPropertyChanged("CallStack");
            }
        }

        /// <summary>
        /// All flags start false, the value a bool field already has. Going through the setters
        /// still raises PropertyChanged for each, but no handler can be attached yet during
        /// construction.
        /// </summary>
        public TraceOutputOptions()
        {
            this.LogicalOperationStack = false;
            this.DateTime = false;
            this.Timestamp = false;
            this.ProcessId = false;
            this.ThreadId = false;
            this.CallStack = false;
        }
    }
}
