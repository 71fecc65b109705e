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
                var acceptedEULA = AcceptedEULA;
                if (acceptedEULA == null)
                    return false;

                // Acceptance counts as valid for 100 days; an acceptance 101 days old returns
                // false.
                if(acceptedEULA.AcceptedDate < DateTime.Now.AddDays(-100))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Overwrites any earlier acceptance, so only the most recent EULA is kept.
        /// </summary>
        public static void AcceptEULA(EulaItem EULA)
        {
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

        /// <summary>
        /// Null when the file is absent or unreadable, which IsAccepted treats as not accepted.
        /// </summary>
        public static AcceptedEULA AcceptedEULA
        {
            get
            {
                if(!File.Exists(AcceptedEULAPath))
                {
                    return null; 
                }

                return EncryptionHelper.ReadObject<AcceptedEULA>(AcceptedEULAPath);
            }
        }
    }
}
