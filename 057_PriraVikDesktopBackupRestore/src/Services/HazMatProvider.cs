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
    /// Backs up and restores the hazardous materials of a level; a restored item replaces the stored one of the same ID.
    /// </summary>
    public class HazMatProvider : BackupRestoreProvider
    {
        private IHazMatProvider _database;
        private string _fileName = "HazMat.fdb";
        private string _providerName = "Haz Mat";

        public HazMatProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IHazMatProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            HazardousItem item = (HazardousItem)record;
            return ((IEnumerable<HazardousItem>)records).Where(k => k.ID == item.ID).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<HazardousItemBackup> backups = (List<HazardousItemBackup>)source;
            List<HazardousItem> items = new List<HazardousItem>();
            foreach (HazardousItemBackup backup in backups)
            {
                HazardousItem item = new HazardousItem();
                item.ID = backup.ID;
                item.IdentificationType = backup.IdentificationType;
                item.UNIdentificationNumber = backup.UNIdentificationNumber;
                item.TechnicalName = backup.TechnicalName;
                item.Quantity = backup.Quantity;
                item.UnitOfMeasure = backup.UnitOfMeasure;
                item.PackingGroup = backup.PackingGroup;
                item.HazardousClass = backup.HazardousClass;
                item.ShippingNameOfMaterial = backup.ShippingNameOfMaterial;
                item.ExemptionNumber = backup.ExemptionNumber;
                item.PackageQuantityAndType = backup.PackageQuantityAndType;
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<HazardousItem> items = ((IEnumerable<HazardousItem>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<HazardousItemBackup> backups = new List<HazardousItemBackup>();
            foreach (HazardousItem listItem in items)
            {
                HazardousItem item = (HazardousItem)listItem;
                HazardousItemBackup backup = new HazardousItemBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.ID = item.ID;
                backup.IdentificationType = item.IdentificationType;
                backup.UNIdentificationNumber = item.UNIdentificationNumber;
                backup.TechnicalName = item.TechnicalName;
                backup.Quantity = item.Quantity;
                backup.UnitOfMeasure = item.UnitOfMeasure;
                backup.PackingGroup = item.PackingGroup;
                backup.HazardousClass = item.HazardousClass;
                backup.ShippingNameOfMaterial = item.ShippingNameOfMaterial;
                backup.ExemptionNumber = item.ExemptionNumber;
                backup.PackageQuantityAndType = item.PackageQuantityAndType;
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
            IHazMatProvider database = Container.Resolve<IHazMatProvider>();
            return Backup<IHazMatProvider, HazardousItem, HazardousItem, HazardousItemBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            return Restore<IHazMatProvider, HazardousItem, HazardousItem, HazardousItemBackup>(_database, info, ref dataProperty, null);
        }
    }
}
