/*
 * Holds fixed string keys for wizard screens, install steps, modules and product codes, and keeps
 * progress flags in the text file at Paths.NewInstallConfigFile. WriteUpdateFile appends a flag as
 * its own line, creating the file on first use. FlagExists reads the whole file and reports
 * whether a flag appears in it. A flag written earlier in a run is therefore seen by later checks,
 * and by later runs while the file remains.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public static class Constants
    {
        public const string WelcomeScreen = "Welcome_6E7F2F6D-D05A-4EF7-8020-1F4FA21B3360";
        public const string DatabaseTypeSelectionScreen = "DatabaseSelectionScreen_41ED3F65-76FF-44AD-9D24-5983BE37EC77";
        public const string WizardInstallComplete = "WizardCompleted_41ED3F65-76FF-44AD-9D24-5983BE37EC77";
        public const string DownloadComplete = "DownloadComplete_4ABF-4A5F-A7EE-368E382E37BD";
        public const string AccountsCreated = "AccountsCreated_20150815_4EF7-8020";
        public const string FSMSCreated = "FSMSCreated_20150815_4EF7-8020";
        public const string Shipping_Installed = "ShippingInstalled";
        public const string Product_Codes = "Product_Codes_20150819";
        public const string AddressCheckerModuleID = "c78b65b6-33a3-4e19-8c4f-6afeac4cae94";
        public const string SQlLocalDBx86 = "cffb7061-424e-4df7-8963-eb0e25e7aa29";
        public const string SQLLocabDBx64 = "fd076b4b-1ed4-40f2-98c1-95996a40d023";
        public const string SQLLocalDBDatabase = "483ad9a2-94ec-4b0c-ac96-14830494718f";
        public const string SQLCompactx86 = "d172402f-b9e8-43ab-a0b0-af99c1a42b52";
        public const string SQLCompactx64 = "10d828be-729c-4042-9916-0f8697c392a9";
        public const string SQLCompactDBDatabase = "6af7eb55-f87e-46f7-accd-b86dcc8bcab0";
        public const string SQLExpressX86 = "e8e11c56-7385-4e67-b569-df2a4ded3886";
        public const string SQLExpressx64 = "d0f4c3c2-f200-4a3a-906c-a3a27aa0cdf9";
        public const string StartStopLocalDB = "17234892-3caa-414f-8071-38c429de1afb";
        
        
         
        public const string Shipping = "991f4989-1f53-4655-94f6-59f2d5669407";
        public const string Tracking = "377335df-c109-4fd8-92a2-4cb308610c41";
        public const string Locator = "483bd047-4651-4ac0-b7ca-b14cd9eafc76";
        public const string PTD = "428e80a1-a98b-41dc-9042-c665f0c46a43";
        public const string AddressVerification = "c78b65b6-33a3-4e19-8c4f-6afeac4cae94";
        public const string UAT_Database = "f14de236-922e-4272-9754-68b623c4270d";
        public const string TransEdit = "2a335b8a-acac-4507-b103-0e4007c9269d";
        public const string DatabaseCopy = "16a85d8a-30e1-458b-8648-0b55af7d480a";
        public const string DemoMode = "DemoMode-0b55af7d480a";

         

        public const string RatingUI = "4e18fdaf-faff-4d56-bc04-02a6cf091bc0";
        public const string RatingBusObject = "5df87b8f-80e0-4ce5-a782-60de938520f0";
        public const string RatingWS ="3d2d1f35-3a09-4b49-b161-9e88e1cb2c1a";

        public const string Pickups = "8ab438bb-7f5c-4938-b376-b82723701db0";

        public const string pCodeShipping = "AAB";
        public const string pCodePickups = "AUT";
        public const string pCodePickTicketDesigner = "C";
        public const string pCodeCore = "ATF";

        public const string pCodeShippingModuleID = "389CF5CA-434F-4B22-96D1-F85C2D7516DB";
        public const string pCodePickupsModuleID = "d4229764-867d-4933-a012-618e6daa5704";
        public const string pCodePickTicketDesignerModuleID = "3E51EB9B-4F90-4D31-90FC-C1E9D23B452F";
        public const string pCodeCoreModuleID = "E12B68E1-5D10-4FF0-832C-1EBB95925187";


        public const int ShellContainsEULAAllowedCountries = 3122;
        
       
        /// <summary>
        /// Appends s as one line. The file is created on the first call and extended on later
        /// calls.
        /// </summary>
        public static void WriteUpdateFile(string s)
        {
            try
            {
                if (File.Exists(Paths.NewInstallConfigFile))
                {
                    // Opening the writer with append set to true keeps earlier flags and adds s
                    // after them.
                    using (StreamWriter file = new StreamWriter(Paths.NewInstallConfigFile, true))
                    {
                        file.WriteLine(s);
                    }
                }
                else
                {
                    // The trailing newline ends the first flag's line, so the next call's
                    // WriteLine starts a new line rather than joining the two flags.
                    File.WriteAllText(Paths.NewInstallConfigFile, s + Environment.NewLine);
                }
            }
            catch (Exception) { }
            // This runs after the try block whether or not the write succeeded.
            FileIOSecurity.AdjustReadWriteFile(Paths.NewInstallConfigFile);
        }

        public static bool FlagExists(string s)
        {
            // A missing file means no flags have been written, so the result is false.
            if(File.Exists(Paths.NewInstallConfigFile))
            {
                string flags = File.ReadAllText(Paths.NewInstallConfigFile);
                // This is a substring test over the whole text, not a match against whole lines.
                // For example, after WriteUpdateFile("ShippingInstalled"), the call
                // FlagExists("Shipping") also returns true.
                if(flags.Contains(s))
                {
                    return true;
                }
            }

            return false;
        }  
    }
}
