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
    /// Backs up and restores the FSMS servers of a level; a restored server replaces the stored one of the same name.
    /// </summary>
    public class FSMSServerProvider : BackupRestoreProvider
    {
        private IFSMSServerProvider _database;
        private string _fileName = "FSMSServers.fdb";
        private string _providerName = "FSMS Server";

        public FSMSServerProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IFSMSServerProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            FSMSServer item = (FSMSServer)record;
            return ((IEnumerable<FSMSServer>)records).Where(k => k.Name == item.Name).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<FSMSServerBackup> backups = (List<FSMSServerBackup>)source;
            List<FSMSServer> items = new List<FSMSServer>();
            foreach (FSMSServerBackup backup in backups)
            {
                FSMSServer item = new FSMSServer();
                item.Name = backup.Name;
                item.Address = backup.Address;
                item.Port = backup.Port;
                item.DefaultServer = backup.DefaultServer;
                item.TimeOutInSeconds = backup.TimeOutInSeconds;
                item.NetworkFolders = backup.NetworkFolders;
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<FSMSServer> items = ((IEnumerable<FSMSServer>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<FSMSServerBackup> backups = new List<FSMSServerBackup>();
            foreach (FSMSServer listItem in items)
            {
                FSMSServer item = (FSMSServer)listItem;
                FSMSServerBackup backup = new FSMSServerBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.Name = item.Name;
                backup.Address = item.Address;
                backup.Port = item.Port;
                backup.DefaultServer = item.DefaultServer;
                backup.TimeOutInSeconds = item.TimeOutInSeconds;
                backup.TimeOutInMilliSeconds = item.TimeOutInMilliSeconds;
                backup.NetworkFolders = item.NetworkFolders;
                backup.DisplayName = item.DisplayName;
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
            IFSMSServerProvider database = Container.Resolve<IFSMSServerProvider>();
            return Backup<IFSMSServerProvider, FSMSServer, FSMSServer, FSMSServerBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            return Restore<IFSMSServerProvider, FSMSServer, FSMSServer, FSMSServerBackup>(_database, info, ref dataProperty, null);
        }
    }
}
