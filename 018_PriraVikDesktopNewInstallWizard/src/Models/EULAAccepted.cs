/*
 * Tracks licence acceptance in an encrypted EULAAcceptance.cfg. AcceptEULA builds an AcceptedEULA
 * record from an agreement item, or from a built-in toolbox agreement when given null, stamps it
 * with the current time and machine name, and writes it. AcceptedEULA reads the record back and
 * yields null when the file is missing or unreadable. IsAccepted requires a record that is no
 * older than 100 days. FeaturesSelected is a plain holder of four flags.
 */
using System;
using System.IO;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.EULA.BusinessObjects;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public static class EULAAccepted
    {
        #region Properties

        public static bool IsAccepted
        {
            get
            {
                AcceptedEULA eula = AcceptedEULA;
                if (eula == null)
                {
                    return false;
                }
                else if (eula.AcceptedDate < DateTime.Now.AddDays(-100))
                {
                    // For example, a record accepted 101 days ago has an AcceptedDate earlier than
                    // now minus 100 days, so IsAccepted reports false.
                    return false;
                }
                return true;
            }
        }

        public static AcceptedEULA AcceptedEULA
        {
            get
            {
                if (!File.Exists(AcceptedEULAPath))
                {
                    return null;
                }
                // Each read decrypts the file again; nothing is cached between calls.
                return EncryptionHelper.ReadObject<AcceptedEULA>(AcceptedEULAPath);
            }
        }

        #endregion Properties

        #region Methods

        private static string AcceptedEULAPath
        {
            get
            {
                return Path.NewInstallSettingsFolder + @"\EULAAcceptance.cfg";
            }
        }

        public static void AcceptEULA(EulaItem EULA)
        {
            // Before 064's Updates step writes the catalog the licence step has no agreement item:
            // Accept records the toolbox agreement, as the wizard's InsertEULA does.
            if (EULA == null)
                EULA = new EulaItem { EULAGroupID = "FATCore-1fa0c6723ba7", UniqueEULAID = "73ac92ff-7b00-45e1-9b1b-7c1f350a9f86", Title = "PriraVik Automation Toolbox EULA", Version = new PriraVik.Client.Infrastructure.ModuleVersion(0, 0, 0, 4) };
            AcceptedEULA accepted = new AcceptedEULA();
            accepted.AcceptedDate = DateTime.Now;
            accepted.EULAGroupID = EULA.EULAGroupID;
            accepted.EULAID = EULA.UniqueEULAID;
            // The record keeps the name of the machine it was accepted on, along with the
            // agreement's group, ID, title and version.
            accepted.MachineName = Environment.MachineName;
            accepted.Title = EULA.Title;
            accepted.Version = EULA.Version;
            if (File.Exists(AcceptedEULAPath))
            {
                File.Delete(AcceptedEULAPath);
            }
            EncryptionHelper.WriteObject(AcceptedEULAPath, accepted);
        }

        #endregion Methods
    }

    public class FeaturesSelected
    {
        #region Properties

        public bool Rating
        {
            get;
            set;
        }

        public bool Locator
        {
            get;
            set;
        }

        public bool Tracking
        {
            get;
            set;
        }

        public bool AddressChecker
        {
            get;
            set;
        }

        #endregion Properties
    }
}
