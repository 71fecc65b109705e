/*
 * Holds nine feature flags as bindable boolean properties and persists them to an encrypted file
 * under the new-install settings folder. Every feature setter stores its value, raises its own
 * change notification and then assigns DatabaseVisible. That setter ignores the value and only
 * raises a notification, so bindings re-read its computed getter. Save writes the whole instance
 * through EncryptionHelper. Load copies a saved instance's flags back onto this one, raising the
 * same notifications as user changes.
 */
using PriraVik.Desktop.NewInstallWizard.Models;
using System.IO;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using System.Security.Permissions;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public class InstallFeaturesModel : BaseModel
    {
        bool _AddressChecker;
        bool _PriraVikLocator;
        bool _Pickups;
        bool _RatesAndTransitTimes;
        bool _Shipping;
        bool _Tracking;
        bool _PickTicketDesigner;
        bool _HistoryManager;
        bool _PELVAVIOShipping;

        string path { get { return Path.NewInstallSettingsFolder + "\\PELVAVIOInstalledFeatures.cfg"; } }

        /// <summary>
        /// Only tells whether the file exists; a present but unreadable file still reports true.
        /// </summary>
        public bool FeaturesSaved
        {
            get
            {
                return File.Exists(path);
            }
        }

        public void Save()
        {
            EncryptionHelper.WriteObject(path, this);
        }

        public void Load()
        {
            // Copies each saved feature flag onto this instance.
            if (FeaturesSaved)
            {
                // Deserialization goes through the parameterless constructor, so flags absent from
                // the file keep the constructor defaults; for example PELVAVIOShipping stays true.
                var installStatus = EncryptionHelper.ReadObject<InstallFeaturesModel>(path);

                // A null result means the file could not be read or decrypted, and the current
                // values are then kept.
                if (installStatus == null)
                    return;

                this.AddressChecker = installStatus.AddressChecker;
                this.PriraVikLocator = installStatus.PriraVikLocator;
                this.Pickups = installStatus.Pickups;
                this.RatesAndTransitTimes = installStatus.RatesAndTransitTimes;
                this.Shipping = installStatus.Shipping;
                this.Tracking = installStatus.Tracking;
                // Reads the backing field rather than the property; both hold the same value after
                // deserialization.
                this.PickTicketDesigner = installStatus._PickTicketDesigner;
                this.HistoryManager = installStatus.HistoryManager;
                this.PELVAVIOShipping = installStatus.PELVAVIOShipping;
            }
        }

        public bool HistoryManager
        {
            get { return _HistoryManager; }
            set
            {
                _HistoryManager = value;
                OnPropertyChanged("HistoryManager");

                DatabaseVisible = true;
            }
        }

        /// <summary>
        /// True when any of Pickups, HistoryManager or Shipping is set; the other six flags do not
        /// affect it, so Tracking alone gives false.
        /// </summary>
        public bool DatabaseVisible
        {
            get 
            {
                if (Pickups
                    || HistoryManager
                    || Shipping)
                    return true;

                return false;
            }
            // The assigned value is discarded. Because the property is public read-write,
            // XmlSerializer also writes it to the file, and setting it on load only raises the
            // notification.
            set { OnPropertyChanged("DatabaseVisible"); }
        }

        public InstallFeaturesModel()
        {
            AddressChecker = false;
            PriraVikLocator = false;
            Pickups = false;
            RatesAndTransitTimes = false;
            Shipping = false;
            Tracking = false;
            PickTicketDesigner = false;

            // HistoryManager is not assigned here and starts false like the others;
            // PELVAVIOShipping is the only flag that starts true.
            PELVAVIOShipping = true;
        }

        public bool PELVAVIOShipping
        {
            get { return _PELVAVIOShipping; }
            set
            {
                _PELVAVIOShipping = value;
                OnPropertyChanged("PELVAVIOShipping");

                DatabaseVisible = true;
            }
        }

        public bool PickTicketDesigner
        {
            get { return _PickTicketDesigner; }
            set
            {
                _PickTicketDesigner = value;
                OnPropertyChanged("PickTicketDesigner");

                DatabaseVisible = true;
            }
        }

        public bool Tracking
        {
            get { return _Tracking; }
            set
            {
                _Tracking = value;
                OnPropertyChanged("Tracking");

                DatabaseVisible = true;
            }
        }

        public bool Shipping
        {
            get { return _Shipping; }
            set
            {
                _Shipping = value;
                OnPropertyChanged("Shipping");

                DatabaseVisible = true;
            }
        }

        public bool RatesAndTransitTimes
        {
            get { return _RatesAndTransitTimes; }
            set
            {
                _RatesAndTransitTimes = value;
                OnPropertyChanged("RatesAndTransitTimes");

                DatabaseVisible = true;
            }
        }

        public bool Pickups
        {
            get { return _Pickups; }
            set
            {
                _Pickups = value;
                OnPropertyChanged("Pickups");

                DatabaseVisible = true;
            }
        }

        public bool PriraVikLocator
        {
            get { return _PriraVikLocator; }
            set
            {
                _PriraVikLocator = value;
                OnPropertyChanged("PriraVikLocator");

                DatabaseVisible = true;
            }
        }

        public bool AddressChecker
        {
            get { return _AddressChecker; }
            set
            {
                _AddressChecker = value;
                OnPropertyChanged("AddressChecker");

                DatabaseVisible = true;
            }
        }
    }
}
