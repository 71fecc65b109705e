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
    /// Backs up and restores the image entries (name, file path and type) of a level; a restored entry replaces the stored one of the same name.
    /// </summary>
    public class ImageProvider : BackupRestoreProvider
    {
        private IImageProvider _database;
        private string _fileName = "Images.fdb";
        private string _providerName = "Image";

        public ImageProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IImageProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            ImageItem item = (ImageItem)record;
            return ((IEnumerable<ImageItem>)records).Where(k => k.Name == item.Name).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<ImageItemBackup> backups = (List<ImageItemBackup>)source;
            List<ImageItem> items = new List<ImageItem>();
            foreach (ImageItemBackup backup in backups)
            {
                ImageItem item = new ImageItem();
                item.Name = backup.Name;
                item.Path = backup.Path;
                item.ImageType = backup.ImageType;
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<ImageItem> items = ((IEnumerable<ImageItem>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<ImageItemBackup> backups = new List<ImageItemBackup>();
            foreach (ImageItem listItem in items)
            {
                ImageItem item = (ImageItem)listItem;
                ImageItemBackup backup = new ImageItemBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.Name = item.Name;
                backup.Path = item.Path;
                backup.ImageType = item.ImageType;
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
            IImageProvider database = Container.Resolve<IImageProvider>();
            return Backup<IImageProvider, ImageItem, ImageItem, ImageItemBackup>(database, info, null);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            return Restore<IImageProvider, ImageItem, ImageItem, ImageItemBackup>(_database, info, ref dataProperty, null);
        }
    }
}
