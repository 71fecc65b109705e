/*
 * Loads a saved import mapping by database ID and deserializes its XML into an ImportMappingModel.
 * The basic flag chooses the store: true reads from ISettingFileProvider and false from
 * IDataSourceSettingFileProvider. Both branches then run the same emptiness check, XML
 * deserialization and DatabaseID default. The providers are resolved from the Unity container on
 * each call rather than held as fields.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Desktop.ImportWizard.GUI.Services    
{
    public class LoadImport : ILoadImportMappingService
    {
        #region service parameters
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion service parameters

        #region constructor

        public LoadImport(IEventAggregator eventaggregator
                         , IUnityContainer container
                         , ILogger logger
                         , IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #endregion constructor


        /// <summary>
        /// Throws an Exception when the record cannot be read or its XML is null, empty or
        /// whitespace. Malformed XML surfaces as the InvalidOperationException that
        /// XmlSerializer.Deserialize throws.
        /// </summary>
        public ImportMappingModel LoadImportMapping(int id, bool basic)
        {

            ImportMappingModel MappingModel = null;
            #region basic file load
            
            if (basic)
            {
                ISettingFileProvider _settingFileProvider = _Container.Resolve<ISettingFileProvider>();
                DatabaseSettingFile settingFile = new DatabaseSettingFile();

                // Provider errors are swallowed, so a failed lookup and a missing record both
                // reach the generic exception below, without the provider's own exception.
                try
                {
                    settingFile = _settingFileProvider.GetItem(id);
                }
                catch (Exception) { }

                // Trim makes whitespace-only XML fail here with the generic message rather than in
                // the deserializer.
                if (settingFile == null || settingFile.XML == null || settingFile.XML.Trim() == "")
                {
                    throw new Exception("Unable to find or retrieve the import.");
                }
                using (StringReader sr = new StringReader(settingFile.XML))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ImportMappingModel));
                    MappingModel = (ImportMappingModel)serializer.Deserialize(sr);
                }
                // Fills DatabaseID from the requested id only when the XML lacked one. For id 42
                // and XML with no DatabaseID, the model returns with DatabaseID 42; a stored value
                // is kept as is.
                if (!MappingModel.DatabaseID.HasValue)
                {
                    MappingModel.DatabaseID = id;
                }

            }
            #endregion basic file load
            #region IR Integration File File load
            else
            {
                // Same sequence as the basic branch, reading from the data source setting file
                // store instead.
                IDataSourceSettingFileProvider dataSourceSettingFileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
                DatabaseDataSourceSettingFile dataSourceSettingFile = new DatabaseDataSourceSettingFile();
                
                try
                {
                    dataSourceSettingFile = dataSourceSettingFileProvider.GetItem(id);
                }
                catch (Exception) { }

                if (dataSourceSettingFile == null || dataSourceSettingFile.XML == null || dataSourceSettingFile.XML.Trim() == "")
                {
                    throw new Exception("Unable to find or retrieve the import.");
                }

                using (StringReader sr = new StringReader(dataSourceSettingFile.XML))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ImportMappingModel));
                    MappingModel = (ImportMappingModel)serializer.Deserialize(sr);
                }
                if (!MappingModel.DatabaseID.HasValue)
                {
                    MappingModel.DatabaseID = id;
                }

            }
            #endregion IR Integration File File load
            return MappingModel;
        }

    }
}
