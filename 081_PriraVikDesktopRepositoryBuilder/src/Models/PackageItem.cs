/*
 * One package entry holding folder, file, package ID, version, name, update ID and publish date.
 * Every setter raises a change notification except FileName's.
 */
using System;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    [Serializable]
    public class PackageItem : BaseModel
    {
        private string _FolderName;
        private string _FileName;
        private string _PackageID;
        private string _Version;
        private string _Name;
        private string _UpdateID;
        private DateTime? _PublishDate;

        public DateTime? PublishDate
        {
            get
            {
                return this._PublishDate;
            }
            set
            {
                this._PublishDate = value;
                this.OnPropertyChanged("PublishDate");
            }
        }

        public string UpdateID
        {
            get
            {
                return this._UpdateID;
            }
            set
            {
                this._UpdateID = value;
                this.OnPropertyChanged("UpdateID");
            }
        }

        /// <summary>
        /// The setter stores the value without calling OnPropertyChanged, so bindings do not
        /// refresh when only FileName changes.
        /// </summary>
        public string FileName
        {
            get
            {
                return this._FileName;
            }
            set
            {
                this._FileName = value;
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public string FolderName
        {
            get
            {
                return this._FolderName;
            }
            set
            {
                this._FolderName = value;
                this.OnPropertyChanged("FolderName");
            }
        }

        public string PackageID
        {
            get
            {
                return this._PackageID;
            }
            set
            {
                this._PackageID = value;
                this.OnPropertyChanged("PackageID");
            }
        }

        public string Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                this._Version = value;
                this.OnPropertyChanged("Version");
            }
        }

        /// <summary>
        /// Every string property starts as an empty string rather than null. PublishDate is not
        /// assigned and stays null.
        /// </summary>
        public PackageItem()
        {
            this.FolderName = "";
            this.PackageID = "";
            this.Version = "";
            this.Name = "";
            this.FileName = "";
            this.UpdateID = "";
        }
    }
}
