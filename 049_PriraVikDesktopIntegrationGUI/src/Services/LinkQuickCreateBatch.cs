/*
 * Creates a batch integration profile from a simple drag-and-drop mapping and returns the stored
 * record. QuickInsert first writes a parent integration record, then builds one linked child
 * import mapping that points at the parent's new ID. It stores that mapping and publishes the
 * saved and reload-list events; QuickCreate then reads the parent back by ID. A failure after the
 * parent insert deletes that parent before the exception is rethrown.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using PriraVik.Integration.Business.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using System.Text.RegularExpressions;
using ImportExport = PriraVik.Integration.Business.ImportExport;

namespace PriraVik.Desktop.Integration.GUI.Services
{
    public class LinkQuickCreateBatch : ILinkQuickProfile
    {
        ILogger _logger;
        IUnityContainer _Container;
        IEventAggregator _EventAggregator;
        IIntegrationProvider _IntergrationProvider;
        IIntegrationMappingProvider _MappingProvider;

        public LinkQuickCreateBatch(
            ILogger logger,
            IUnityContainer container,
            IEventAggregator eventAggregator
            )
        {
            _Container = container;
            _logger = logger;
            _EventAggregator = eventAggregator;
            _IntergrationProvider = _Container.Resolve<IIntegrationProvider>();
            _MappingProvider = _Container.Resolve<IIntegrationMappingProvider>();
        }

        /// <summary>
        /// Wraps any lookup failure in a new exception whose message carries the ID and the inner
        /// message; the original exception is not attached as an inner exception.
        /// </summary>
        public Object GetMapping (int id)
        {
            try
            {
                Object o = _IntergrationProvider.Get(id);
                return o;
            }
            catch(Exception ex)
            {
                throw new Exception("Error finding mapping: `" + id + "` " + ex.Message);
            }
        }

        /// <summary>
        /// The mapping must pass QuickInsert's checks; the result is whatever the integration
        /// provider returns for the new ID.
        /// </summary>
        public Object QuickCreate (SimpleMapping mapping)
        {
            int id = this.QuickInsert(mapping);
            Object o = GetMapping(id);
            return o;
        }

        /// <summary>
        /// Removes every character that is not a letter a–z (either case), a digit or a space, and
        /// also removes an s directly after a quote. Example: "Bob's File-1" loses the apostrophe,
        /// the s after it and the hyphen, giving "Bob File1".
        /// </summary>
        public static string RemoveSpecialCharacters(string input)
        {
            Regex r = new Regex("(?:[^a-z0-9 ]|(?<=['\"])s)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
            return r.Replace(input, String.Empty);
        }


        public int QuickInsert (SimpleMapping mapping)
        {
            int id = -1;

            try
            {
                // These checks run before any insert, so a throw here leaves id at -1 and the
                // catch deletes nothing.
                if(string.IsNullOrEmpty(mapping.Name))
                {
                    throw new Exception("Mapping Name is empty or NULL");
                }

                if(mapping.MappingObjectType == null)
                {
                    throw new Exception("Mapping Name is empty or NULL");
                }

                if (mapping.Mappings == null || mapping.Mappings.Count() < 1)
                {
                    throw new Exception("Mappings can not be empty.  Please map at least one column.");
                }

                // Stays empty if reading WorkSheetName throws, so a missing sheet name does not
                // stop the insert.
                string tabname = "";

                try
                {
                    tabname = mapping.WorkSheetName;
                }
                catch(Exception exItab)
                {

                }

                // The cleaned name replaces mapping.Name and is used for the parent record and for
                // the child's names and description.
                mapping.Name = RemoveSpecialCharacters(mapping.Name);
                PriraVik.Integration.Business.Integration i = new PriraVik.Integration.Business.Integration()
                {
                    IntegrationType = PriraVik.Integration.Business.IntegrationTypes.Batch,
                    Visible = true,
                    Name = mapping.Name
                };

                // The parent must exist first because its returned ID becomes the child's
                // IntegrationParentID; from here on, a failure triggers the delete in the catch.
                id = _IntergrationProvider.Insert(i);


                var type = ImportFileType.Delimited;

                // Any file type other than Delimited is stored as Excel.
                if(mapping.FileType != PriraVik.Client.Infrastructure.Integration.FileType.Delimited)
                {
                    type = ImportFileType.Excel;
                }

                IntegrationChildMapping icm = new IntegrationChildMapping();

                icm.SimpleFileFormat = new SimpleImportFile()
                {
                    ColumnHeaders = mapping.ColumnHeaders,
                    DefaultFileName = mapping.FileName,
                    Delimiter = mapping.Delimiter ?? "",
                    Enabled = true,
                    Qualifier = mapping.Qualifier ?? "",
                    FileType = type,
                    WorkSheetName = tabname
                };

                string src = "SimpleSource⇒";

                icm.DisplayLookupErrors = true;
                icm.Description = "Drag and Drop " + mapping.Name;
                icm.DumpPostMapping = false;
                icm.InsertSplitValue = "";
                icm.IntegrationParentID = id;
                icm.Linked = true;
                icm.LogicalMappings = new List<LogicalMappingItem>();
                icm.MappingName =  mapping.Name;
                icm.MappingType = ImportExport.Import;
                icm.MappingTypeGUID = mapping.MappingType;
                icm.MappingUniqueID = Guid.NewGuid().ToString();
                icm.UpdateKeys = new List<string>();
                icm.UpdateType = UpdateType.Insert;
                icm.UserDefinedName = mapping.Name;
                icm.WaitForWriteback = false;
                icm.WriteBackAfterBatch = false;


                icm.Mapping = new IntegrationMappingTemplate();
                icm.Mapping.ImportMappings = new List<ImportMapping>();


                // Direct columns get the source prefix added once: a column named " Weight"
                // becomes "SimpleSource⇒Weight", and one that already starts with the prefix is
                // left as is. Other column types are added unchanged.
                foreach (var map in mapping.Mappings)
                {
                    if (map.Source.ColumnType == PriraVik.DataHelper.Translation.TranslationMappingType.Direct && map.Source.MappedColumn.SourceColumnName.StartsWith(src) == false)
                    {
                        map.Source.MappedColumn.SourceColumnName = src + map.Source.MappedColumn.SourceColumnName.Trim();
                    }

                    icm.Mapping.ImportMappings.Add(map);
                }

                _MappingProvider.Insert(icm);

                _EventAggregator.GetEvent<IntegrationMappingSaved>().Publish("Saved");
                _EventAggregator.GetEvent<IntegrationReloadList>().Publish("save");

                return id;
            }
            catch (Exception ex)
            {
                if(id >-1)
                {
                    _IntergrationProvider.Delete(id);
                }

                throw ex;
            }

        }

        private void TryDeleteParent(int id)
        {
       
        }
    }
}
