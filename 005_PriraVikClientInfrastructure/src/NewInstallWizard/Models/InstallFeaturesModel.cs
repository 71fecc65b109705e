/*
 * Holds the wizard's on/off choices for installable features and persists them, encrypted, to
 * InstalledFeatures.cfg in the wizard's settings folder. Each flag setter raises a change
 * notification through BaseModel and then assigns DatabaseVisible, whose setter only raises its
 * own notification so views re-read the computed value. Save writes the whole object through
 * EncryptionHelper. Load, only if the file exists, reads a saved copy and copies every flag onto
 * this instance, so the object that views already hold gets the saved values.
 */
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public class InstallFeaturesModel : BaseModel
    {
        #region Constructors

        /// <summary>
        /// Flags are set through their setters, so each one raises a notification. HistoryManager
        /// is not set and stays false, so DatabaseVisible starts false because Pickups and Shipping
        /// are false too.
        /// </summary>
        public InstallFeaturesModel()
        {
            AddressChecker = true;
            PriraVikLocator = true;
            Pickups = false;
            RatesAndTransitTimes = true;
            Shipping = false;
            Tracking = true;
            PickTicketDesigner = false;
        }

        #endregion Constructors

        #region Properties

        private bool _AddressChecker;
        private bool _PriraVikLocator;
        private bool _Pickups;
        private bool _RatesAndTransitTimes;
        private bool _Shipping;
        private bool _Tracking;
        private bool _PickTicketDesigner;

        private bool _HistoryManager;

        private string path
        {
            get
            {
                // Path here is the Models.Path class in this namespace, not System.IO.Path, and
                // reading it creates the settings folder if it is absent.
                return Path.NewInstallSettingsFolder + @"\InstalledFeatures.cfg";
            }
        }

        /// <summary>
        /// True once a file exists at path, whether or not it can be decrypted; Load returns early
        /// when it is false.
        /// </summary>
        public bool FeaturesSaved
        {
            get
            {
                return File.Exists(path);
            }
        }

        #endregion Properties

        #region Methods

        public void Save()
        {
            EncryptionHelper.WriteObject(path, this);
        }

        public void Load()
        {
            if (!FeaturesSaved)
                return;
            // ReadObject returns null when the file can't be decrypted or deserialized, and in
            // that case the current values stay as they are.
            InstallFeaturesModel ins = EncryptionHelper.ReadObject<InstallFeaturesModel>(path);
            if (ins != null)
            {
                AddressChecker = ins.AddressChecker;
                PriraVikLocator = ins.PriraVikLocator;
                Pickups = ins.Pickups;
                RatesAndTransitTimes = ins.RatesAndTransitTimes;
                Shipping = ins.Shipping;
                Tracking = ins.Tracking;
                PickTicketDesigner = ins._PickTicketDesigner;
                HistoryManager = ins.HistoryManager;
            }
        }

        public bool HistoryManager
        {
            get
            {
                return _HistoryManager;
            }
            set
            {
                _HistoryManager = value;
                OnPropertyChanged("HistoryManager");
                DatabaseVisible = true;
            }
        }

        /// <summary>
        /// Derived, not stored: true if any of Pickups, HistoryManager or Shipping is on. With the
        /// constructor defaults it is false; setting Shipping = true makes it true.
        /// </summary>
        public bool DatabaseVisible
        {
            get
            {
                return Pickups || HistoryManager || Shipping;
            }
            set
            {
                // The assigned value is ignored. Because the property has both accessors,
                // XmlSerializer also writes it, and on load the stored value is discarded the same
                // way.
                OnPropertyChanged("DatabaseVisible");
            }
        }

        public bool PickTicketDesigner
        {
            get
            {
                return _PickTicketDesigner;
            }
            set
            {
                _PickTicketDesigner = value;
                OnPropertyChanged("PickTicketDesigner");
                DatabaseVisible = true;
            }
        }

        public bool Tracking
        {
            get
            {
                return _Tracking;
            }
            set
            {
                _Tracking = value;
                OnPropertyChanged("Tracking");
                DatabaseVisible = true;
            }
        }

        public bool Shipping
        {
            get
            {
                return _Shipping;
            }
            set
            {
                _Shipping = value;
                OnPropertyChanged("Shipping");
                DatabaseVisible = true;
            }
        }

        public bool RatesAndTransitTimes
        {
            get
            {
                return _RatesAndTransitTimes;
            }
            set
            {
                _RatesAndTransitTimes = value;
                OnPropertyChanged("RatesAndTransitTimes");
                DatabaseVisible = true;
            }
        }

        public bool Pickups
        {
            get
            {
                return _Pickups;
            }
            set
            {
                _Pickups = value;
                OnPropertyChanged("Pickups");
                DatabaseVisible = true;
            }
        }

        public bool PriraVikLocator
        {
            get
            {
                return _PriraVikLocator;
            }
            set
            {
                _PriraVikLocator = value;
                OnPropertyChanged("PriraVikLocator");
                DatabaseVisible = true;
            }
        }

        public bool AddressChecker
        {
            get
            {
                return _AddressChecker;
            }
            set
            {
                _AddressChecker = value;
                OnPropertyChanged("AddressChecker");
                DatabaseVisible = true;
            }
        }

        #endregion Methods
    }
}
