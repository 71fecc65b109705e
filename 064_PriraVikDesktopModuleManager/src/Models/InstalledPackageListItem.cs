/*
 * Bindable row for one installed package, holding its file name, folder, package ID and the ID of
 * an installation group. Every setter stores the value first and then raises OnPropertyChanged
 * with a literal property name. A renamed property must have its string updated as well, or
 * listeners will stop seeing changes.
 */
using System;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public class InstalledPackageListItem : BaseModel
    {
        private string _Name;
        private string _ID;
        private string _InstallationGroupID;
        /// <summary>
        /// Backing field for PackageID; note that the notification uses the name "PackageID", not
        /// this field's spelling.
        /// </summary>
        private string _PackageId;
        private string _FileName;
        /// <summary>
        /// Folder and FileName are kept separately exactly as the caller sets them; nothing here
        /// joins them into a path.
        /// </summary>
        private string _Folder;
        private string _Version;
        private Boolean _EnabledVersion;
        private DateTime? _InstallDate;
        private DateTime? _PublishDate;

        public String Folder
        {
            get { return _Folder; }
            set
            {
                _Folder = value;
                OnPropertyChanged("Folder");
            }
        }

        public String FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                OnPropertyChanged("FileName");
            }
        }

        public String PackageID
        {
            get { return _PackageId; }
            set
            {
                _PackageId = value;
                OnPropertyChanged("PackageID");
            }
        }
        public String InstallationGroupID
        {
            get { return _InstallationGroupID; }
            set
            {
                _InstallationGroupID = value;
                OnPropertyChanged("InstallationGroupID");
            }
        }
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

        /// <summary>
        /// Every string starts empty and not null, so bound views show blanks. Both dates start as
        /// null and EnabledVersion as false. Because each value goes through its setter, one
        /// notification is raised per property during construction.
        /// </summary>
        public InstalledPackageListItem()
        {
            Name = "";
            ID = "";
            InstallationGroupID = "";
            Version = "";
            this.EnabledVersion = false;
            InstallDate = null;
            PublishDate = null;
            PackageID = "";
            FileName = "";
            Folder = "";
        }
    }
}
