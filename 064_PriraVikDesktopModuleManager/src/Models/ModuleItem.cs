using PriraVik.Client.Infrastructure.ModuleRepository;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriraVik.Desktop.ModuleManager.Models
{
    /// <summary>
    /// A module from the online repository, extended with local install state, that raises
    /// PropertyChanged for each setter so bound controls refresh.
    /// </summary>
    public class ModuleItem : OnlineModule, INotifyPropertyChanged
    {
        string _InstalledRepositoryName;
        public string RepositoryInstalledName
        {
            get { return _InstalledRepositoryName; }
            // Substring(4) strips the "set_" accessor prefix, so "set_RepositoryInstalledName"
            // becomes "RepositoryInstalledName" and the notified name follows the property name if
            // it is renamed.
            set { _InstalledRepositoryName = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        string _RepositoryInstalledID;
        public string RepositoryInstalledID
        {
            get { return _RepositoryInstalledID; }
            set { _RepositoryInstalledID = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        string _RepositoryID;
        public string RepositoryIDUsedToDownloadModule
        {
            get { return _RepositoryID; }
            set { _RepositoryID = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        
        bool _DownloadItem;
        /// <summary>
        /// Gets or Sets if the item should be downloaded or not
        /// </summary>
        public bool DownloadItem
        {
            get { return _DownloadItem; }
            set { _DownloadItem = value; OnPropertyChanged("DownloadItem"); }
        }

        bool _Installed;
        /// <summary>
        /// Gets or Sets if the item has been installed
        /// </summary>
        public bool Installed
        {
            get { return _Installed; }
            // BoundInstall reads _Installed, so it must be notified here too or its bound control
            // keeps showing the old state.
            set { _Installed = value; OnPropertyChanged("Installed"); OnPropertyChanged("BoundInstall"); }
        }

        /// <summary>
        /// Gets or Sets if the item has beena "selected for install"
        /// </summary>
        public bool BoundInstall
        {
            // BoundInstall only mirrors Installed and keeps no value of its own.
            get { return _Installed; }
            // The assigned value is not stored; a set only re-raises the notification so the
            // binding rereads the state from Installed.
            set { OnPropertyChanged("BoundInstall"); }
        }

        /// <summary>
        /// Gets or Sets if the item has beena "selected for autoUpdate"
        /// </summary>
        public bool BoundAutoUpdate
        {
            // BoundAutoUpdate mirrors AutoUpdate in the same way, and its setter likewise stores
            // nothing.
            get { return _AutoUpdate; }
            set { OnPropertyChanged("BoundAutoUpdate"); }
        }


        bool _AutoUpdate;
        /// <summary>
        /// Gets or Sets if the item should be auto updated or not
        /// </summary>
        public bool AutoUpdate
        {
            get { return _AutoUpdate; }
            // BoundAutoUpdate reads _AutoUpdate, so it is notified along with AutoUpdate.
            set { _AutoUpdate = value; OnPropertyChanged("AutoUpdate"); OnPropertyChanged("BoundAutoUpdate"); }
        }

        DateTime? _InstallDate;
        /// <summary>
        /// The date the item was last installed
        /// </summary>
        public DateTime? InstallDate
		{
			get { return _InstallDate; }
			set { _InstallDate = value; OnPropertyChanged("InstallDate"); }
		}

        /// <summary>
        /// Gets a formatted string of both the Version installed and the InstallDate
        /// </summary>
        public string InstallDateAndVersion
		{
            // Empty when not installed; otherwise "v" plus the version, plus " MM.dd.yyyy" only
            // when a date is set.
            get { if (_Installed) { string data = "v" + InstalledVersion.ToString(); if (_InstallDate.HasValue) { data += " " + _InstallDate.Value.ToString("MM.dd.yyyy"); } return data; } else { return ""; } }
        }

        DateTime? _PublishDate;
        /// <summary>
        /// Gets or Sets the date the item was published
        /// </summary>
        public DateTime? PublishDate
		{
			get { return _PublishDate; }
			set { _PublishDate = value; OnPropertyChanged("PublishDate"); }
		}

        string _InstalledVersion;
        /// <summary>
        /// Gets and Sets the version that is currently installed
        /// </summary>
        public string InstalledVersion
        {
            get { return _InstalledVersion; }
            set { _InstalledVersion = value; OnPropertyChanged("InstalledVersion"); }
        }
        bool _UpdateRequired;
        /// <summary>
        /// Gets or Sets if the module requires an update to be ran
        /// </summary>
        public bool UpdateRequired
        {
            get { return _UpdateRequired; }
            set { _UpdateRequired = value; OnPropertyChanged("UpdateRequired"); }
        }

        string _ImagePath;
        public string ImagePath
		{
			get { return _ImagePath; }
			set { _ImagePath = value; OnPropertyChanged("ImagePath"); }
		}

        /// <summary>
        /// Handles the PropertyChanged Event
        /// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is null while nothing is subscribed.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Initializes the ModuleItem object
        /// </summary>
        public ModuleItem()
		{
            //
            // create the base data structures
            //
            this.DownloadItem = false;
		}

        /// <summary>
        /// Initializes the ModuleItem object with an already created OnlineModule object
        /// </summary>
        /// <param name="m">The OnlineModule object being passed in</param>
        public ModuleItem(OnlineModule m)
        {
            //
            // create the base data structures
            //
            this.DownloadItem = false;
            this.Installed = false;
            this.RepositoryInstalledName = "";
            this.RepositoryInstalledID = "";
            this.CoreModule = m.CoreModule;
            this.Description = m.Description;
            this.ImageID = m.ImageID;
            this.ModuleID = m.ModuleID;
            this.ModuleName = m.ModuleName;
            this.Versions = m.Versions;
            // "N/A" stands in until a real installed version is assigned.
            this.InstalledVersion = "N/A";

            //
            // populate the restricted flags
            //
            this.DevelopmentRestricted = m.DevelopmentRestricted;
            this.PriraVikRestricted = m.PriraVikRestricted;
            this.Hidden = m.Hidden;
        }
    }
}
