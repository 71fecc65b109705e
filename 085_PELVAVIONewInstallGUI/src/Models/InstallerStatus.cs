/*
 * Keeps boolean flags named after installer steps, plus one shipping engine string, and persists
 * them as one encrypted XML file under the new-install settings folder. Save writes the whole
 * instance through EncryptionHelper and overwrites the file with whatever this instance holds.
 * Load reads a fresh instance and copies most of its values onto this one. Load must therefore run
 * before Save if earlier progress is to be kept.
 */
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using System.Security.Permissions;
using System.IO;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public class InstallerStatus
    {
        static string path { get { return Path.NewInstallSettingsFolder + @"\PELVAVIOInstallState.cfg"; } }

        public bool Welcome { get; set; }
        public bool EULA { get; set; }
        public bool ProductCodes { get; set; }
        public bool Updates { get; set; }

        public bool Databases { get; set; }
        public bool Accounts { get; set; }
        public bool Printers { get; set; }
        public string ShippingEngine { get; set; }
        public bool AdvancedFeatures { get; set; }
        public bool MIBEVIOMigration { get; set; }
        public bool CreateConNote { get; set; }
        public bool CreatePELVAVIOSenders { get; set; }
        public bool ImportPELVAVIOSettings { get; set; }
        public bool MIBEVIOMigrationExecuted { get; set; }
        public bool Configuration { get; set; }

        /// <summary>
        /// Printers and ShippingEngine are not assigned here, so they start as false and null.
        /// </summary>
        public InstallerStatus()
        {
            this.Welcome = false;
            this.EULA = false;
            this.ProductCodes = false;
            this.Databases = false;
            this.Accounts = false;
            this.Updates = false;
            this.AdvancedFeatures = false;
            this.MIBEVIOMigration = false;
            this.MIBEVIOMigrationExecuted = false;
            this.Configuration = false;
            this.CreateConNote = false;
            this.ImportPELVAVIOSettings = false;
            this.CreatePELVAVIOSenders = false;
        }

        public void Save()
        {
            EncryptionHelper.WriteObject(path, this);
        }

        /// <summary>
        /// Leaves the current values unchanged when nothing can be read. CreateConNote,
        /// CreatePELVAVIOSenders and ImportPELVAVIOSettings are not copied, so they stay at the
        /// values already held.
        /// </summary>
        public void Load()
        {
            // The serializer builds the object it reads through the parameterless constructor, so
            // any flag missing from the file comes back false and a missing ShippingEngine comes
            // back null.
            var installStatus = EncryptionHelper.ReadObject<InstallerStatus>(path);

            if (installStatus == null)
                return;

            this.Welcome = installStatus.Welcome;
            this.EULA = installStatus.EULA;
            this.ProductCodes = installStatus.ProductCodes;
            this.Databases = installStatus.Databases;
            this.Accounts = installStatus.Accounts;
            this.Updates = installStatus.Updates;
            this.Printers = installStatus.Printers;
            this.ShippingEngine = installStatus.ShippingEngine;
            this.AdvancedFeatures = installStatus.AdvancedFeatures;
            this.MIBEVIOMigration = installStatus.MIBEVIOMigration;
            this.MIBEVIOMigrationExecuted = installStatus.MIBEVIOMigrationExecuted;
            this.Configuration = installStatus.Configuration;
        }
    }
}
