/*
 * Saves a single LogicalMappingItem to a file and reads one back. Backup takes a name from the
 * caller or a save dialog, requires .fdb, and writes to a date-stamped path ending in
 * _LinkLogicalMapping.FDB. Restore takes a name from the caller or an open dialog, accepts only
 * that suffix and returns the deserialized item without inserting anything. Both use plain
 * Serialize and Deserialize rather than the Base64 form.
 */
using PriraVik.Integration.Business.BackupRestore;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Models;
using Microsoft.Win32;
using System;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Integration.DataProvider.BackupRestore
{
    public class LogicalMappingBackup:ILogicalMappingBackup
    {
        /// <summary>
        /// Added after the date stamp on backup, and required (ignoring case) on restore.
        /// </summary>
        const string linkChildMappingEnd = "_LinkLogicalMapping.FDB";
        private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        public LogicalMappingBackup(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _Container = container;
            _logger = logger;
            _EventAggregator = eventAggregator;
        }

        public void Backup(LogicalMappingItem m)
        {
            Backup(m, "");
        }

        public LogicalMappingItem Restore()
        {
            return Restore("");
        }

        /// <summary>
        /// A cancelled dialog returns without writing. For "dir\map.fdb" the file written is
        /// "dir\map_yyyyMMdd_LinkLogicalMapping.FDB" with the current date.
        /// </summary>
        public void Backup(LogicalMappingItem m, string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                fileName = GetFileName();
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            if (!fileName.ToLower().EndsWith(".fdb"))
            {
                throw new Exception("Child mapping backup file names must end with .fdb");
            }

            string tmpFileName = fileName;
            //Append date time to the file name;
            tmpFileName = System.IO.Path.GetFileNameWithoutExtension(tmpFileName);
            tmpFileName = System.IO.Path.GetDirectoryName(fileName) + "\\" + tmpFileName + "_" + DateTime.Now.ToString("yyyyMMdd") + linkChildMappingEnd;

            GenericSerializer.Serialize(m, tmpFileName);
        }

        /// <summary>
        /// Returns null when no name is given and the open dialog is cancelled.
        /// </summary>
        public LogicalMappingItem Restore(string fileName)
        {
            IProviderSourceProvider _ProviderSourceProvider = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider _DataSourceSettingFileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();

            //unity
            IIntegrationProvider _IntegrationProvider = _Container.Resolve<IIntegrationProvider>();
            IIntegrationMappingProvider _IntegrationMappingProvider = _Container.Resolve<IIntegrationMappingProvider>();


            if (String.IsNullOrEmpty(fileName))
            {
                fileName = OpenFile();
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            if (!fileName.ToLower().EndsWith(linkChildMappingEnd.ToLower()))
            {
                throw new Exception("Logical mapping backup file names must end `_LinkLogicalMapping.FDB`");
            }


            return GenericSerializer.Deserialize<LogicalMappingItem>(fileName);

        }

        /// <summary>
        /// Returns an empty string on cancel, which makes Restore return null.
        /// </summary>
        private string OpenFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                return dlg.FileName;
            }
            return "";
        }

        /// <summary>
        /// Returns an empty string on cancel, which makes Backup return.
        /// </summary>
        private string GetFileName()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Link Logical Mappings (*.fdb)|*.fdb";
            dlg.AddExtension = true;
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                return dlg.FileName;
            }
            return "";
        }
    }
}
