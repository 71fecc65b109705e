/*
 * Holds the settings of one batch job as bindable properties: every setter stores its value and
 * raises PropertyChanged with the property name, so a bound view refreshes. SetBatchType turns a
 * batch type identifier into the AddressChecker, SPOD, ListManager, ReturnsTechnology and Rate
 * flags, and JobName is filtered as it is assigned. The constructor assigns each property through
 * its setter, so a new instance starts with empty strings and false flags.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class JobData : INotifyPropertyChanged
    {
        private bool _HeaderRowProcessed;
        public bool HeaderRowProcessed 
        {
            get { return _HeaderRowProcessed; }
            set
            {
                _HeaderRowProcessed = value;
                OnPropertyChanged("HeaderRowProcessed");
            }
        }
       
        private string _JobName;
        public string JobName
        {
            get { return _JobName; }
            set
            {
                if (value != null) {
                    // Removes every character that is not an ASCII letter, digit, space or hyphen,
                    // so "Job #1/2-A" becomes "Job 12-A"; null is stored unchanged.
                    _JobName = rgx.Replace(value, "");
                }
                else
                {
                    _JobName = value;
                }
                // Inside the setter the current method is named "set_JobName", and Substring(4)
                // drops the "set_" prefix to give "JobName"; the other setters that call
                // GetCurrentMethod work the same way.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this regex already exists when
        /// the constructor assigns JobName.
        /// </summary>
        System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9 -]");

        public JobData()
        {
            JobName = "";
            Details = false;
            SPOD = false;
            SPODPath = "";
            Rate = false;
            AddressChecker = false;
            LastUpdate = "";
            ListManager = false;
            ReturnsTechnology = false;
            HeaderRowProcessed = false;
        }
        /// <summary>
        /// Each flag comes from an exact, case-sensitive comparison, so at most one of
        /// AddressChecker, ListManager, ReturnsTechnology and Rate ends up true, and an
        /// unrecognised identifier clears all of them; Details and SPODPath are left as they were.
        /// </summary>
        public void SetBatchType(string BatchTypeGUID)
        {
            AddressChecker = (BatchTypeGUID == "bAV20180219");
            // A tracking batch keeps the SPOD download setting the job was given.
            SPOD = (BatchTypeGUID == "SPOD_BATCH-9FE4-360163C3B46D") || (SPOD && BatchTypeGUID == "TRACKING_BATCH-9FE4-360163C3B46D");
            ListManager = (BatchTypeGUID == "salmV20210817");
            ReturnsTechnology = (BatchTypeGUID == "rt20210817");
            Rate = (BatchTypeGUID == "bRate20180205");
        }

        private string _LastUpdate;
        public string LastUpdate
        {
            get { return _LastUpdate; }
            set
            {
                _LastUpdate = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private bool _Details;
        public bool Details
        {
            get { return _Details; }
            set
            {
                _Details = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private bool _AddressChecker;
        public bool AddressChecker
        {
            get { return _AddressChecker; }
            set
            {
                _AddressChecker = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private bool _Rate;
        public bool Rate
        {
            get { return _Rate; }
            set
            {
                _Rate = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private bool _SPOD;
        public bool SPOD
        {
            get { return _SPOD; }
            set
            {
                _SPOD = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private string _SPODPath;
        public string SPODPath
        {
            get { return _SPODPath; }
            set
            {
                _SPODPath = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private bool _ListManager;
        public bool ListManager
        {
            get { return _ListManager; }
            set
            {
                _ListManager = value;
                OnPropertyChanged("ListManager");
            }
        }
        private bool _ReturnsTechnology;
        public bool ReturnsTechnology
        {
            get { return _ReturnsTechnology; }
            set
            {
                _ReturnsTechnology = value;
                OnPropertyChanged("ReturnsTechnology");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached; with none, the change notification is
        /// dropped.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            
        }
    }
}
