/*
 * Converts article records to and from their backup form for the shared BackupRestoreProvider
 * workflow. MapPropertiesToBackup copies each PELVAVIOArticle field into a PELVAVIOArticlesBackup
 * row, and MapPropertiesToRestore copies them back, with ExportLicense stored as
 * ExportLicenseInfo. RecordPreExist matches a restored article to existing ones by Code. Backup
 * and Restore hand off to the base PrepareBackup and PrepareRestore, and the Perform methods call
 * the base generic Backup and Restore with the article provider and these types.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.BackupRestore;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.DataProvider.Models;

namespace PELVAVIO.Shipping.DataProvider.Providers
{
    using PELVAVIOArticle = PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle;

    public class PELVAVIOArticlesBackupProvider : BackupRestoreProvider
    {
        /// <summary>
        /// The injected article store is used by PerformRestore, while PerformBackup resolves its
        /// own instance from the container.
        /// </summary>
        ITNTArticlesProvider _database = null;

        private string _fileName = "PELVAVIOArticles.fdb";
        public override string FileName { get { return _fileName; } set { _fileName = value; } }

        private string _providerName = "PELVAVIOArticles";
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        public PELVAVIOArticlesBackupProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, ITNTArticlesProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        /// <summary>
        /// Returns the DatabaseID of each existing article whose Code equals the item's Code.
        /// Articles are matched by Code rather than ID, several matches all come back, and no match
        /// gives an empty array. records must be exactly a List&lt;PELVAVIOArticle&gt;, because
        /// Convert.ChangeType returns a non-IConvertible object unchanged only on an exact type
        /// match and otherwise throws InvalidCastException.
        /// </summary>
        internal override int[] RecordPreExist<U>(object record, object records)
        {
            List<int> baseItemIDs = new List<int>();

            var item = (PELVAVIOArticle)(record);
            var allRecords = (List<PELVAVIOArticle>)Convert.ChangeType(records, typeof(List<PELVAVIOArticle>));
            var fnd = allRecords.Where(k => k.Code == item.Code).ToArray();
            foreach (var found in fnd)
            {
                baseItemIDs.Add((int)found.DatabaseID);
            }

            return baseItemIDs.ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            // The same exact-type rule applies here, so source must be a
            // List<PELVAVIOArticlesBackup>.
            var backupItems = (List<PELVAVIOArticlesBackup>)Convert.ChangeType(source, typeof(List<PELVAVIOArticlesBackup>));

            IList<PELVAVIOArticle> baseItems = new List<PELVAVIOArticle>();

            foreach (var backupItem in backupItems)
            {
                // Fields are copied as they are, with no decryption, so the row's UniqueName is
                // not read during restore.
                baseItems.Add(new PELVAVIOArticle()
                {
                    CustomsValue = backupItem.CustomsValue,
                    Code = backupItem.Code,
                    Description = backupItem.Description,
                    Quantity = backupItem.Quantity,
                    ItemWeight = backupItem.ItemWeight,
                    ItemValue = backupItem.ItemValue,
                    HarmonizedCode = backupItem.HarmonizedCode,
                    OriginCountryCode = backupItem.OriginCountryCode,
                    ExportLicense = backupItem.ExportLicenseInfo,
                    UNNumber = backupItem.UNNumber,
                    PackingGroup = backupItem.PackingGroup,
                    InvoiceDescription1 = backupItem.InvoiceDescription1,
                    InvoiceDescription2 = backupItem.InvoiceDescription2,
                    InvoiceDescription3 = backupItem.InvoiceDescription3,
                });
            }

            // The cast only succeeds when U is PELVAVIOArticle.
            return (List<U>)(object)baseItems;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            var baseItems = (List<PELVAVIOArticle>)Convert.ChangeType(source, typeof(List<PELVAVIOArticle>));
            // A salt is still generated and stored in each row, although no article field is
            // encrypted with it. The random index is drawn once per call and shared by every row.
            var scrambleIndex = Encryption.RandomIndex(this.ScrambleLength);

            List<PELVAVIOArticlesBackup> backupItems = new List<PELVAVIOArticlesBackup>();

            foreach (var baseItem in baseItems)
            {
                PELVAVIOArticlesBackup newBackupItem = new PELVAVIOArticlesBackup();
                newBackupItem.UniqueName = Encryption.CreateNewSalt(scrambleIndex, 15);
                newBackupItem.CustomsValue = baseItem.CustomsValue;
                newBackupItem.Code = baseItem.Code;
                newBackupItem.Description = baseItem.Description;
                newBackupItem.Quantity = baseItem.Quantity;
                newBackupItem.ItemWeight = baseItem.ItemWeight;
                newBackupItem.ItemValue = baseItem.ItemValue;
                newBackupItem.HarmonizedCode = baseItem.HarmonizedCode;
                newBackupItem.OriginCountryCode = baseItem.OriginCountryCode;
                // The business object's ExportLicense is stored under the backup field name
                // ExportLicenseInfo, and restore maps it back the same way.
                newBackupItem.ExportLicenseInfo = baseItem.ExportLicense;
                newBackupItem.UNNumber = baseItem.UNNumber;
                newBackupItem.PackingGroup = baseItem.PackingGroup;
                newBackupItem.InvoiceDescription1 = baseItem.InvoiceDescription1;
                newBackupItem.InvoiceDescription2 = baseItem.InvoiceDescription2;
                newBackupItem.InvoiceDescription3 = baseItem.InvoiceDescription3;
                backupItems.Add(newBackupItem);
            }

            // The double cast only succeeds when T is PELVAVIOArticlesBackup.
            return (IList<T>)(object)backupItems;
        }

        public override BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            return PrepareBackup(info);
        }

        internal override BackupRestoreStatus PerformBackup(BackupRestoreInformation info)
        {
            // Unlike the address backup, no DatabaseMethods is passed, so the base Backup gets no
            // user, group or global parameters.
            var database = this.Container.Resolve<ITNTArticlesProvider>();
            return this.Backup<ITNTArticlesProvider, PELVAVIOArticle, PELVAVIOArticle, PELVAVIOArticlesBackup>(database, info);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            // A fresh DataProperty is passed by reference to the base Restore, together with the
            // injected _database.
            DataProperty prop = new DataProperty();
            return this.Restore<ITNTArticlesProvider, PELVAVIOArticle, PELVAVIOArticle, PELVAVIOArticlesBackup>(_database, info, ref prop);
        }
    }
}
