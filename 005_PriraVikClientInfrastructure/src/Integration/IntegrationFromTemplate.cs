/*
 * Builds objects of a template's export type from rows read out of an import source, looked up by
 * an integration ID value. Both public lookups do the same steps. They find the mapping that marks
 * the lookup-ID column and check that the import file exists. They pick a loader for the
 * template's source type and load the rows that match the value. Each row then goes to the private
 * GetObject, which creates the export object and fills it from every import mapping. That method
 * then runs the template's optional modification script. Template must be set first, or both
 * public lookups return nothing; Container is optional.
 */
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.ImportSource;
using System.Collections.Generic;
using System.Data;
using Unity;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using System;
using PriraVik.DataHelper.Translation;
using System.IO;
using System.ComponentModel;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class IntegrationFromTemplate
    {
        IntegrationTemplate _Template;
        IUnityContainer _container;
        /// <summary>
        /// Starts as an empty list, while SavedTranslations stays null until assigned; both lists
        /// are handed to every mapped source's GetValue when a row is converted.
        /// </summary>
        List<CustomTranslation> _ScriptedTranslations = new List<CustomTranslation>();
        List<SavedTranslation> _SavedTranslations;


        public IUnityContainer Container
        {
            get { return this._container; }
            set { this._container = value; }
        }

        public IntegrationTemplate Template
        {
            get { return _Template; }
            set { _Template = value; }
        }

        public List<CustomTranslation> ScriptedTranslations
        {
            get { return _ScriptedTranslations; }
            set { _ScriptedTranslations = value; }
        }

        public List<SavedTranslation> SavedTranslations
        {
            get { return _SavedTranslations; }
            set { _SavedTranslations = value; }
        }

        /// <summary>
        /// Returns one object per matching row, in the order the loader gives them; with no
        /// Template the list comes back empty rather than null.
        /// </summary>
        public List<object> GetObjects(string value)
        {
            List<object> All = new List<object>();

            if (_Template != null)
            {
                // The mapping whose destination is the lookup-ID marker names the source column to
                // search, so a template without it cannot be queried at all.
                if (_Template.ImportMappings.Count(k => k.DestinationPath == "#!#!IntegrationIDField!#!#") < 1) throw new Exception("Integration Lookup ID was not mapped in the integration mappings.");
                string lookupField = _Template.ImportMappings.FirstOrDefault(k => k.DestinationPath == "#!#!IntegrationIDField!#!#").Source.SourceColumnName;

                // This loader is replaced by the switch below for every named source type.
                IFileDataSource Loader = new DelimitedFileImport();

                // Database sources have no file, so the existence check only applies to the
                // file-based types and fails before any loader is built.
                if (_Template.ImportSourceType != ImportType.Database)
                {
                    //check to see if the file exists
                    if (!File.Exists(_Template.ImportFileName))
                    {
                        Exception exception = new Exception("Integration file `" + _Template.ImportFileName + "` is missing.");
                        throw exception;
                    }
                }

                // Each file-based loader gets both its type-specific settings and the file name;
                // the database loader gets only its settings.
                switch (_Template.ImportSourceType)
                {
                    case ImportType.Database:
                        Loader = new DatabaseImport();
                        Loader.FileSettings = _Template.DatabaseSettings;
                        break;
                    case ImportType.DelimitedFile:
                        Loader = new DelimitedFileImport();
                        Loader.FileSettings = _Template.DelimitedFileSettings;
                        Loader.FileName = _Template.ImportFileName;
                        break;
                    case ImportType.Excel:
                        Loader = new ExcelFileImport();
                        Loader.FileSettings = _Template.ExcelSettings;
                        Loader.FileName = _Template.ImportFileName;
                        break;
                    case ImportType.FixedLengthFile:
                        Loader = new FixedLengthImport();
                        Loader.FileSettings = _Template.FixedLengthFileSettings;
                        Loader.FileName = _Template.ImportFileName;
                        break;
                    case ImportType.UNKNOWN:

                        Exception exception = new Exception("File/Database conection type was not set.");
                        throw exception;
                }

                // The loader is asked for the rows whose lookup column matches value.
                DataTable dt = Loader.LoadRows(value, lookupField);

                // The row index is passed instead of the row so the converter can hand the whole
                // table to the modification script.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    All.Add(GetObject(dt, i));
                }
            }


            return All;
        }

        /// <summary>
        /// Single-result form of GetObjects: same checks and loading, but only the first returned
        /// row is converted, and null comes back when there is no Template or no row matches.
        /// </summary>
        public object GetObject(string value)
        {
            if (_Template != null)
            {
                if (_Template.ImportMappings.Count(k => k.DestinationPath == "#!#!IntegrationIDField!#!#") < 1) throw new Exception("Integration Lookup ID was not mapped in the integration mappings.");
                string lookupField = _Template.ImportMappings.FirstOrDefault(k => k.DestinationPath == "#!#!IntegrationIDField!#!#").Source.SourceColumnName;

                IFileDataSource Loader = new DelimitedFileImport();

                if (_Template.ImportSourceType != ImportType.Database)
                {
                    //check to see if the file exists
                    if (!File.Exists(_Template.ImportFileName))
                    {
                        Exception exception = new Exception("Integration file `" + _Template.ImportFileName + "` is missing.");
                        throw exception;
                    }
                }

                switch (_Template.ImportSourceType)
                {
                    case ImportType.Database:
                        Loader = new DatabaseImport();
                        Loader.FileSettings = _Template.DatabaseSettings;
                        break;
                    case ImportType.DelimitedFile:
                        Loader = new DelimitedFileImport();
                        Loader.FileSettings = _Template.DelimitedFileSettings;
                        Loader.FileName = _Template.ImportFileName;
                        break;
                    case ImportType.Excel:
                        Loader = new ExcelFileImport();
                        Loader.FileSettings = _Template.ExcelSettings;
                        Loader.FileName = _Template.ImportFileName;
                        break;
                    case ImportType.FixedLengthFile:
                        Loader = new FixedLengthImport();
                        Loader.FileSettings = _Template.FixedLengthFileSettings;
                        Loader.FileName = _Template.ImportFileName;
                        break;
                    case ImportType.UNKNOWN:

                        Exception exception = new Exception("File/Database conection type was not set.");
                        throw exception;
                }

                DataTable dt = Loader.LoadRows(value, lookupField);

                if (dt.Rows.Count > 0)
                {
                    return GetObject(dt, 0);
                }
            }

            return null;
        }

        /// <summary>
        /// Converts one row into a new export object; the object's type must have a parameterless
        /// constructor because Activator.CreateInstance is used.
        /// </summary>
        private object GetObject(DataTable table, int index)
        {
            AppDomain appDomain = AppDomain.CurrentDomain;
            Type exportType = null;
            if (Container != null)
            {
                IIntegrationService service = this._container.Resolve<IIntegrationService>();
                // The loop does not stop at a match, so if several registered items share the
                // template's type name, the last one wins; IntegrationItems clones every item on
                // each read.
                foreach (IntegrationServiceItem item in service.IntegrationItems)
                {
                    if (item.ObjectType.FullName == _Template.ExportDataTypeString)
                    {
                        exportType = item.ObjectType;
                    }
                }
            }

            // When no container is set or no registered item matches, the type is loaded by its
            // assembly-qualified name from the template instead.
            if (exportType == null) exportType = Type.GetType(_Template.ExportDataTypeAssembly);

            object ToReturn = Activator.CreateInstance(exportType);

            List<ImportValues> result = new List<ImportValues>();

            // Every mapping yields an ImportValues entry, including the lookup-ID marker mapping,
            // so SetFields receives it along with the real destinations.
            foreach (ImportMapping field in _Template.ImportMappings)
            {
                try
                {
                    string value = "";
                    // Default-type sources take their fixed value without touching the row.
                    if (field.Source.ColumnType == TranslationMappingType.Default)
                    {
                        value = field.Source.DefaultValue;
                    }
                    else
                    {
                        // A failing read, for example a column missing from this table, leaves the
                        // value as an empty string instead of aborting the whole object.
                        try
                        {
                            value = field.Source.GetValue(table.Rows[index], _ScriptedTranslations, _SavedTranslations);
                        }
                        catch (Exception)
                        {
                            //e.g. Column was not found
                        }
                    }

                    ImportValues data = new ImportValues();

                    data.Destination = field.DestinationPath;
                    // The destination type is resolved by name for each mapping, so SetFields can
                    // convert the string value into it.
                    data.DestinationType = Type.GetType(field.DestinationTypeString);
                    data.Value = value;

                    result.Add(data);
                }
                catch (Exception ex)
                {
                    string test1 = ex.ToString();
                }
            }

            //put fields into the object tree.
            ObjectsToFields.SetFields(ref ToReturn, result);

            //more modification after everything else is done
            if (!_Template.ModificationScriptLoaded) _Template.LoadCompileModificationScript(new Type[] { exportType });
            // The script is compiled against the export type on the first conversion only, because
            // the loaded flag lives on the template and later rows and calls reuse it; it runs
            // only when both loaded and enabled, and receives the whole table, not just this row.
            if (_Template.ModificationScriptLoaded && _Template.ModificationScriptEnabled)
            {
                if (_Template.ScriptedModificationObject != null) _Template.ScriptedModificationObject.ModifyObject(ref ToReturn, table);
            }

            // Callers get the filled object typed as object; they must cast it to the export type
            // themselves.
            return ToReturn;
        }
    }
}
