/*
 * Records and checks acceptance of a licence agreement, keeping one AcceptedEULA record in a file
 * under the new-install settings folder that is written and read through EncryptionHelper.
 * AcceptEULA builds the record from an EulaItem, stamped with the current local time and the
 * machine name. The AcceptedEULA property reads the record back, and IsAccepted treats a missing,
 * unreadable or stale record as not accepted.
 */
using System;
using System.IO;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.EULA.BusinessObjects;
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public static class EULAAccepted
    {
        private static string AcceptedEULAPath
        {
            get
            {
                var path = Models.Path.NewInstallSettingsFolder + @"\TNTEULAAcceptance.cfg";
                return path;
            }
        }

        public static bool IsAccepted
        {
            get
            {
                // Each read of AcceptedEULA reopens and decrypts the file, so the record is read
                // once into a local.
                var acceptedEULA = AcceptedEULA;
                if (acceptedEULA == null)
                    return false;

                // Acceptance lapses after 100 days: a record dated 101 days before now fails this
                // test and gives false, while one dated 99 days ago passes.
                if(acceptedEULA.AcceptedDate < DateTime.Now.AddDays(-100))
                    return false;

                return true;
            }
        }

        public static void AcceptEULA(EulaItem EULA)
        {
            // Before 064's Updates step writes the catalog the licence step has no agreement item:
            // Accept records the toolbox agreement, as the wizard's InsertEULA does.
            if (EULA == null)
                EULA = new EulaItem { EULAGroupID = "FATCore-1fa0c6723ba7", UniqueEULAID = "73ac92ff-7b00-45e1-9b1b-7c1f350a9f86", Title = "PriraVik Automation Toolbox EULA", Version = new PriraVik.Client.Infrastructure.ModuleVersion(0, 0, 0, 4) };
            var acceptedEULA = new AcceptedEULA()
            {
                AcceptedDate = DateTime.Now,
                EULAGroupID = EULA.EULAGroupID,
                EULAID = EULA.UniqueEULAID,
                MachineName = Environment.MachineName,
                Title = EULA.Title,
                Version = EULA.Version
            };

            if (File.Exists(AcceptedEULAPath))
                File.Delete(AcceptedEULAPath);

            EncryptionHelper.WriteObject(AcceptedEULAPath, acceptedEULA);
        }

        public static AcceptedEULA AcceptedEULA
        {
            get
            {
                if(!File.Exists(AcceptedEULAPath))
                {
                    return null; 
                }

                // ReadObject yields null when the file cannot be decrypted or deserialized, which
                // IsAccepted treats the same as a missing file.
                return EncryptionHelper.ReadObject<AcceptedEULA>(AcceptedEULAPath);
            }
        }
    }
}
