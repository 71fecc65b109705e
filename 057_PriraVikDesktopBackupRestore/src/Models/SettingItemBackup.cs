using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    /// <summary>
    /// This class has no constructor, so every string starts null and ID starts at 0.
    /// </summary>
    [Serializable()]
    public class SettingItemBackup
    {



        public int ID { get; set; }


        /// <summary>
        /// AssociatedID is a string, unlike the int ID above.
        /// </summary>
        public string AssociatedID { get; set; }

        /// <summary>
        /// Will either be "Application", "Shipper", or "Recipient"
        /// </summary>
        public string SettingsType { get; set; }

        /// <summary>
        /// The key value that will either be the "Application" constant, the account number for the shipper or the system assigned UniqueID for the recipient.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// This will be the module/panel for which these settings will apply.  Will override "Current Panel".
        /// </summary>
        public string ModuleName { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }
    }

}
