/*
 * Imports rows from a source described by an ImportTemplate into an IImportableProvider, one row
 * at a time. Import picks a reader for the template's source type, subscribes datasouce_RowRead to
 * its RowRead event and then calls LoadByLine, so all the per-row work happens inside that call.
 * For each row the handler builds an instance of the template's export type, fills it from the
 * mappings, hands it to the provider and reports the outcome through RowImported. _currentRow and
 * _CurrentJobGUID are reset by Import and read by the handler, so overlapping Import calls on one
 * instance would share them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;

using PriraVik.DataHelper.ImportSource;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;

using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Client.Infrastructure.ImportService
{
    public class ImportFromTemplate
    {
        private ImportTemplate  _Template;
        private IImportableProvider _ImportableProvider;
        /// <summary>
        /// Passed unchanged to the provider's Import for every row; null when the constructor
        /// argument is omitted.
        /// </summary>
        private int? _UserId;
        private int? _GroupId;

        /// <summary>
        /// Parsed into a Guid for every reported row. A null or malformed value makes the try block
        /// fail and then makes the catch block throw again, so the exception leaves the handler and
        /// reaches LoadByLine.
        /// </summary>
        private string _CurrentJobGUID;
        private ILogger _Logger;

        private List<CustomTranslation> _ScriptedTranslations;
        public List<CustomTranslation> ScriptedTranslations { 
            get { return _ScriptedTranslations;} 
            set { _ScriptedTranslations = value;}  
        }

        private List<SavedTranslation> _SavedTranslations;
        public List<SavedTranslation> SavedTranslations
        {
            get { return _SavedTranslations; }
            set { _SavedTranslations = value; }
        }
 
        /// <summary>
        /// One-based index of the row being handled, because it is incremented before any work: the
        /// first row is reported as 1.
        /// </summary>
        private int _currentRow = 0;

        public ImportFromTemplate(ImportTemplate Template, IImportableProvider ImportableSource, ILogger Logger, 
            List<CustomTranslation> scriptedTranslations, 
            List<SavedTranslation> savedTranslations,
            int? userId = null, int? groupId = null)
        {
            _ScriptedTranslations = scriptedTranslations;
            _Template = Template;
            _ImportableProvider = ImportableSource;
            _UserId = userId;
            _GroupId = groupId;
            _Logger = Logger;
            _SavedTranslations = savedTranslations;
        }

        public void Import(string jobGUID, string fileName = "")
        {
            // Reset so that every Import call numbers its rows from 1 again.
            _currentRow = 0;
            _CurrentJobGUID = jobGUID;

            // Placeholder only: every switch branch replaces it, and the default branch throws.
            IFileDataSource datasouce = new DelimitedFileImport();

            // Only a Database source skips the file check. An unset source type is checked here
            // too, so a missing file is reported before the "connection type was not set" error.
            if (_Template.ImportSourceType != ImportType.Database)
                if (!File.Exists(fileName))
                {
                    Exception ex = new Exception("Import file name " + "`" + fileName + "`" + " does not exist");
                    throw ex;
                }

            switch (_Template.ImportSourceType)
            {
                case ImportType.Database:
                    {
                        DatabaseImport dataSource = new DatabaseImport();
                        dataSource.FileSettings = _Template.DatabaseSettings;
                        datasouce = dataSource;
                    }

                    break;
                case ImportType.DelimitedFile:
                    {
                        DelimitedFileImport dataSource = new DelimitedFileImport();
                        dataSource.FileSettings = _Template.DelimitedFileSettings;
                        dataSource.FileName = fileName;
                        datasouce = dataSource;
                    }
                    break;
                case ImportType.Excel:
                    {
                        ExcelFileImport dataSource = new ExcelFileImport();
                        dataSource.FileSettings = _Template.ExcelSettings;
                        dataSource.FileName = fileName;
                        datasouce = dataSource;
                    }
                    break;
                case ImportType.FixedLengthFile:
                    {
                        FixedLengthImport dataSource = new FixedLengthImport();
                        dataSource.FileSettings = _Template.FixedLengthFileSettings;
                        dataSource.FileName = fileName;
                        datasouce = dataSource;
                    }
                    break;
                default:
                    {
                        Exception ex = new Exception("File/Database conection type was not set.");
                        throw ex;
                    }
            }

            // The handler must be attached before LoadByLine because rows are raised during that
            // call. A new reader is built on every call, so handlers never pile up on one reader.
            datasouce.RowRead += new EventHandler<RowReadEventArgs>(datasouce_RowRead);
            datasouce.LoadByLine();
        }

        public event EventHandler<ImportServiceEventArgs> RowImported;

        private void datasouce_RowRead(object sender, RowReadEventArgs e)
        {            
            // Advances even when the row later fails, so reported indexes follow the reader's
            // order with no gaps.
            _currentRow++;

            try
            {
                // Resolved again on every row. Type.GetType returns null for an unknown name,
                // CreateInstance then throws, and every row is reported through the outer catch as
                // not imported.
                Type localType = Type.GetType(_Template.ExportDataTypeAssembly);

                var localInstance = Activator.CreateInstance(localType);

                // build the values
                List<ImportValues> valuesList = new List<ImportValues>(); ;

                // A mapping that throws anywhere in this body is skipped silently, so its
                // destination is simply left out of valuesList.
                foreach (ImportMapping mapping in _Template.ImportMappings)
                {
                    try
                    {
                        string localValue = "";

                        // Default mappings take the template's constant and never read the row.
                        if (mapping.Source.ColumnType == TranslationMappingType.Default)
                        {
                            localValue = mapping.Source.DefaultValue;
                        }
                        else
                        {
                            try
                            {
                                // A failed lookup leaves localValue as the empty string, so the
                                // field gets "" instead of the row being rejected.
                                localValue = mapping.Source.GetValue(e.Row, _ScriptedTranslations, _SavedTranslations);
                            }
                            catch (Exception)
                            {
                                //no posting available for row.
                            }
                        }

                        ImportValues value = new ImportValues();
                        value.Destination = mapping.DestinationPath;
                        value.DestinationType = Type.GetType(mapping.DestinationTypeString);
                        value.Value = localValue;
                        valuesList.Add(value);
                    }
                    catch (Exception)
                    {
                    }
                }

                //value list will be the type list that the exporter expects
                ObjectsToFields.SetFields(ref localInstance, valuesList);
                // An empty message means success. The text of any exception from the provider
                // becomes the message and marks the row as not imported.
                string importMessage = "";
                try
                {
                    _ImportableProvider.Import(localInstance, _UserId, _GroupId);
                }
                catch(Exception ex)
                {
                    importMessage = ex.Message.ToString();
                }
                ImportServiceEventArgs args = new ImportServiceEventArgs();
                args.RowRead = e.Row;
                args.Message = importMessage;
                args.JobID = new Guid(_CurrentJobGUID);

                args.ImportedRowIndex = _currentRow;

                if (importMessage.Length == 0)
                    args.Imported = true;
                else
                    args.Imported = false;

                // Checked for null because the event may have no subscribers.
                if (RowImported != null)
                    RowImported(this, args);

                // A subscriber may set CancelImport on the args; copying it to ContinueReading
                // stops the reader after this row.
                if(args.CancelImport)
                {
                    e.ContinueReading = false;
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the provider call, such as a bad export type,
                // SetFields throwing or an invalid job id. They are reported with Imported false
                // and the same cancel option.
                ImportServiceEventArgs errorResultArgs = new ImportServiceEventArgs();
                errorResultArgs.RowRead = e.Row;
                errorResultArgs.Message = ex.Message.ToString();
                errorResultArgs.JobID = new Guid(_CurrentJobGUID);
                errorResultArgs.Imported = false;
                errorResultArgs.ImportedRowIndex = _currentRow;

                if(RowImported != null)
                    RowImported(this, errorResultArgs);

                if(errorResultArgs.CancelImport)
                {
                    e.ContinueReading = false;
                }
            }
        }

    }

    public class ImportServiceEventArgs : EventArgs
    {
        public Guid JobID { get; set; }

        /// <summary>
        /// Left false by the service; a RowImported subscriber sets it to stop the import.
        /// </summary>
        public bool CancelImport { get; set; }

        public string Message { get; set; }

        public bool Imported { get; set; }

        public DataRow RowRead { get; set; }

        /// <summary>
        /// Same one-based count as _currentRow.
        /// </summary>
        public int ImportedRowIndex { get; set; }

        public ImportServiceEventArgs()
        {
            JobID = Guid.Empty;
            CancelImport = false;
            Message = "";
            Imported = false;
            RowRead = null;
            ImportedRowIndex = 0;
        }
    }
}
