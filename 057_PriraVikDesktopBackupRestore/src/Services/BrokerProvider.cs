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
    /// Backs up and restores the brokers of a level; a restored broker replaces the stored one of the same name.
    /// </summary>
    public class BrokerProvider : BackupRestoreProvider
    {
        private IBrokerProvider _database;
        private string _fileName = "Brokers.fdb";
        private string _providerName = "Broker";

        public BrokerProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IBrokerProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            Broker item = (Broker)record;
            return ((IEnumerable<Broker>)records).Where(k => k.Name == item.Name).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<BrokerBackup> backups = (List<BrokerBackup>)source;
            List<Broker> items = new List<Broker>();
            foreach (BrokerBackup backup in backups)
            {
                Broker item = new Broker();
                item.Name = backup.Name;
                item.Country = backup.Country;
                item.Contact = backup.Contact;
                item.Company = backup.Company;
                item.Address1 = backup.Address1;
                item.Address2 = backup.Address2;
                item.City = backup.City;
                item.State = backup.State;
                item.PostalCode = backup.PostalCode;
                item.PhoneNumber = backup.PhoneNumber;
                item.Email = backup.Email;
                item.Fax = backup.Fax;
                item.Pager = backup.Pager;
                item.TaxID = backup.TaxID;
                item.AccountNumber = Encryption.Decrypt(backup.AccountNumber, backup.UniqueName);
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<Broker> items = ((IEnumerable<Broker>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<BrokerBackup> backups = new List<BrokerBackup>();
            foreach (Broker listItem in items)
            {
                Broker item = (Broker)listItem;
                BrokerBackup backup = new BrokerBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.Name = item.Name;
                backup.Country = item.Country;
                backup.Contact = item.Contact;
                backup.Company = item.Company;
                backup.Address1 = item.Address1;
                backup.Address2 = item.Address2;
                backup.City = item.City;
                backup.State = item.State;
                backup.PostalCode = item.PostalCode;
                backup.PhoneNumber = item.PhoneNumber;
                backup.Email = item.Email;
                backup.Fax = item.Fax;
                backup.Pager = item.Pager;
                backup.TaxID = item.TaxID;
                backup.AccountNumber = Encryption.Encrypt(item.AccountNumber, backup.UniqueName);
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
            IBrokerProvider database = Container.Resolve<IBrokerProvider>();
            return Backup<IBrokerProvider, Broker, Broker, BrokerBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            return Restore<IBrokerProvider, Broker, Broker, BrokerBackup>(_database, info, ref dataProperty, null);
        }
    }
}
