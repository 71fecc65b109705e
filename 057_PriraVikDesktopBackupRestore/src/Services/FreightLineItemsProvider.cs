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
    /// Backs up and restores the freight line items of a level; a restored item replaces the stored one of the same name.
    /// </summary>
    public class FreightLineItemsProvider : BackupRestoreProvider
    {
        private IFreightLineItemsProvider _database;
        private string _fileName = "FreightLineItems.fdb";
        private string _providerName = "Freight Line Item";

        public FreightLineItemsProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IFreightLineItemsProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            PriraVikFreightLineItem item = (PriraVikFreightLineItem)record;
            return ((IEnumerable<PriraVikFreightLineItem>)records).Where(k => k.Name == item.Name).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<PriraVikFreightLineItemBackup> backups = (List<PriraVikFreightLineItemBackup>)source;
            List<PriraVikFreightLineItem> items = new List<PriraVikFreightLineItem>();
            foreach (PriraVikFreightLineItemBackup backup in backups)
            {
                PriraVikFreightLineItem item = new PriraVikFreightLineItem();
                item.Name = backup.Name;
                item.NumberOfHandlingUnits = backup.NumberOfHandlingUnits;
                item.Dimensions = backup.Dimensions;
                item.ShipmentVolume = backup.ShipmentVolume;
                item.NMFCClass = backup.NMFCClass;
                item.NMFCItemNumber = backup.NMFCItemNumber;
                item.Packaging = backup.Packaging;
                item.Description = backup.Description;
                item.NumberOfPackages = backup.NumberOfPackages;
                item.GuaranteedServicesUpgrade = backup.GuaranteedServicesUpgrade;
                item.HazMatFlag = backup.HazMatFlag;
                item.Weight = backup.Weight;
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<PriraVikFreightLineItem> items = ((IEnumerable<PriraVikFreightLineItem>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<PriraVikFreightLineItemBackup> backups = new List<PriraVikFreightLineItemBackup>();
            foreach (PriraVikFreightLineItem listItem in items)
            {
                PriraVikFreightLineItem item = (PriraVikFreightLineItem)listItem;
                PriraVikFreightLineItemBackup backup = new PriraVikFreightLineItemBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.Name = item.Name;
                backup.NumberOfHandlingUnits = item.NumberOfHandlingUnits;
                backup.Dimensions = item.Dimensions;
                backup.ShipmentVolume = item.ShipmentVolume;
                backup.NMFCClass = item.NMFCClass;
                backup.NMFCItemNumber = item.NMFCItemNumber;
                backup.Packaging = item.Packaging;
                backup.Description = item.Description;
                backup.NumberOfPackages = item.NumberOfPackages;
                backup.GuaranteedServicesUpgrade = item.GuaranteedServicesUpgrade;
                backup.HazMatFlag = item.HazMatFlag;
                backup.Weight = item.Weight;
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
            IFreightLineItemsProvider database = Container.Resolve<IFreightLineItemsProvider>();
            return Backup<IFreightLineItemsProvider, PriraVikFreightLineItem, PriraVikFreightLineItem, PriraVikFreightLineItemBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            // IFreightLineItemsProvider.Insert returns nothing, so the insert is called as a void method.
            Security security = GetSecurity(info);
            DatabaseMethods methods = new DatabaseMethods();
            MethodParameters insert = new MethodParameters("Insert");
            insert.AddParameter(typeof(PriraVikFreightLineItem), null);
            insert.AddParameter(typeof(int?), security.userID);
            insert.AddParameter(typeof(int?), security.groupID);
            insert.ReturnType = typeof(void);
            methods.Insert = insert;
            return Restore<IFreightLineItemsProvider, PriraVikFreightLineItem, PriraVikFreightLineItem, PriraVikFreightLineItemBackup>(_database, info, ref dataProperty, methods);
        }
    }
}
