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
    /// Backs up and restores the entered product codes; a restored code replaces the stored one of the same code and module.
    /// </summary>
    public class ProductCodeProvider : BackupRestoreProvider
    {
        private IProductCodeProvider _database;
        private string _fileName = "ProductCodes.fdb";
        private string _providerName = "Product Code";

        public ProductCodeProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption, IProductCodeProvider database)
            : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }

        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        internal override int[] RecordPreExist<U>(object record, object records)
        {
            ProductCodes item = (ProductCodes)record;
            return ((IEnumerable<ProductCodes>)records).Where(k => k.ProductCode == item.ProductCode && k.ModuleName == item.ModuleName).Select(k => k.DatabaseID.Value).ToArray();
        }

        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            List<ProductCodeBackup> backups = (List<ProductCodeBackup>)source;
            List<ProductCodes> items = new List<ProductCodes>();
            foreach (ProductCodeBackup backup in backups)
            {
                ProductCodes item = new ProductCodes();
                item.AccountNumber = Encryption.Decrypt(backup.AccountNumber, backup.UniqueName);
                if (backup.CreateDate.HasValue) item.CreateDate = backup.CreateDate.Value;
                item.EmployeeID = backup.EmployeeID;
                item.ModuleName = backup.ModuleName;
                item.ProductCode = backup.ProductCode;
                item.SolutionID = backup.SolutionID;
                items.Add(item);
            }
            return (List<U>)(object)items;
        }

        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            List<ProductCodes> items = ((IEnumerable<ProductCodes>)source).ToList();
            // One random index per backup run; each record gets its own salt from it.
            int index = Encryption.RandomIndex(ScrambleLength);
            List<ProductCodeBackup> backups = new List<ProductCodeBackup>();
            foreach (ProductCodes listItem in items)
            {
                ProductCodes item = (ProductCodes)listItem;
                ProductCodeBackup backup = new ProductCodeBackup();
                backup.UniqueName = Encryption.CreateNewSalt(index, 15);
                backup.AccountNumber = Encryption.Encrypt(item.AccountNumber, backup.UniqueName);
                backup.CreateDate = item.CreateDate;
                backup.EmployeeID = item.EmployeeID;
                backup.ModuleName = item.ModuleName;
                backup.ProductCode = item.ProductCode;
                backup.SolutionID = item.SolutionID;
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
            IProductCodeProvider database = Container.Resolve<IProductCodeProvider>();
            // Product codes belong to no user or group: the whole list is read.
            DatabaseMethods methods = new DatabaseMethods();
            methods.GetList = new MethodParameters("Get");
            return Backup<IProductCodeProvider, ProductCodes, ProductCodes, ProductCodeBackup>(database, info, methods);
        }

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }

        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DataProperty dataProperty = new DataProperty();
            // Product codes belong to no user or group: the whole list is read, each record is
            // inserted alone, and an overwrite deletes the stored codes one by one.
            DatabaseMethods methods = new DatabaseMethods();
            methods.GetList = new MethodParameters("Get");
            MethodParameters insert = new MethodParameters("Insert");
            insert.AddParameter(typeof(ProductCodes), null);
            insert.ReturnType = typeof(void);
            methods.Insert = insert;
            MethodParameters delete = new MethodParameters("Delete");
            delete.AddParameter(typeof(int), null);
            methods.Delete = delete;
            methods.Purge = delete;
            methods.Purge.ReiterateItems_On_Purge = true;
            return Restore<IProductCodeProvider, ProductCodes, ProductCodes, ProductCodeBackup>(_database, info, ref dataProperty, methods);
        }
    }
}
