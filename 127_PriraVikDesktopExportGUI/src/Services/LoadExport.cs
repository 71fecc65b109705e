/*
 * Loads one saved export template by ID and deserializes its stored XML into an ExportTemplate.
 * The basic flag picks the store: the setting file provider for basic templates, the data source
 * provider for advanced ones, matching how ExportService labels its list. Both paths reject a
 * missing record or blank XML. Both parse with DTDs prohibited and no resolver. Both fill in
 * DatabaseID from the requested ID when the XML lacks one.
 */
using System;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Practices.Prism.Regions;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Export.GUI;
using PriraVik.Desktop.Export.GUI.Services;
using System.IO;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Export.GUI.Models;
using System.Xml;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Export.GUI.Services
{
    public class LoadExport : ILoadExportMappingService
    {
        #region Local variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Constructors
        public LoadExport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }
        #endregion

        #region ILoadExportMappingService Members
        /// <summary>
        /// The ID only has meaning within the store that basic selects, since the two branches read
        /// different providers.
        /// </summary>
        public ExportTemplate LoadExportMapping(int id, bool basic)
        {
            ExportTemplate template = null;

            if (basic)
            {
                ISettingFileProvider provider = this._Container.Resolve<ISettingFileProvider>();
                PriraVik.BusinessObjects.DatabaseSettingFile dataSource = provider.GetItem(id);

                // A missing record, null XML or whitespace-only XML all throw the same exception.
                if (dataSource == null || dataSource.XML == null || dataSource.XML.Trim() == "")
                { throw new Exception("Unable to find or retrieve the import."); }

                using (StringReader stringReader = new StringReader(dataSource.XML))
                using (XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ExportTemplate));
                    template = (ExportTemplate)serializer.Deserialize(xmlReader);
                }

                // The stored ID is written back so the returned template names the record it came
                // from.
                if (template.DatabaseID == null)
                    template.DatabaseID = id;
            }
            else
            {
                IDataSourceSettingFileProvider provider = this._Container.Resolve<IDataSourceSettingFileProvider>();
                PriraVik.BusinessObjects.DatabaseDataSourceSettingFile dataSource = provider.GetItem(id);

                if (dataSource == null || dataSource.XML == null || dataSource.XML.Trim() == "")
                { throw new Exception("Unable to find or retrieve the import."); }

                // Disposing in the finally block gives the same release guarantee as the using
                // block in the basic branch.
                StringReader stringReader = new StringReader(dataSource.XML);
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ExportTemplate));
                    using (XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        template = (ExportTemplate)serializer.Deserialize(xmlReader);
                    }
                }
                finally
                {
                    if (stringReader != null)
                        stringReader.Dispose();
                }

                if (template.DatabaseID == null)
                    template.DatabaseID = id;
            }

            return template;
        }
        #endregion
    }
}
