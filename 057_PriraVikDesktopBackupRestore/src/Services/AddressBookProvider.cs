/*
 * Backs up and restores address book entries by supplying type-specific mapping and duplicate
 * lookup to the shared BackupRestoreProvider base. The public Backup and Restore methods only
 * forward to the base PrepareBackup and PrepareRestore. PerformBackup and PerformRestore pass a
 * database provider and the AddressBookItem/AddressBookBackup type pair to the base generic Backup
 * and Restore routines. MapPropertiesToBackup flattens each item, writing enums as text and
 * encrypting the account number under a per-record salt. MapPropertiesToRestore reverses this by
 * parsing the text back into enums and decrypting with the stored salt, and RecordPreExist finds
 * existing rows by address ID.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.BackupRestore.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.BackupRestore.Services
{
    public class AddressBookProvider : BackupRestoreProvider
    {
        /// <summary>
        /// Injected through the constructor and used by PerformRestore. PerformBackup does not use
        /// this field; it resolves its own provider from the container.
        /// </summary>
        private IAddressBookProvider _database;
        private string _fileName = "AddressBook.fdb";
        private string _providerName = "AddressBook";

        public AddressBookProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IAddressBookProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }
        public override string ProviderName
        {
            get
            {
                return _providerName;
            }
            set
            {
                _providerName = value;
            }
        }

        /// <summary>
        /// Returns the DatabaseID of every entry in records whose ID equals the record's ID. For
        /// example, entries with IDs X, Y, X and DatabaseIDs 3, 5, 9 give [3, 9] for a record with
        /// ID X. It returns an empty array when nothing matches, and a match whose DatabaseID is
        /// null makes .Value throw.
        /// </summary>
        internal override int[] RecordPreExist<U>(object record, object records)
        {
            List<int> ids = new List<int>();
            AddressBookItem checkRecord = (AddressBookItem)record;
            // Convert.ChangeType returns a non-IConvertible object only when it already has the
            // target type, so records must be exactly a List<AddressBookItem> or an
            // InvalidCastException follows.
            List<AddressBookItem> checkRecords = (List<AddressBookItem>)Convert.ChangeType(records, typeof(List<AddressBookItem>));
            AddressBookItem[] checkMatch = checkRecords.Where(k => k.ID == checkRecord.ID).ToArray();
            foreach (AddressBookItem item in checkMatch)
            {
                ids.Add(item.DatabaseID.Value);
            }
            return ids.ToArray();
        }
        /// <summary>
        /// Rebuilds one AddressBookItem per backup row in the same order. The final cast to
        /// List&lt;U&gt; succeeds only when U is AddressBookItem.
        /// </summary>
        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<AddressBookBackup> sourceItems = (List<AddressBookBackup>)Convert.ChangeType(source, typeof(List<AddressBookBackup>));
            IList<AddressBookItem> items = new List<AddressBookItem>();
            foreach (AddressBookBackup backup in sourceItems)
            {
                AddressBookItem item = new AddressBookItem();
                // UniqueName holds the salt written with this row at backup time, so each account
                // number decrypts with its own key.
                item.AccountNumber = this.Encryption.Decrypt(backup.AccountNumber, backup.UniqueName);
                item.DutiesAndTaxesAccountNumber = backup.DutiesAndTaxesAccountNumber;
                // Missing text fields become empty strings. Enum.Parse throws on a null or
                // unrecognised name, though, so one bad language, format or type value stops the
                // whole restore.
                item.OtherEmail1.Address = backup.OtherEmailAddress1 ?? "";
                item.OtherEmail1.Language = (EmailLanguage)Enum.Parse(typeof(EmailLanguage), backup.OtherEmailAddress1Language);
                item.OtherEmail1.Format = (EmailFormat)Enum.Parse(typeof(EmailFormat), backup.OtherEmailAddress1Format);
                item.OtherEmail2.Address = backup.OtherEmailAddress2 ?? "";
                item.OtherEmail2.Language = (EmailLanguage)Enum.Parse(typeof(EmailLanguage), backup.OtherEmailAddress2Language);
                item.OtherEmail2.Format = (EmailFormat)Enum.Parse(typeof(EmailFormat), backup.OtherEmailAddress2Format);
                item.AddressVerified = backup.AddressVerified;
                item.ShipperRecipientRelated = backup.ShipperRecipientRelated;
                item.TaxID = backup.TaxID ?? "";
                item.TaxIDType = (TaxIDTypes)Enum.Parse(typeof(TaxIDTypes), backup.TaxIDType);
                item.BrokerID = backup.BrokerID;
                item.UserID = backup.UserID;
                item.GroupID = backup.GroupID;
                item.PhoneNumber.PhoneNumber = backup.PhoneNumber ?? "";
                item.PhoneNumber.Extension = backup.PhoneExtension ?? "";
                item.Email.Address = backup.EmailAddress ?? "";
                item.Email.Language = (EmailLanguage)Enum.Parse(typeof(EmailLanguage), backup.EmailAddressLanguage);
                item.Email.Format = (EmailFormat)Enum.Parse(typeof(EmailFormat), backup.EmailAddressFormat);
                item.FaxNumber.PhoneNumber = backup.FaxNumber ?? "";
                item.AddressBookExtendedInformation = backup.AdditionalInformation;
                item.Address = backup.Address;
                // The backed-up AddressID becomes ID, the key that RecordPreExist compares when
                // checking for existing rows.
                item.ID = backup.AddressID;
                item.PELVAVIOAccountNumber = backup.PELVAVIOAccountNumber;
                item.PELVAVIOAccountType = (PELVAVIOAccountType)Enum.Parse(typeof(PELVAVIOAccountType), backup.PELVAVIOAccountType);
                // Parsed by enum name, while backup writes this field with MemberName() rather
                // than ToString().
                item.PELVAVIOAddressType = (PELVAVIOAddressTypes)Enum.Parse(typeof(PELVAVIOAddressTypes), backup.PELVAVIOAddressType);
                items.Add(item);

            }
            return (List<U>)(object)items;
        }
        /// <summary>
        /// Builds one AddressBookBackup per item. The final cast to IList&lt;T&gt; requires T to be
        /// AddressBookBackup, and the source must be exactly a List&lt;AddressBookItem&gt;.
        /// </summary>
        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {

            List<AddressBookItem> items = (List<AddressBookItem>)Convert.ChangeType(source, typeof(List<AddressBookItem>));
            // One random index is drawn per backup call and shared by all salts created in this
            // run.
            int index = this.Encryption.RandomIndex(this.ScrambleLength);
            List<AddressBookBackup> backupItems = new List<AddressBookBackup>();
            foreach (AddressBookItem item in items)
            {
                AddressBookBackup backup = new AddressBookBackup();
                // Each row gets its own salt, kept in UniqueName so MapPropertiesToRestore can
                // decrypt the account number.
                backup.UniqueName = this.Encryption.CreateNewSalt(index, 15);
                backup.AccountNumber = this.Encryption.Encrypt(item.AccountNumber, backup.UniqueName);
                backup.DutiesAndTaxesAccountNumber = item.DutiesAndTaxesAccountNumber;
                backup.OtherEmailAddress1 = item.OtherEmail1.Address;
                // Enums are stored by name so that Enum.Parse on restore can turn them back into
                // values.
                backup.OtherEmailAddress1Language = item.OtherEmail1.Language.ToString();
                backup.OtherEmailAddress1Format = item.OtherEmail1.Format.ToString();
                backup.OtherEmailAddress2 = item.OtherEmail2.Address;
                backup.OtherEmailAddress2Language = item.OtherEmail2.Language.ToString();
                backup.OtherEmailAddress2Format = item.OtherEmail2.Format.ToString();
                backup.AddressVerified = item.AddressVerified;
                backup.ShipperRecipientRelated = item.ShipperRecipientRelated;
                backup.TaxID = item.TaxID;
                backup.TaxIDType = item.TaxIDType.ToString();
                backup.BrokerID = item.BrokerID;
                backup.UserID = item.UserID;
                backup.GroupID = item.GroupID;
                backup.PhoneNumber = item.PhoneNumber.PhoneNumber;
                backup.PhoneExtension = item.PhoneNumber.Extension;
                backup.EmailAddress = item.Email.Address;
                backup.EmailAddressLanguage = item.Email.Language.ToString();
                backup.EmailAddressFormat = item.Email.Format.ToString();
                backup.FaxNumber = item.FaxNumber.PhoneNumber;
                backup.AdditionalInformation = item.AddressBookExtendedInformation;
                backup.Address = item.Address;
                backup.AddressID = item.ID;
                backup.PELVAVIOAccountNumber = item.PELVAVIOAccountNumber;
                backup.PELVAVIOAccountType = item.PELVAVIOAccountType.ToString();
                backup.PELVAVIOAddressType = item.PELVAVIOAddressType.MemberName();
                backupItems.Add(backup);
            }
            return (IList<T>)(object)backupItems;
        }

        /// <summary>
        /// Forwards to the base PrepareBackup, which owns the shared backup flow.
        /// </summary>
        public override BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            return this.PrepareBackup(info);
        }
        internal override BackupRestoreStatus PerformBackup(BackupRestoreInformation info)
        {
            // The user ID, group list and global flag from GetSecurity limit which address book
            // entries the list query returns.
            BackupRestoreProvider.Security security = this.GetSecurity(info);
            DatabaseMethods methods = new DatabaseMethods();
            MethodParameters getListParams = new MethodParameters();
            // These parameters are added as typed values in the order address type, user ID,
            // groups, global flag, and together they form the GetList call description handed to
            // the base Backup.
            getListParams.AddParameter(typeof(AddressType), AddressType.ADDRESSBOOK);
            getListParams.AddParameter(typeof(int?), security.userID);
            getListParams.AddParameter(typeof(List<int>), security.Groups);
            getListParams.AddParameter(typeof(bool), security.Global);
            methods.GetList = getListParams;
            // This local resolves a provider from the container and hides the _database field
            // inside this method.
            IAddressBookProvider _database = this.Container.Resolve<IAddressBookProvider>();
            return this.Backup<IAddressBookProvider, AddressBookItem, AddressBookItem, AddressBookBackup>(_database, info, methods);
        }
        /// <summary>
        /// Forwards to the base PrepareRestore, which owns the shared restore flow.
        /// </summary>
        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return this.PrepareRestore(info);
        }
        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty(); ;
            // Restore uses the injected _database and passes no DatabaseMethods. It also passes a
            // fresh DataProperty by reference, so the base routine can fill it in.
            BackupRestoreStatus status = this.Restore<IAddressBookProvider, AddressBookItem, AddressBookItem, AddressBookBackup>(_database, info, ref dataProperty, (DatabaseMethods)null);
            return status;
        }
    }
}
