/*
 * Backs up and restores web service account credentials through the shared BackupRestoreProvider
 * base. Backup and Restore only forward to the base PrepareBackup and PrepareRestore, while
 * PerformBackup and PerformRestore call the base generic Backup and Restore with this type's
 * credential and backup model types. The mapping overrides convert between credential objects and
 * backup records, encrypting Account and Password with a salt stored on each record during backup
 * and decrypting them with that stored salt on restore. RecordPreExist finds stored credentials
 * that share an account number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace PriraVik.Desktop.BackupRestore.Services
{
  public  class WebServiceAccountProvider : BackupRestoreProvider
    {
        /// <summary>
        /// Injected store used by PerformRestore; PerformBackup resolves its provider from the
        /// container instead.
        /// </summary>
        private Client.Infrastructure.DataProviders.IWebServiceAccountProvider _database;

        private string _fileName = "WebServiceAccounts.fdb";
        public override string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        private string _providerName = "Web Service Account";
        public override string ProviderName
        {
            get { return _providerName; }
            set { _providerName = value; }
        }



        public WebServiceAccountProvider(Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator
                                            , Unity.IUnityContainer container
                                            , Client.Infrastructure.Adapters.Logging.ILogger logger
                                            , Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry
                                            , Client.Infrastructure.Services.IEncryptionHelper encryption
                                            , Client.Infrastructure.DataProviders.IWebServiceAccountProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        /// <summary>
        /// Casts record to one credential and records to a credential list, then returns the
        /// DatabaseID of every list entry whose Account equals the record's Account. Example:
        /// entries with accounts A, B, A and a record with account A give the two A ids; no match
        /// gives an empty array. Convert.ChangeType returns records unchanged only when it already
        /// is that list type, otherwise it throws, and each matching entry must carry a DatabaseID
        /// since .Value is read.
        /// </summary>
        internal override int[] RecordPreExist<U>(object record, object records)
        {
            List<int> duplicates = new List<int>();
            var x = (BusinessObjects.WebServicesUserCredentials)record;
            List<BusinessObjects.WebServicesUserCredentials> printed = (List<BusinessObjects.WebServicesUserCredentials>)Convert.ChangeType(records, typeof(List<BusinessObjects.WebServicesUserCredentials>));
            var duplicateAccounts = printed.Where(k => k.Account == x.Account).ToArray();
            foreach (var y in duplicateAccounts)
            {
                duplicates.Add(y.DatabaseID.Value);
            }
            return duplicates.ToArray();
        }
        /// <summary>
        /// For each backup record, builds a credential and copies every field across, decrypting
        /// only Account and Password with the record's own UniqueAccountName as the salt. The list
        /// is returned through an object cast, so U must be WebServicesUserCredentials or the cast
        /// throws.
        /// </summary>
        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            var records = (List<Models.WebServicesUserCredentialBackup>)Convert.ChangeType(source, typeof(List<Models.WebServicesUserCredentialBackup>));
            IList<BusinessObjects.WebServicesUserCredentials> returnValue = new List<BusinessObjects.WebServicesUserCredentials>();

            foreach (var x in records)
            {
                var item = new BusinessObjects.WebServicesUserCredentials();

                item.Account = Encryption.Decrypt(x.Account, x.UniqueAccountName);
                item.Address = x.Address;
                item.Email = x.Email;
                item.PriraVikLocationID = x.PriraVikLocationID;
                item.Gateway = x.Gateway;
                item.Key = x.Key;
                item.Meter = x.Meter;
                item.Password = Encryption.Decrypt(x.Password, x.UniqueAccountName);
                item.PhoneNumber = x.PhoneNumber;
                item.Server = x.Server;
                item.AdditionalKey1 = x.AdditionalKey1;
                item.AdditionalKey2 = x.AdditionalKey2;
                item.AdditionalKey3 = x.AdditionalKey3;
                item.AdditionalKey4 = x.AdditionalKey4;
                item.AdditionalKey5 = x.AdditionalKey5;
                item.AdditionalKey6 = x.AdditionalKey6;

                returnValue.Add(item);
            }
            return (List<U>)(object)returnValue;
        }
        /// <summary>
        /// Turns each credential into a backup record, encrypting Account and Password and copying
        /// the remaining fields unchanged. T must be WebServicesUserCredentialBackup for the final
        /// cast to succeed.
        /// </summary>
        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            var records = (List<BusinessObjects.WebServicesUserCredentials>)Convert.ChangeType(source, typeof(List<BusinessObjects.WebServicesUserCredentials>));
            // Drawn once before the loop, so every record in one backup is salted using the same
            // index.
            var scrambleIndex = Encryption.RandomIndex(ScrambleLength);
            var returnValue = new List<Models.WebServicesUserCredentialBackup>();

            foreach (var x in records)
            {
                var item = new Models.WebServicesUserCredentialBackup();

                // CreateNewSalt is called again for each record with the shared index and 15, and
                // the result is stored in UniqueAccountName before encrypting, so the restore
                // mapping can read that salt back from the same record.
                item.UniqueAccountName = Encryption.CreateNewSalt(scrambleIndex, 15);
                item.Account = Encryption.Encrypt(x.Account, item.UniqueAccountName);
                item.Address = x.Address;
                item.Email = x.Email;
                item.PriraVikLocationID = x.PriraVikLocationID;
                item.Gateway = x.Gateway;
                item.Key = x.Key;
                item.Meter = x.Meter;
                item.Password = Encryption.Encrypt(x.Password, item.UniqueAccountName);
                item.PhoneNumber = x.PhoneNumber;
                item.Server = x.Server;
                item.AdditionalKey1 = x.AdditionalKey1;
                item.AdditionalKey2 = x.AdditionalKey2;
                item.AdditionalKey3 = x.AdditionalKey3;
                item.AdditionalKey4 = x.AdditionalKey4;
                item.AdditionalKey5 = x.AdditionalKey5;
                item.AdditionalKey6 = x.AdditionalKey6;

                returnValue.Add(item);
            }
            return (IList<T>)(object)returnValue;
        }

        public override Client.Infrastructure.Services.BackupRestoreStatus Backup(Client.Infrastructure.Services.BackupRestoreInformation info)
        {
            return PrepareBackup(info);
        }
        /// <summary>
        /// Resolves the provider from the Unity container, then passes it with the credential type
        /// twice, the backup model type, and null as the last argument.
        /// </summary>
        internal override Client.Infrastructure.Services.BackupRestoreStatus PerformBackup(Client.Infrastructure.Services.BackupRestoreInformation info)
        {
            var databaseProvider = Container.Resolve<Client.Infrastructure.DataProviders.IWebServiceAccountProvider>();

            return Backup<Client.Infrastructure.DataProviders.IWebServiceAccountProvider
                         , BusinessObjects.WebServicesUserCredentials
                         , BusinessObjects.WebServicesUserCredentials
                         , Models.WebServicesUserCredentialBackup>(databaseProvider, info, null);

        }

        public override Client.Infrastructure.Services.BackupRestoreStatus Restore(Client.Infrastructure.Services.BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }
        /// <summary>
        /// Uses the injected _database and hands a new DataProperty by reference to the base
        /// Restore, with the same type arguments as backup.
        /// </summary>
        internal override Client.Infrastructure.Services.BackupRestoreStatus PerformRestore(Client.Infrastructure.Services.BackupRestoreInformation info)
        {
            var response = new DataProperty();

            return Restore<Client.Infrastructure.DataProviders.IWebServiceAccountProvider
                         , BusinessObjects.WebServicesUserCredentials
                         , BusinessObjects.WebServicesUserCredentials
                         , Models.WebServicesUserCredentialBackup>(_database, info, ref response, null);
        }
    }
}
