using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class ThirdPartyAccountsBackup
    {
        /// <summary>
        /// Starts as an empty string. This class never generates or applies a salt itself.
        /// </summary>
        public string UniqueAccountName { get; set; }
        /// <summary>
        /// Account number of the 3rd Party Account.
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        ///If set to true this account can only receive shipments.
        /// </summary>
        /// 
        public bool TrackingOnly { get; set; }
        /// <summary>
        /// Descriptive name of the account.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Phone number
        /// </summary>
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Complete address of the 3rd Party account
        /// </summary>
        public BusinessObjects.Address Address { get; set; }

        /// <summary>
        /// Name is not initialised and stays null until set. The other strings start empty, and
        /// Address starts as a new object.
        /// </summary>
        public ThirdPartyAccountsBackup()
        {
            UniqueAccountName = "";
            Account = "";
            TrackingOnly = false;
            UniqueAccountName = "";
            PhoneNumber = "";
            Address = new BusinessObjects.Address();
        }


    }

}
