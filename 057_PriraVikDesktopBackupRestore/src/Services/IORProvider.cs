using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.BackupRestore.Models;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.BackupRestore.Services
{
    /// <summary>
    /// Backs up and restores the importers of record of a level; a restored importer replaces the stored one of the same business code.
    /// </summary>
    public class IORProvider : BackupRestoreProvider
    {
        private IIORProvider _database;
        private string _fileName = "ImporterOfRecord.fdb";
        private string _providerName = "Importer Of Record";

        public IORProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IIORProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            ImporterOfRecord item = (ImporterOfRecord)record;
            return ((IEnumerable<ImporterOfRecord>)records).Where(k => k.BusinessCode == item.BusinessCode).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<ImporterOfRecordBackup> backups = (List<ImporterOfRecordBackup>)source;
            List<ImporterOfRecord> items = new List<ImporterOfRecord>();
            foreach (ImporterOfRecordBackup backup in backups)
            {
                ImporterOfRecord item = new ImporterOfRecord();
                item.BusinessCode = backup.BusinessCode;
                item.Country = backup.Country;
                item.Contact = backup.Contact;
                item.Company = backup.Company;
                item.Address1 = backup.Address1;
                item.Address2 = backup.Address2;
                item.City = backup.City;
                item.State = backup.State;
                item.PostalCode = backup.PostalCode;
                item.PhoneNumber = backup.PhoneNumber;
                item.AccountNumber = Encryption.Decrypt(backup.AccountNumber, backup.UniqueName);
                item.ThirdPartyAccountNumber = Encryption.Decrypt(backup.ThirdPartyAccountNumber, backup.UniqueName);
                item.BrokerName = backup.BrokerName;
                item.BrokerPhoneNumber = backup.BrokerPhoneNumber;
                item.TaxID = backup.TaxID;
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<ImporterOfRecord> items = ((IEnumerable<ImporterOfRecord>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<ImporterOfRecordBackup> backups = new List<ImporterOfRecordBackup>();
            foreach (ImporterOfRecord listItem in items)
            {
                ImporterOfRecord item = (ImporterOfRecord)listItem;
                ImporterOfRecordBackup backup = new ImporterOfRecordBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.BusinessCode = item.BusinessCode;
                backup.Country = item.Country;
                backup.Contact = item.Contact;
                backup.Company = item.Company;
                backup.Address1 = item.Address1;
                backup.Address2 = item.Address2;
                backup.City = item.City;
                backup.State = item.State;
                backup.PostalCode = item.PostalCode;
                backup.PhoneNumber = item.PhoneNumber;
                backup.AccountNumber = Encryption.Encrypt(item.AccountNumber, backup.UniqueName);
                backup.ThirdPartyAccountNumber = Encryption.Encrypt(item.ThirdPartyAccountNumber, backup.UniqueName);
                backup.BrokerName = item.BrokerName;
                backup.BrokerPhoneNumber = item.BrokerPhoneNumber;
                backup.TaxID = item.TaxID;
                backups.Add(backup);
            }
            return (IList<T>)(object)backups;
        }

        public override BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            return PrepareBackup(info);
        }

        internal override BackupRestoreStatus PerformBackup(BackupRestoreInformation info)
        {
            IIORProvider database = Container.Resolve<IIORProvider>();
            return Backup<IIORProvider, ImporterOfRecord, ImporterOfRecord, ImporterOfRecordBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            return Restore<IIORProvider, ImporterOfRecord, ImporterOfRecord, ImporterOfRecordBackup>(_database, info, ref dataProperty, null);
        }
    }
}
