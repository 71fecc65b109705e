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
    /// Backs up and restores the commodities of a level; a restored commodity replaces the stored one of the same ID.
    /// </summary>
    public class CommodityProvider : BackupRestoreProvider
    {
        private ICommodityProvider _database;
        private string _fileName = "Commodities.fdb";
        private string _providerName = "Commodity";

        public CommodityProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, ICommodityProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            Commodity item = (Commodity)record;
            return ((IEnumerable<Commodity>)records).Where(k => k.ID == item.ID).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<CommodityBackup> backups = (List<CommodityBackup>)source;
            List<Commodity> items = new List<Commodity>();
            foreach (CommodityBackup backup in backups)
            {
                Commodity item = new Commodity();
                item.ID = backup.Name;
                item.CustomsValue = backup.CustomsValue;
                item.Description = backup.Description;
                item.NumberOfUnits = backup.NumberOfUnits;
                item.UnitValue = backup.UnitValue;
                item.ItemWeight = backup.ItemWeight;
                item.CountryOfManufacture = backup.CountryOfManufacture;
                item.HarmonizedCode = backup.HarmonizedCode;
                item.PartNumber = backup.PartNumber;
                item.MarksAndNumbers = backup.MarksAndNumbers;
                item.ExportLicenseInfo = backup.ExportLicenseInfo;
                item.UnitsOfMeasure = backup.UnitsOfMeasure;
                item.SmartPostDescriptiveURL = backup.SmartPostDescriptiveURL;
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<Commodity> items = ((IEnumerable<Commodity>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<CommodityBackup> backups = new List<CommodityBackup>();
            foreach (Commodity listItem in items)
            {
                Commodity item = (Commodity)listItem;
                CommodityBackup backup = new CommodityBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.Name = item.ID;
                backup.CustomsValue = item.CustomsValue;
                backup.Description = item.Description;
                backup.NumberOfUnits = item.NumberOfUnits;
                backup.UnitValue = item.UnitValue;
                backup.ItemWeight = item.ItemWeight;
                backup.CountryOfManufacture = item.CountryOfManufacture;
                backup.HarmonizedCode = item.HarmonizedCode;
                backup.PartNumber = item.PartNumber;
                backup.MarksAndNumbers = item.MarksAndNumbers;
                backup.ExportLicenseInfo = item.ExportLicenseInfo;
                backup.UnitsOfMeasure = item.UnitsOfMeasure;
                backup.SmartPostDescriptiveURL = item.SmartPostDescriptiveURL;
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
            ICommodityProvider database = Container.Resolve<ICommodityProvider>();
            return Backup<ICommodityProvider, Commodity, Commodity, CommodityBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            return Restore<ICommodityProvider, Commodity, Commodity, CommodityBackup>(_database, info, ref dataProperty, null);
        }
    }
}
