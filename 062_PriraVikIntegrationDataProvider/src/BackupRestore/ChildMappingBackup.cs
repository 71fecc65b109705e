/*
 * Saves one integration child mapping, with the provider source it points at, to a serialized
 * file, and later inserts it again under a chosen parent. Backup loads the mapping by id through
 * providers resolved from the Unity container, wraps it in a ChildMappingBackupItem and writes it
 * with GenericSerializer. Restore reads that item back, reuses or recreates its data source, and
 * then inserts the mapping. When no file name is given, each side asks the user through a
 * Microsoft.Win32 file dialog. The two sides agree through the _LinkChildMapping.FDB suffix, which
 * Backup appends and Restore requires.
 */
using System;
using System.IO;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Integration.DataProvider.BackupRestore
{

    public class ChildMappingBackup : PriraVik.Integration.Business.BackupRestore.IChildMappingBackup
    {
        /// <summary>
        /// Suffix appended to every backup file name; Restore accepts only files ending in it,
        /// compared without regard to case.
        /// </summary>
        private const string linkChildMappingEnd = "_LinkChildMapping.FDB";
        private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        public ChildMappingBackup(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _Container = container;
            _logger = logger;
            _EventAggregator = eventAggregator;
        }

        public void Backup(int id)
        {
            Backup(id, "");
        }

        public void Backup(int id, string fileName)
        {
            // With an empty name the user is asked; a cancelled dialog leaves the name empty, and
            // the method then returns without writing anything.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = GetFileName();
            }
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            // The check ignores case, so MAP.FDB passes; any other extension throws before the
            // mapping is read.
            if (!fileName.ToLower().EndsWith(".fdb"))
            {
                throw new Exception("Child mapping backup file names must end with .fdb");
            }

            // The chosen name is only a template: D\map.fdb becomes
            // D\map_yyyyMMdd_LinkChildMapping.FDB with today's date, so the file written differs
            // from the one picked.
            string fname = fileName;
            fname = Path.GetFileNameWithoutExtension(fname);
            fname = Path.GetDirectoryName(fileName) + "\\" + fname + "_" +
                    DateTime.Now.ToString("yyyyMMdd") + linkChildMappingEnd;
            
            var item = new ChildMappingBackupItem();
            IProviderSourceProvider dsp = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider dssp = _Container.Resolve<IDataSourceSettingFileProvider>();
            PriraVik.Integration.Business.DataProviders.IIntegrationProvider ip =
                _Container.Resolve<PriraVik.Integration.Business.DataProviders.IIntegrationProvider>();
            PriraVik.Integration.Business.DataProviders.IIntegrationMappingProvider imp =
                _Container.Resolve<PriraVik.Integration.Business.DataProviders.IIntegrationMappingProvider>();
            // A data source is stored only when the mapping has a provider source with a database
            // id; otherwise DataSource stays null in the saved item.
            item.Mapping = imp.Get(id);
            if (item.Mapping.ProviderSource != null)
            {
                if (item.Mapping.ProviderSource.DatabaseID != null)
                {
                    item.DataSource = dsp.Get((int) item.Mapping.ProviderSource.DatabaseID);
                }
            }
            GenericSerializer.Serialize(item, fname);
        }

        public void Restore(int parentID)
        {
            Restore(parentID, "");
        }

        public void Restore(int parentID, string fileName)
        {
            IProviderSourceProvider dsp = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider dssp = _Container.Resolve<IDataSourceSettingFileProvider>();
            PriraVik.Integration.Business.DataProviders.IIntegrationProvider ip =
                _Container.Resolve<PriraVik.Integration.Business.DataProviders.IIntegrationProvider>();
            PriraVik.Integration.Business.DataProviders.IIntegrationMappingProvider imp =
                _Container.Resolve<PriraVik.Integration.Business.DataProviders.IIntegrationMappingProvider>();
            
            // Zero is accepted as a parent id and only negative values throw, before any dialog is
            // shown.
            if (parentID < 0)
            {
                throw new Exception("Invalid parent mapping ID.");
            }
            
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = OpenFile();
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // Only files that carry the Backup suffix are read, so a file renamed after backup is
            // refused.
            if (fileName.ToLower().EndsWith(linkChildMappingEnd.ToLower()))
            {
                ChildMappingBackupItem item = GenericSerializer.Deserialize<ChildMappingBackupItem>(fileName);
                //Removing unique ID because we don't have original information if it's moved to a different database
                item.Mapping.MappingUniqueID = Guid.NewGuid().ToString();
                // id becomes the database id that the mapping will point at: the stored one when
                // the source still matches, otherwise the id returned by inserting a copy.
                int id = -1;
                //If it's in index for restore, we check if we have it
                if (item.DataSource != null)
                {
                    if (item.DataSource.DatabaseID != null)
                    {
                        try
                        {
                            // The source is reused only if the row at the stored id has the same
                            // UniqueProviderID; otherwise a renamed copy is inserted. For example,
                            // Sales becomes "Sales lnk to intg child X", where X is the mapping's
                            // ParentDescription.
                            if (dsp.Get((int) item.DataSource.DatabaseID).UniqueProviderID ==
                                item.DataSource.UniqueProviderID)
                            {
                                id = (int) item.DataSource.DatabaseID;
                            }
                            else
                            {
                                item.DataSource.Name = item.DataSource.Name + " lnk to intg child " + item.Mapping.ParentDescription;
                                id = dsp.Insert(item.DataSource);
                                item.DataSource.DatabaseID = id;
                            }
                        }
                        catch (Exception) //Couldn't find it where it used to be 
                        {
                            // A failed lookup inserts the copy under its original name, whereas
                            // the mismatch branch and the no-id branch append the link suffix.
                            id = dsp.Insert(item.DataSource);
                            item.DataSource.DatabaseID = id;
                            item.Mapping.ProviderSource = item.DataSource;
                            item.Mapping.DataSourceRelationships.Provider = item.DataSource;
                        }
                    }
                    else
                    {
                        item.DataSource.Name = item.DataSource.Name + " lnk to intg child " +  item.Mapping.ParentDescription;
                        id = dsp.Insert(item.DataSource);
                        item.DataSource.DatabaseID = id;
                    }
                }
                //If we found this mapping, we attach it  
                if (item.DataSource != null)
                {
                    item.DataSource.DatabaseID = id;
                    item.Mapping.ProviderSource = item.DataSource;
                    item.Mapping.DataSourceRelationships.Provider = item.DataSource;
                }
                // The mapping joins the caller's parent, not the one it was backed up from. It is
                // then inserted and announced through IntegrationMappingSaved with an empty
                // payload.
                item.Mapping.IntegrationParentID = parentID;
                imp.Insert(item.Mapping);
                _EventAggregator.GetEvent<PriraVik.Integration.Business.Events.IntegrationMappingSaved>().Publish("");
            }
            else
            {
                throw new Exception("Child mapping backup file names must end `_LinkChildMapping.FDB`");
            }
        }

        private string OpenFile()
        {
            // No filter is set, so any file can be picked, and Restore's suffix check rejects the
            // wrong ones; only a true dialog result yields a name.
            var dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var result = dlg.ShowDialog();
            if (result == true)
            {
                return dlg.FileName;
            }
            else
            {
                return "";
            }
        }

        private string GetFileName()
        {

            var dlg = new SaveFileDialog();
            dlg.Filter = "Link Child Mappings (*.fdb)|*.fdb";
            dlg.AddExtension = true;
            // Any result other than true gives an empty string, which Backup treats as a cancel.
            var result = dlg.ShowDialog();
            if (result == true)
            {
                return dlg.FileName;
            }
            else
            {
                return "";
            }
        }
    }

}
