/*
 * Static string names for settings, data and log files, kept in one place so other code shares the
 * same values.
 */
using System;


namespace PriraVik.Desktop.MIBEVIO.Models
{
    public class Constants
    {
        /// <summary>
        /// Backslashes at both ends let this folder name sit between a base path and a file name
        /// when the strings are concatenated.
        /// </summary>
        static public string MIBEVIOPathName = "\\PriraVik Customer Tools\\";
        static public string NonDefaultName= "MIBEVIONonDefaultDBLocation.cfg";
        static public string SettingsFileName = "settings.xml";
        static public string AccountsFileName = "meters.xml";
        static public string LTLAccountsFileName = "ltlaccounts.xml";
        static public string BoxesFileName = "products.xml";
        static public string AddressBookFileName = "Addressbook.xml";
        static public string ThirdPartyAccountsFileName = "account_numbers.xml";
        static public string IntegrationFileName = "integration.xml";
        static public string LTLUniqueSenderSuffix = "-LTL";
        /// <summary>
        /// The yyyyMMdd stamp is computed once, at static initialization, so every use in one
        /// process gets the same day.
        /// </summary>
        static public string MIBEVIOLogFileName = "\\MIBEVIOMigration" + DateTime.Now.ToString("yyyyMMdd") + ".log";
    }
}
