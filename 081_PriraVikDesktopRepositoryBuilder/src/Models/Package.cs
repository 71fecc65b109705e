/*
 * Groups OnlinePackageRepositoryItem entries under one package ID, version and publish date, with
 * each property raising a change notification. Packages is an ObservableCollection, so bound views
 * see items added to or removed from it. Replacing the whole collection through the setter raises
 * its own "Packages" notification.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;
using System;
using System.Collections.ObjectModel;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class Package : BaseModel
    {
        private string _AdditionalInformation;
        private ObservableCollection<OnlinePackageRepositoryItem>  _Packages;
        private string _PackageID;
        private DateTime? _PublishDate;
        private string _Version;

        public string AdditionalInformation
        {
            get
            {
                return _AdditionalInformation;
            }
            set
            {
                _AdditionalInformation = value;
                OnPropertyChanged("AdditionalInformation");
            }
        }
        public ObservableCollection<OnlinePackageRepositoryItem> Packages
        {
            get
            {
                return _Packages;
            }
            set
            {
                _Packages = value;
                OnPropertyChanged("Packages");
            }
        }
        public string PackageID
        {
            get
            {
                return _PackageID;
            }
            set
            {
                _PackageID = value;
                OnPropertyChanged("PackageID");
            }
        }
        public DateTime? PublishDate
        {
            get
            {
                return _PublishDate;
            }
            set
            {
                _PublishDate = value;
                OnPropertyChanged("PublishDate");
            }
        }
        public string Version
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
        /// PackageID gets a new GUID, and PublishDate stays null until it is set. Packages starts
        /// as an empty collection rather than null, so callers can add to it at once.
        /// </summary>
        public Package()
        {
            AdditionalInformation = "";
            PackageID = System.Guid.NewGuid().ToString();
            PublishDate = null;
            Version = "0.0.0.1";
            Packages = new ObservableCollection<OnlinePackageRepositoryItem>();
        }
    }
}
