using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Client.Services
{
    /// <summary>
    /// Holds the backup and restore entries declared by modules, one entry per module name when
    /// added through AddField.
    /// </summary>
    public class BackupRegistry : IBackupRestoreRegistry
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<BackupRestoreItem> _BackupItems;
        public BackupRegistry(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _BackupItems = new List<BackupRestoreItem>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        void IBackupRestoreRegistry.RegisterModule(BackupRestoreItem moudleData)
        {
            // The constructor always creates the list, so this only matters if the field is later
            // set to null.
            if (_BackupItems == null)
                _BackupItems = new List<BackupRestoreItem>();
            // No duplicate check here, so registering the same module name twice leaves two
            // entries that Items will both return.
            _BackupItems.Add(moudleData);
        }
        public List<BackupRestoreItem> Items
        {
            get
            {
                // Callers get clones sorted by module name, so changes they make never reach the
                // registry's own entries.
                List<BackupRestoreItem> items = new List<BackupRestoreItem>();
                foreach (BackupRestoreItem item in _BackupItems.OrderBy(k => k.ModuleName))
                {
                    items.Add(item.CloneObject());
                }
                return items;
            }
        }
        public void AddField(BackupFields f, string moduleName)
        {
            if (_BackupItems == null)
                _BackupItems = new List<BackupRestoreItem>();
            // Fields for a module name already present go into the first matching entry; otherwise
            // a new entry is created for that name.
            if (_BackupItems.Count(k => k.ModuleName == moduleName) > 0)
            {
                // Name matching is an exact, case-sensitive string comparison.
                BackupRestoreItem m = _BackupItems.First(k => k.ModuleName == moduleName);
                m.Fields.Add(f);
            }
            else
            {
                BackupRestoreItem m = new BackupRestoreItem();
                m.ModuleName = moduleName;
                m.Fields.Add(f);
                _BackupItems.Add(m);
            }

        }
    }
}
