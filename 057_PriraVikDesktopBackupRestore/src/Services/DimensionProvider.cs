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
    /// Backs up and restores the boxes (dimensions with code, weight, value and volume) of a level; a restored box replaces the stored one of the same name.
    /// </summary>
    public class DimensionProvider : BackupRestoreProvider
    {
        private IDimensionProvider _database;
        private string _fileName = "Dimensions.fdb";
        private string _providerName = "Box";

        public DimensionProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IDimensionProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            BoxItem item = (BoxItem)record;
            return ((IEnumerable<DimensionItem>)records).Where(k => k.ID == item.ID).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<DimensionsBackup> backups = (List<DimensionsBackup>)source;
            List<BoxItem> items = new List<BoxItem>();
            foreach (DimensionsBackup backup in backups)
            {
                BoxItem item = new BoxItem();
                item.ID = backup.Name;
                item.Length = backup.Length;
                item.Width = backup.Width;
                item.Height = backup.Height;
                item.Units = (BusinessObjects.Enums.DimensionMeasurementType)Enum.Parse(typeof(BusinessObjects.Enums.DimensionMeasurementType), backup.Units);
                item.Code = backup.Code;
                item.Weight.Weight = backup.Weight;
                item.Weight.Units = (BusinessObjects.Enums.WeightType)Enum.Parse(typeof(BusinessObjects.Enums.WeightType), backup.WeightType);
                item.DeclaredValue.Amount = backup.Amount;
                item.DeclaredValue.Currency = (BusinessObjects.Enums.CurrencyOptions)Enum.Parse(typeof(BusinessObjects.Enums.CurrencyOptions), backup.Currency);
                item.Volume.Amount = backup.Volume;
                item.Volume.Units = (BusinessObjects.Enums.VolumeType)Enum.Parse(typeof(BusinessObjects.Enums.VolumeType), backup.VolumeType);
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<DimensionItem> items = ((IEnumerable<DimensionItem>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<DimensionsBackup> backups = new List<DimensionsBackup>();
            foreach (DimensionItem listItem in items)
            {
                BoxItem item = (BoxItem)listItem;
                DimensionsBackup backup = new DimensionsBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.Name = item.ID;
                backup.Length = item.Length;
                backup.Width = item.Width;
                backup.Height = item.Height;
                backup.Units = item.Units.ToString();
                backup.Code = item.Code;
                backup.Weight = item.Weight.Weight;
                backup.WeightType = item.Weight.Units.ToString();
                backup.Amount = item.DeclaredValue.Amount;
                backup.Currency = item.DeclaredValue.Currency.ToString();
                backup.Volume = item.Volume.Amount;
                backup.VolumeType = item.Volume.Units.ToString();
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
            IDimensionProvider database = Container.Resolve<IDimensionProvider>();
            return Backup<IDimensionProvider, BoxItem, DimensionItem, DimensionsBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            // IDimensionProvider.Insert returns nothing, so the insert is called as a void method.
            Security security = GetSecurity(info);
            DatabaseMethods methods = new DatabaseMethods();
            MethodParameters insert = new MethodParameters("Insert");
            insert.AddParameter(typeof(BoxItem), null);
            insert.AddParameter(typeof(int?), security.userID);
            insert.AddParameter(typeof(int?), security.groupID);
            insert.ReturnType = typeof(void);
            methods.Insert = insert;
            return Restore<IDimensionProvider, BoxItem, DimensionItem, DimensionsBackup>(_database, info, ref dataProperty, methods);
        }
    }
}
