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
    /// Backs up and restores the senders of a level, with their additional accounts and extended information; a restored sender replaces the stored one of the same name.
    /// </summary>
    public class SenderProvider : BackupRestoreProvider
    {
        private ISenderProvider _database;
        private string _fileName = "Senders.fdb";
        private string _providerName = "Sender";

        public SenderProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, ISenderProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            Sender item = (Sender)record;
            return ((IEnumerable<Sender>)records).Where(k => k.Name == item.Name).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<SenderBackup> backups = (List<SenderBackup>)source;
            List<Sender> items = new List<Sender>();
            foreach (SenderBackup backup in backups)
            {
                Sender item = new Sender();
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
                item.SPODGroupNumber = backup.SPODGroupNumber;
                item.TaxID = backup.TaxID;
                item.TaxIDType = backup.TaxIDType;
                item.AccountNumber = Encryption.Decrypt(backup.AccountNumber, backup.UniqueName);
                item.LTLAccountNumber = Encryption.Decrypt(backup.LTLAccountNumber, backup.UniqueName);
                item.ReturnAddressOnly = backup.ReturnAddressOnly;
                item.BrazilianResident = backup.BrazilianResident;
                item.USPSMailerID = backup.USPSMailerID;
                item.Residential = backup.Residential;
                item.AlternateMailingAddress = backup.AlternateMailingAddress;
                item.DefaultFSMServer = backup.DefaultFSMServer;
                item.DefaultSecondaryFSMServer = backup.DefaultSecondaryFSMServer;
                item.WebServicesMeter = backup.WebServicesMeter;
                item.AdditionalAccounts = new List<AdditionalAccount>();
                foreach (AdditionalAccountModel account in backup.AdditionalAccounts)
                    item.AdditionalAccounts.Add(new AdditionalAccount() { BillingAddress = account.BillingAddress, ShippingAddress = account.ShippingAddress, AccountNumber = Encryption.Decrypt(account.AccountNumber, backup.UniqueName), BillToAccount = account.BillToAccount });
                item.SenderExtendedInformation = backup.SenderExtendedInformation.Select(k => new KeyValuePair<string, string>(k.Key, k.Value)).ToList();
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<Sender> items = ((IEnumerable<Sender>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<SenderBackup> backups = new List<SenderBackup>();
            foreach (Sender listItem in items)
            {
                Sender item = (Sender)listItem;
                SenderBackup backup = new SenderBackup();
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
                backup.SPODGroupNumber = item.SPODGroupNumber;
                backup.TaxID = item.TaxID;
                backup.TaxIDType = item.TaxIDType;
                backup.AccountNumber = Encryption.Encrypt(item.AccountNumber, backup.UniqueName);
                backup.LTLAccountNumber = Encryption.Encrypt(item.LTLAccountNumber, backup.UniqueName);
                backup.ReturnAddressOnly = item.ReturnAddressOnly;
                backup.BrazilianResident = item.BrazilianResident;
                backup.USPSMailerID = item.USPSMailerID;
                backup.Residential = item.Residential;
                backup.AlternateMailingAddress = item.AlternateMailingAddress;
                backup.DefaultFSMServer = item.DefaultFSMServer;
                backup.DefaultSecondaryFSMServer = item.DefaultSecondaryFSMServer;
                backup.WebServicesMeter = item.WebServicesMeter;
                backup.AdditionalAccounts = item.AdditionalAccounts.Select(k => new AdditionalAccountModel() { BillingAddress = k.BillingAddress, ShippingAddress = k.ShippingAddress, AccountNumber = Encryption.Encrypt(k.AccountNumber, backup.UniqueName), BillToAccount = k.BillToAccount }).ToList();
                backup.SenderExtendedInformation = item.SenderExtendedInformation.Select(k => new SenderExtendedInfoModel() { Key = k.Key, Value = k.Value }).ToList();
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
            ISenderProvider database = Container.Resolve<ISenderProvider>();
            return Backup<ISenderProvider, Sender, Sender, SenderBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            return Restore<ISenderProvider, Sender, Sender, SenderBackup>(_database, info, ref dataProperty, null);
        }
    }
}
