/*
 * Converts shipping address records to and from their backup form for the shared
 * BackupRestoreProvider workflow. MapPropertiesToBackup turns PELVAVIOAddressItem objects into
 * PELVAVIOAddressesBackup rows and encrypts the account number with a salt stored in UniqueName.
 * MapPropertiesToRestore reverses this using that stored salt. RecordPreExist finds existing
 * records that share a restored item's ID. Backup and Restore hand off to the base PrepareBackup
 * and PrepareRestore, and the Perform methods call the base generic Backup and Restore with the
 * address provider and these types.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.BackupRestore;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.DataProvider.Models;

namespace PELVAVIO.Shipping.DataProvider.Providers
{
    public class PELVAVIOAddressesBackupProvider : BackupRestoreProvider
    {
        /// <summary>
        /// The injected address store is used by PerformRestore, while PerformBackup resolves its
        /// own instance from the container.
        /// </summary>
        ITNTAddressesProvider _database = null;

        private string _fileName = "PELVAVIOAddresses.fdb";
        public override string FileName { get { return _fileName; } set { _fileName = value; } }

        private string _providerName = "PELVAVIOAddresses";
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        public PELVAVIOAddressesBackupProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, ITNTAddressesProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        /// <summary>
        /// Returns the DatabaseID of every record whose ID equals the item's ID, so all duplicates
        /// come back and no match gives an empty array. Convert.ChangeType returns a
        /// non-IConvertible object unchanged only when its type matches exactly and otherwise
        /// throws InvalidCastException, so records must be a List&lt;PELVAVIOAddressItem&gt;.
        /// </summary>
        internal override int[] RecordPreExist<U>(object record, object records)
        {
            List<int> baseItemIDs = new List<int>();

            var item = (PELVAVIOAddressItem)(record);
            var allRecords = (List<PELVAVIOAddressItem>)Convert.ChangeType(records, typeof(List<PELVAVIOAddressItem>));
            var fnd = allRecords.Where(k => k.ID == item.ID).ToArray();
            foreach (var found in fnd)
            {
                baseItemIDs.Add((int)found.DatabaseID);
            }

            return baseItemIDs.ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            var backupItems = (List<PELVAVIOAddressesBackup>)Convert.ChangeType(source, typeof(List<PELVAVIOAddressesBackup>));

            IList<PELVAVIOAddressItem> baseItems = new List<PELVAVIOAddressItem>();

            foreach (var backupItem in backupItems)
            {
                // The nested PhoneNumber, Email and FaxNumber initializers set properties on
                // objects the new item already holds rather than creating them. AccountNumber is
                // decrypted with the UniqueName saved at backup time. Enum.Parse throws if a
                // stored type text is not a name or number of its enum.
                baseItems.Add(new PELVAVIOAddressItem()
                {
                    AccountNumber = Encryption.Decrypt(backupItem.AccountNumber, backupItem.UniqueName),
                    AddressVerified = backupItem.AddressVerified,
                    TaxID = backupItem.TaxID,
                    UserID = backupItem.UserID,
                    GroupID = backupItem.GroupID,
                    PhoneNumber = { PhoneNumber = backupItem.PhoneNumber, Extension = backupItem.PhoneExtension },
                    Email = { Address = backupItem.EmailAddress },
                    FaxNumber = { PhoneNumber = backupItem.FaxNumber },
                    Address = backupItem.Address,
                    ID = backupItem.Code,
                    AddressType = (PELVAVIOAddressTypes)Enum.Parse(typeof(PELVAVIOAddressTypes), backupItem.AddressType),
                    AccountType = (PELVAVIOAccountType)Enum.Parse(typeof(PELVAVIOAccountType), backupItem.AccountType),
                });
            }

            // The double cast compiles for any U but only succeeds when U is PELVAVIOAddressItem.
            return (List<U>)(object)baseItems;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            var baseItems = (List<PELVAVIOAddressItem>)Convert.ChangeType(source, typeof(List<PELVAVIOAddressItem>));
            // One random index is drawn per call and shared by every row, but CreateNewSalt is
            // called once per item.
            var scrambleIndex = Encryption.RandomIndex(this.ScrambleLength);

            List<PELVAVIOAddressesBackup> backupItems = new List<PELVAVIOAddressesBackup>();

            foreach (var baseItem in baseItems)
            {
                PELVAVIOAddressesBackup newBackupItem = new PELVAVIOAddressesBackup();
                newBackupItem.UniqueName = Encryption.CreateNewSalt(scrambleIndex, 15);
                // Restore decrypts with this same UniqueName, so the salt and the encrypted number
                // must stay together in the row.
                newBackupItem.AccountNumber = Encryption.Encrypt(baseItem.AccountNumber, newBackupItem.UniqueName);
                newBackupItem.TaxID = baseItem.TaxID;
                newBackupItem.UserID = baseItem.UserID;
                newBackupItem.GroupID = baseItem.GroupID;
                newBackupItem.PhoneNumber = baseItem.PhoneNumber.PhoneNumber;
                // The extension is written to the backup and restored with the phone number.
                newBackupItem.PhoneExtension = baseItem.PhoneNumber.Extension;
                newBackupItem.EmailAddress = baseItem.Email.Address;
                newBackupItem.FaxNumber = baseItem.FaxNumber.PhoneNumber;
                newBackupItem.Address = baseItem.Address;
                newBackupItem.Code = baseItem.ID;
                // The address type is written with MemberName() and the account type with
                // ToString(). Restore reads both back with Enum.Parse, so each stored text must be
                // something Enum.Parse accepts for its enum.
                newBackupItem.AddressType = baseItem.AddressType.MemberName();
                newBackupItem.AddressVerified = baseItem.AddressVerified;
                newBackupItem.AccountType = baseItem.AccountType.ToString();

                backupItems.Add(newBackupItem);
            }

            // The double cast only succeeds when T is PELVAVIOAddressesBackup.
            return (IList<T>)(object)backupItems;
        }

        public override BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            return PrepareBackup(info);
        }

        internal override BackupRestoreStatus PerformBackup(BackupRestoreInformation info)
        {
            // The user ID, groups and global flag from the security settings become the GetList
            // parameters below.
            var security = GetSecurity(info);

            DatabaseMethods dbMethods = new DatabaseMethods();
            var mparams = new MethodParameters();
            // Each value is registered with an explicit type, so a null userID is still described
            // as int?. NONE is given as the address type argument.
            mparams.AddParameter(typeof(PELVAVIOAddressTypes), PELVAVIOAddressTypes.NONE);
            mparams.AddParameter(typeof(int?), security.userID);
            mparams.AddParameter(typeof(List<int>), security.Groups);
            mparams.AddParameter(typeof(bool), security.Global);
            dbMethods.GetList = mparams;

            var database = this.Container.Resolve<ITNTAddressesProvider>();

            return this.Backup<ITNTAddressesProvider, PELVAVIOAddressItem, PELVAVIOAddressItem, PELVAVIOAddressesBackup>(database, info, dbMethods);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty prop = new DataProperty();
            return this.Restore<ITNTAddressesProvider, PELVAVIOAddressItem, PELVAVIOAddressItem, PELVAVIOAddressesBackup>(_database, info, ref prop);
        }
    }
}
