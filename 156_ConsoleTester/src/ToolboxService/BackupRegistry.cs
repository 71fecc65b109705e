/*
 * Keeps a list of backup/restore entries, one per module, which callers fill either with whole
 * entries through RegisterModule or field by field through AddField. AddField groups fields under
 * a module name and creates a new entry the first time that name is seen. Items returns a new list
 * sorted by module name, built from each entry's CloneObject result, so changes to the returned
 * list do not alter the stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
namespace ToolboxService
{
  public class BackupRegistry : IBackupRestoreRegistry
  {

    IEventAggregator _EventAggregator;
    IUnityContainer _Container;
    ILogger _Logger;
    IUserSecurityPermissions _SecurityRegistry;
    private List<BackupRestoreItem> _BackupItems;

    public BackupRegistry(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
    {
      _BackupItems = new List<BackupRestoreItem>();
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
    }



    /// <summary>
    /// Appends without checking names, so registering a module twice leaves two entries with the
    /// same ModuleName.
    /// </summary>
    void IBackupRestoreRegistry.RegisterModule(BackupRestoreItem moudleData)
    {
      if (_BackupItems == null)
      {
        _BackupItems = new List<BackupRestoreItem>();
      }
      _BackupItems.Add(moudleData);
    }

    public List<BackupRestoreItem> Items
    {
      get
      {
        List<BackupRestoreItem> l = new List<BackupRestoreItem>();
        // OrderBy is stable, so entries that share a module name keep the order in which they were
        // registered.
        foreach (BackupRestoreItem s in _BackupItems.OrderBy(k => k.ModuleName))
        {
          l.Add(s.CloneObject());
        }
        return l;
      }

    }

    public void AddField(BackupFields f, string moduleName)
    {
      if (_BackupItems == null)
      {
        _BackupItems = new List<BackupRestoreItem>();
      }

      // When several entries share the name, only the first in list order receives the field.
      if (_BackupItems.Count(k => k.ModuleName == moduleName) > 0)
      {
        _BackupItems.First(k => k.ModuleName == moduleName).Fields.Add(f);
        return;
      }


      var item = new BackupRestoreItem();
      item.ModuleName = moduleName;
      item.Fields.Add(f);
      _BackupItems.Add(item);
    }

  }
}
