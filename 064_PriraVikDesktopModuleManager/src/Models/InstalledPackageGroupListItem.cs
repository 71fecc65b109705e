/*
 * Bindable row for an installed package group. Each setter stores the value and then raises
 * OnPropertyChanged with the property's name written as a string literal. Renaming a property
 * therefore means updating that string too, or listeners will watch a name that no longer exists.
 */
using System;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public class InstalledPackageGroupListItem : BaseModel
    {
        private string _Name;
        private string _ID;
        private string _ModuleID;
        private string _Version;
        private Boolean _AutoUpdate;
        private Boolean _EnabledVersion;
        /// <summary>
        /// Nullable so a group can have no known install or publish date; the constructor starts
        /// both as null.
        /// </summary>
        private DateTime? _InstallDate;
        private DateTime? _PublishDate;

        public DateTime? InstallDate
        {
            get { return _InstallDate; }
            set
            {
                _InstallDate = value;
                OnPropertyChanged("InstallDate");
            }
        }

        public DateTime? PublishDate
        {
            get { return _PublishDate; }
            set
            {
                _PublishDate = value;
                OnPropertyChanged("PublishDate");
            }
        }

        public Boolean EnabledVersion
        {
            get { return _EnabledVersion; }
            set
            {
                _EnabledVersion = value;
                OnPropertyChanged("EnabledVersion");
            }
        }
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
        public String ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }
        public String ModuleID
        {
            get
            {
                return _ModuleID;
            }
            set
            {
                _ModuleID = value;
                OnPropertyChanged("ModuleID");
            }
        }
        public String Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
                OnPropertyChanged("Version");
            }
        }
        public Boolean AutoUpdate
        {
            get
            {
                return _AutoUpdate;
            }
            set
            {
                _AutoUpdate = value;
                OnPropertyChanged("AutoUpdate");
            }
        }

        /// <summary>
        /// Sets the strings to empty and not null, and the flags to false. Because it goes through
        /// the setters rather than the fields, each assignment also raises a change notification
        /// during construction.
        /// </summary>
        public InstalledPackageGroupListItem()
        {
            Name = "";
            ID = "";
            ModuleID = "";
            Version = "";
            this.AutoUpdate = false;
            this.EnabledVersion = false;
            InstallDate = null;
            PublishDate = null;
        }
    }
}
