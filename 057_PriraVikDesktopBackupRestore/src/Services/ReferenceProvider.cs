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
    /// Backs up and restores the references of a level; a restored reference replaces the stored one of the same name and type.
    /// </summary>
    public class ReferenceProvider : BackupRestoreProvider
    {
        private IReferenceProvider _database;
        private string _fileName = "References.fdb";
        private string _providerName = "Reference";

        public ReferenceProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IReferenceProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            ReferenceItem item = (ReferenceItem)record;
            return ((IEnumerable<ReferenceItem>)records).Where(k => k.ReferenceName == item.ReferenceName && k.Type == item.Type).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<ReferenceItemBackup> backups = (List<ReferenceItemBackup>)source;
            List<ReferenceItem> items = new List<ReferenceItem>();
            foreach (ReferenceItemBackup backup in backups)
            {
                ReferenceItem item = new ReferenceItem();
                item.ReferenceName = backup.ReferenceName;
                item.Value = backup.Value;
                item.Type = backup.Type;
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<ReferenceItem> items = ((IEnumerable<ReferenceItem>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<ReferenceItemBackup> backups = new List<ReferenceItemBackup>();
            foreach (ReferenceItem listItem in items)
            {
                ReferenceItem item = (ReferenceItem)listItem;
                ReferenceItemBackup backup = new ReferenceItemBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.ReferenceName = item.ReferenceName;
                backup.Value = item.Value;
                backup.Type = item.Type;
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
            IReferenceProvider database = Container.Resolve<IReferenceProvider>();
            return Backup<IReferenceProvider, ReferenceItem, ReferenceItem, ReferenceItemBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            return Restore<IReferenceProvider, ReferenceItem, ReferenceItem, ReferenceItemBackup>(_database, info, ref dataProperty, null);
        }
    }
}
