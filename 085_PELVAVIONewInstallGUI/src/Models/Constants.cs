/*
 * Holds string keys that name wizard screens, installer steps and module or component identifiers.
 * It also has two helpers that record and test such keys in a line-based config file at
 * Paths.NewInstallConfigFile. WriteUpdateFile appends a key as its own line. FlagExists reports
 * whether a key's text appears anywhere in that file, so a flag written earlier can be found by a
 * later check, such as the new-install listener's test for DownloadComplete.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Windows;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public static class Constants
    {
        /// <summary>
        /// DownloadComplete is the key the new-install listener passes to FlagExists. FlagExists
        /// matches substrings, so two recorded keys where one is contained in the other cannot be
        /// told apart.
        /// </summary>
        public const String WelcomeScreen = "Welcome_6E7F2F6D-D05A-4EF7-8020-1F4FA21B3360";
        public const String DatabaseTypeSelectionScreen = "DatabaseSelectionScreen_41ED3F65-76FF-44AD-9D24-5983BE37EC77";
        public const String WizardInstallComplete = "WizardCompleted_41ED3F65-76FF-44AD-9D24-5983BE37EC77";
        public const String DownloadComplete = "PELVAVIO_DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD";
        public const String AccountsCreated = "AccountsCreated_20150815_4EF7-8020";
        public const String FSMSCreated = "FSMSCreated_20150815_4EF7-8020";
        public const String Shipping_Installed = "ShippingInstalled";
        public const String Product_Codes = "Product_Codes_20150819";


        /// <summary>
        /// AddressCheckerModuleID and AddressVerification hold the same string, so either name
        /// gives the same identifier, and a flag test on one also matches the other.
        /// </summary>
        public const String AddressCheckerModuleID = "c78b65b6-33a3-4e19-8c4f-6afeac4cae94";
        public const String SQlLocalDBx86 = "cffb7061-424e-4df7-8963-eb0e25e7aa29";
        public const String SQLLocabDBx64 = "fd076b4b-1ed4-40f2-98c1-95996a40d023";
        public const String SQLLocalDBDatabase = "483ad9a2-94ec-4b0c-ac96-14830494718f";

        public const String SQLCompactx86 = "d172402f-b9e8-43ab-a0b0-af99c1a42b52";
        public const String SQLCompactx64 = "10d828be-729c-4042-9916-0f8697c392a9";
        public const String SQLCompactDBDatabase = "6af7eb55-f87e-46f7-accd-b86dcc8bcab0";

        public const String SQLExpressX86 = "e8e11c56-7385-4e67-b569-df2a4ded3886";
        public const String SQLExpressx64 = "d0f4c3c2-f200-4a3a-906c-a3a27aa0cdf9";

        public const String StartStopLocalDB = "17234892-3caa-414f-8071-38c429de1afb";

        // For Registry Addition Tasks
        public const String Shipping = "991f4989-1f53-4655-94f6-59f2d5669407";
        public const String Tracking = "377335df-c109-4fd8-92a2-4cb308610c41";
        public const String Locator = "483bd047-4651-4ac0-b7ca-b14cd9eafc76";
        public const String PTD = "428e80a1-a98b-41dc-9042-c665f0c46a43";
        public const String AddressVerification = "c78b65b6-33a3-4e19-8c4f-6afeac4cae94";
        public const String UAT_Database = "f14de236-922e-4272-9754-68b623c4270d";
        public const String TransEdit = "2a335b8a-acac-4507-b103-0e4007c9269d";

        public const String DatabaseCopy = "16a85d8a-30e1-458b-8648-0b55af7d480a";
        public const String DemoMode = "DemoMode-0b55af7d480a";

        public const String PELVAVIO = "219065ca-0792-4336-89b7-8a24cf983254";
        public const String PELVAVIO_LMF = "LMF_219065ca-0792-4336-89b7-8a24cf983254";
        public const String RatingUI = "4e18fdaf-faff-4d56-bc04-02a6cf091bc0";
        public const String RatingBusObject = "5df87b8f-80e0-4ce5-a782-60de938520f0";
        public const String RatingWS = "3d2d1f35-3a09-4b49-b161-9e88e1cb2c1a";
        public const String Pickups = "8ab438bb-7f5c-4938-b376-b82723701db0";
        /// <summary>
        /// These short pCode values pair by name with the pCode…ModuleID constants that follow.
        /// </summary>
        public const String pCodeShipping = "AAB";
        public const String pCodePickups = "AUT";
        public const String pCodePickTicketDesigner = "C";
        public const String pCodeCore = "ATF";

        public const String pCodeShippingModuleID = "389CF5CA-434F-4B22-96D1-F85C2D7516DB";
        public const String pCodePickupsModuleID = "d4229764-867d-4933-a012-618e6daa5704";
        public const String pCodePickTicketDesignerModuleID = "3E51EB9B-4F90-4D31-90FC-C1E9D23B452F";
        public const String pCodeCoreModuleID = "E12B68E1-5D10-4FF0-832C-1EBB95925187";

        public const int ShellContainsEULAAllowedCountries = 3122;


        #region Helpers
        // these files can be placed with these names to pushback installer... 

        /// <summary>
        /// Adds a string key to the current list.
        /// </summary>
        public static void WriteUpdateFile(string s)
        {
            // Any exception from creating or appending is swallowed here, so a failed write is
            // silent to callers and shows up only as FlagExists later returning false for that
            // key.
            try
            {
                if (File.Exists(PriraVik.Client.Infrastructure.Paths.NewInstallConfigFile))
                {
                    // Opening with append set to true adds the key as a new line after the
                    // existing content, so flags written earlier are kept rather than overwritten.
                    using (StreamWriter sw = new StreamWriter(PriraVik.Client.Infrastructure.Paths.NewInstallConfigFile, true))
                    {
                        sw.WriteLine(s);
                    }
                }
                else
                {
                    // When the file is absent it is created with just the key and a newline, so
                    // the next append starts on a fresh line.
                    File.WriteAllText(PriraVik.Client.Infrastructure.Paths.NewInstallConfigFile, s + Environment.NewLine);
                }
            }
            catch(Exception) { }

            // This runs after the try block whether or not the write succeeded, and adjusts access
            // on the config file at that path.
            PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(PriraVik.Client.Infrastructure.Paths.NewInstallConfigFile);
        }

        /// <summary>
        /// Returns true only when the file exists and its whole text contains s as an ordinal
        /// substring, and false when the file is missing. Matching is not per line, so a key that
        /// is part of a longer recorded key also matches: "Product_Codes" would be found once
        /// "Product_Codes_20150819" had been written.
        /// </summary>
        public static Boolean FlagExists(string s)
        {
            // The file is reread on every call, so a flag appended by WriteUpdateFile is seen by
            // the very next check.
            if (File.Exists(PriraVik.Client.Infrastructure.Paths.NewInstallConfigFile) &&
                File.ReadAllText(PriraVik.Client.Infrastructure.Paths.NewInstallConfigFile).Contains(s))
                return true;
            return false;
        }
        #endregion
    }
}
