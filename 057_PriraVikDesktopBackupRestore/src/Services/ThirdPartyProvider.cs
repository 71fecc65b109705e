/*
 * Backs up and restores ThirdPartyAccount objects as ThirdPartyAccountsBackup records, under the
 * file name ThirdPartyAccounts.fdb. Backup gives each account a generated salt, stores it in
 * UniqueAccountName and encrypts the account number with it. Restore decrypts with that stored
 * salt, and RecordPreExist finds existing accounts by name. Both Backup and Restore hand null
 * instead of a DatabaseMethods object to the base class, passing only the typed provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.BackupRestore.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Data.SqlClient;
using PriraVik.Desktop.BackupRestore.Services;

namespace PriraVik.Desktop.BackupRestore.Services
{
    public class ThirdPartyProvider : BackupRestoreProvider
    {
        #region Properties

        /// <summary>
        /// Used by PerformRestore; PerformBackup resolves its own IThirdPartyAccountProvider from
        /// Container.
        /// </summary>
        private IThirdPartyAccountProvider _database;
        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        #endregion Properties

        #region Constructor

        private string  _fileName = "ThirdPartyAccounts.fdb";
        private string  _providerName = "Third Party Account";

        public ThirdPartyProvider(
                                    IEventAggregator  eventAggregator, 
                                    IUnityContainer container, 
                                    ILogger logger, 
                                    IUserSecurityPermissions securityRegistry, 
                                    IEncryptionHelper encryption, 
                                    IThirdPartyAccountProvider database ) 
                                    : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }
        #endregion  Constructor 

        #region Provider implements
        
        //retrieve list of existing columns
        internal override  int[] RecordPreExist<U>(object record, object records)
        {
            List<int>idAfound = new List<int>();  
            // Matches on Name only, using ordinal, case-sensitive string equality, so "Acme" and
            // "ACME" count as different accounts.
            ThirdPartyAccount item = (ThirdPartyAccount)record;
            var data = (List<ThirdPartyAccount>)Convert.ChangeType(records, typeof(List<ThirdPartyAccount>));
            ThirdPartyAccount[] retrieved = data.Where(k => k.Name == item.Name).ToArray();

            foreach (ThirdPartyAccount founditem in retrieved)
            {
                // A matched account without a DatabaseID makes .Value throw
                // InvalidOperationException.
                idAfound.Add(founditem.DatabaseID.Value);
            }

            return idAfound.ToArray();

        }
      
        //Map all items needing to be restored
        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            // source must already be a List<ThirdPartyAccountsBackup>; the return cast works only
            // when U is ThirdPartyAccount.
            List<ThirdPartyAccountsBackup> items = (List<ThirdPartyAccountsBackup>)Convert.ChangeType(source, typeof(List<ThirdPartyAccountsBackup>));
            IList<ThirdPartyAccount> accountExtensions = new List<ThirdPartyAccount>();

            foreach (ThirdPartyAccountsBackup account in items)
            {
                 ThirdPartyAccount tpa = new ThirdPartyAccount();
                 tpa.Name = account.Name;
                 tpa.TrackingOnly = account.TrackingOnly;
                 // Decrypts with the salt saved beside the encrypted value, so Account and
                 // UniqueAccountName must always be restored as a pair.
                 tpa.AccountNumber = Encryption.Decrypt(account.Account, account.UniqueAccountName);
                 tpa.Address = account.Address;
                 // Writes into the new account's PhoneNumber object, so that object must be
                 // non-null after construction; only its PhoneNumber string is restored.
                 tpa.PhoneNumber.PhoneNumber = account.PhoneNumber;
                 accountExtensions.Add(tpa);
                
            }
            return (List<U>)(object)accountExtensions;
        }



        //Map all items needing to be backed up
        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            var accounts = (List<ThirdPartyAccount>) Convert.ChangeType(source, typeof(List<ThirdPartyAccount>));
             //intitialize scrambling
            int randomizer = Encryption.RandomIndex(ScrambleLength);
            // One RandomIndex value is picked per backup call and shared by every account in the
            // loop below.
            List<ThirdPartyAccountsBackup> accountExtensions = new List<ThirdPartyAccountsBackup>();

            foreach (var account in accounts)
            {
                ThirdPartyAccountsBackup extensionItem = new ThirdPartyAccountsBackup();
                // CreateNewSalt runs once per account, so each backup record carries its own
                // generated salt in UniqueAccountName.
                extensionItem.UniqueAccountName = Encryption.CreateNewSalt(randomizer, 15);
                // The account number is the only encrypted field; name, tracking flag, address and
                // phone number are copied as they are.
                extensionItem.Account = Encryption.Encrypt(account.AccountNumber, extensionItem.UniqueAccountName);
                extensionItem.Name = account.Name;
                extensionItem.TrackingOnly = account.TrackingOnly;
                extensionItem.Address = account.Address;
                extensionItem.PhoneNumber = account.PhoneNumber.PhoneNumber;
                accountExtensions.Add(extensionItem);
  
            }

            return (IList<T>)(object)accountExtensions;

        }

        
        #endregion

        #region Backup and Restore

        #region Backup

        public override BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            return PrepareBackup(info);
        }

        internal override BackupRestoreStatus PerformBackup(BackupRestoreInformation info)
        {
            IThirdPartyAccountProvider database = Container.Resolve<IThirdPartyAccountProvider>();

            
            // Passes null for the database methods, so no query or method name is given here.
            return base.Backup<IThirdPartyAccountProvider, ThirdPartyAccount, ThirdPartyAccount, ThirdPartyAccountsBackup>(database, info, null);

        }

          
        #endregion

        #region Restore

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }


        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {

               DataProperty dataproperty = new DataProperty();

               // Like backup, passes null for the database methods and uses the
               // constructor-injected _database.
               return base.Restore<IThirdPartyAccountProvider, ThirdPartyAccount, ThirdPartyAccount, ThirdPartyAccountsBackup>(_database, info, ref dataproperty, null);

        }
        #endregion

        #endregion Backup and Restore
    }
}
