/*
 * Records which wizard steps are done, plus the chosen ShippingEngine text, and persists them
 * encrypted to InstallState.cfg in the wizard's settings folder. The properties are plain
 * auto-properties with no change notifications. Save writes the whole object. Load reads a saved
 * copy and copies every property onto this instance.
 */
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public class InstallerStatus
    {
        #region Constructors

        /// <summary>
        /// Printers is not listed and keeps its default of false, and ShippingEngine stays null
        /// until it is set or loaded.
        /// </summary>
        public InstallerStatus()
        {
            Welcome = false;
            EULA = false;
            ProductCodes = false;
            Databases = false;
            Accounts = false;
            Updates = false;
            AdvancedFeatures = false;
            MIBEVIOMigration = false;
            MIBEVIOMigrationExecuted = false;
            Configuration = false;
        }

        #endregion Constructors

        #region Properties

        private static string path
        {
            get
            {
                return Path.NewInstallSettingsFolder + @"\InstallState.cfg";
            }
        }

        public bool Welcome
        {
            get;
            set;
        }

        public bool EULA
        {
            get;
            set;
        }

        public bool ProductCodes
        {
            get;
            set;
        }

        public bool Updates
        {
            get;
            set;
        }

        public bool Databases
        {
            get;
            set;
        }

        public bool Accounts
        {
            get;
            set;
        }

        public bool Printers
        {
            get;
            set;
        }

        public string ShippingEngine
        {
            get;
            set;
        }

        public bool AdvancedFeatures
        {
            get;
            set;
        }

        public bool MIBEVIOMigration
        {
            get;
            set;
        }

        public bool MIBEVIOMigrationExecuted
        {
            get;
            set;
        }

        public bool Configuration
        {
            get;
            set;
        }

        #endregion Properties

        #region Methods

        public void Save()
        {
            EncryptionHelper.WriteObject(path, this);
        }

        /// <summary>
        /// There is no existence check here: when the file is missing or unreadable, ReadObject
        /// returns null and all current values are kept.
        /// </summary>
        public void Load()
        {
            InstallerStatus ins = EncryptionHelper.ReadObject<InstallerStatus>(path);
            if (ins != null)
            {
                Welcome = ins.Welcome;
                EULA = ins.EULA;
                ProductCodes = ins.ProductCodes;
                Databases = ins.Databases;
                Accounts = ins.Accounts;
                Updates = ins.Updates;
                Printers = ins.Printers;
                ShippingEngine = ins.ShippingEngine;
                AdvancedFeatures = ins.AdvancedFeatures;
                MIBEVIOMigration = ins.MIBEVIOMigration;
                MIBEVIOMigrationExecuted = ins.MIBEVIOMigrationExecuted;
                Configuration = ins.Configuration;
            }
        }

        #endregion Methods
    }
}
