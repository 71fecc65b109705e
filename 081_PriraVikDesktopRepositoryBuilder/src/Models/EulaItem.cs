/*
 * Describes one EULA document and implements INotifyPropertyChanged itself instead of inheriting
 * it. Each setter stores its value and then raises PropertyChanged with the property's own name,
 * so WPF-style bindings refresh per field.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class EulaItem : INotifyPropertyChanged
    {
        private string _FileName;
        private string _Version;
        private DateTime? _PublishDate;
        private string _Name;
        private string _EulaGroupingID;
        private string _UniqueID;

        public string UniqueID
        {
            get
            {
                return this._UniqueID;
            }
            set
            {
                this._UniqueID = value;
                this.OnPropertyChanged("UniqueID");
            }
        }

        public string EulaGroupingID
        {
            get
            {
                return this._EulaGroupingID;
            }
            set
            {
                this._EulaGroupingID = value;
                this.OnPropertyChanged("EulaGroupingID");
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

        public string FileName
        {
            get
            {
                return this._FileName;
            }
            set
            {
                this._FileName = value;
                this.OnPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// UniqueID starts as an empty string rather than a generated GUID, and PublishDate starts
        /// as null. EulaGroupingID is not assigned and stays null.
        /// </summary>
        public EulaItem()
        {
            this.FileName = "";
            this.Name = "";
            this.Version = "0.0.0.1";
            this.PublishDate = new DateTime?();
            this.UniqueID = "";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When no handler is attached, the null check makes this return quietly instead of
        /// throwing NullReferenceException. Otherwise subscribers run synchronously on the thread
        /// that set the property.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged == null)
                return;
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
