/*
 * Offers the translation feature to the rest of the client. It opens the mapping views by
 * publishing their view models on the OpenPopupWindow event, creates placeholder translations, and
 * passes reads and deletes to the injected translation provider. Owner names are trimmed, and a
 * blank owner becomes "Core" in most calls. Running a translation packs the request into a
 * TranslateFileData and hands it to the ITranslatFile resolved from the container. Cloning creates
 * a new placeholder, copies the linked import and export settings into new rows, then renames and
 * updates the placeholder so it points at the copies.
 */
using PriraVik.DataSourceTranslation.BusinessObjects.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
using PriraVik.Desktop.File.Translator.ViewModels;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.DataSourceTranslation.BusinessObjects;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
namespace PriraVik.Desktop.File.Translator.Services
{
    /// <summary>
    /// Carries one run request to ITranslatFile. The constructor gives DatabaseID -1, empty file
    /// paths, both flags false and an empty AdditionalKeys dictionary, so a default-built request
    /// has no nulls. Run replaces every one of these values with whatever the run information
    /// holds.
    /// </summary>
    public class TranslateFileData
    {
        public int DatabaseID { get; set; }
        public string InputFile { get; set; }
        public string OutputFile { get; set; }
        public bool Notify { get; set; }
        public bool AppendDate { get; set; }
        public Dictionary<string, object> AdditionalKeys { get; set; } 
        public TranslateFileData()
        {
            DatabaseID = -1;
            InputFile = "";
            OutputFile = "";
            Notify = false;
            AppendDate = false;
            AdditionalKeys = new Dictionary<string, object>();
        }
    }
    public class DataSourceTranslationService : IDataSourceTranslationService
    {
        /// <summary>
        /// The default owner for blank owner names, the same text the provider uses.
        /// </summary>
        private string _Core = "Core";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Used for reads, deletes and updates; CreateNew resolves its own provider from the
        /// container instead.
        /// </summary>
        private IDataSourceTranslationProvider _Database;
        public DataSourceTranslationService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IDataSourceTranslationProvider database)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Database = database;
        }
        /// <summary>
        /// AdditionalKeys are copied only when non-null, so otherwise the view model keeps whatever
        /// it already had. The properties are set before publishing, unlike in CreateNewEdit and
        /// EditMapping.
        /// </summary>
        public void ViewMappings(TranslationCreateEditInformation info)
        {
            if (info == null)
            {
                throw new System.Exception("Translation create information is missing.");
            }
            MainFileParserViewModel fileParser = _Container.Resolve<MainFileParserViewModel>();

            if (info.OwnerName == null || info.OwnerName.Trim() == "")
            {
                fileParser.Owner = _Core;
            }
            else
            {
                fileParser.Owner = info.OwnerName.Trim();
            }
            if (info.AdditionalKeys != null)
            {
                fileParser.AdditionalKeys = info.AdditionalKeys;
            }
            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(fileParser);
        }
        /// <summary>
        /// Inserts a placeholder row first, so the row exists before the popup opens. The view
        /// model is then published and given its DatabaseID and Owner on the same instance. Until
        /// the row's Name changes, the provider's Get() and Get(string) treat it as a leftover and
        /// delete it.
        /// </summary>
        public void CreateNewEdit(TranslationCreateEditInformation info)
        {
            string owner = "";
            if (info.OwnerName == null || info.OwnerName.Trim() == "")
            {
                owner = _Core;
            }
            else
            {
                owner = info.OwnerName.Trim();
            }
            int mappint = CreateNew(info);

            EditMappingPopupViewModel _EditMappingPopupViewModel = _Container.Resolve<EditMappingPopupViewModel>();
            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(_EditMappingPopupViewModel);
            _EditMappingPopupViewModel.DatabaseID = mappint;
            _EditMappingPopupViewModel.Owner = owner;
            if (info.AdditionalKeys != null)
            {
                _EditMappingPopupViewModel.AdditionalKeys = info.AdditionalKeys;
            }
        }
        /// <summary>
        /// Inserts a placeholder with null IDs, both types set to Database, AppendDate true, and
        /// the placeholder Name that the provider's RemoveBadOnes looks for. Returns the new row's
        /// ID from Insert, which throws on failure.
        /// </summary>
        public int CreateNew(TranslationCreateEditInformation info)
        {
            string owner = "";
            if (info.OwnerName == null || info.OwnerName.Trim() == "")
            {
                owner = _Core;
            }
            else
            {
                owner = info.OwnerName.Trim();
            }
            IDataSourceTranslationProvider database = _Container.Resolve<IDataSourceTranslationProvider>();

            TranslationItem TranslationItem = new TranslationItem();
            TranslationItem.DatabaseID = null;
            TranslationItem.Name = "New mapping does not have name yet.";
            TranslationItem.ModifyDate = DateTime.Now;
            TranslationItem.Description = "Newly created file translation";
            TranslationItem.ImportID = null;
            TranslationItem.ImportDatasourceType = ExportType.Database;
            TranslationItem.ExportID = null;
            TranslationItem.Owner = owner;
            TranslationItem.ExportDatasourceType = ExportType.Database;
            TranslationItem.AppendDate = true;
            int result = database.Insert(TranslationItem);
            return result;
        }
        /// <summary>
        /// Rejects a null info or a negative id with the same message, but id 0 passes this check.
        /// LoadMapping runs before publishing, while DatabaseID, Owner and AdditionalKeys are
        /// assigned after it.
        /// </summary>
        public void EditMapping(int id, TranslationCreateEditInformation info)
        {
            if (info == null || id < 0)
            {
                throw new System.Exception("Translation create information is missing.");
            }
            EditMappingPopupViewModel _EditMappingPopupViewModel = _Container.Resolve<EditMappingPopupViewModel>();
            _EditMappingPopupViewModel.LoadMapping(id);

            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(_EditMappingPopupViewModel);
            _EditMappingPopupViewModel.DatabaseID = id;
            if (info.OwnerName == null || info.OwnerName.Trim() == "")
            {
                _EditMappingPopupViewModel.Owner = _Core;
            }
            else
            {
                _EditMappingPopupViewModel.Owner = info.OwnerName.Trim();
            }
            if (info.AdditionalKeys != null)
            {
                _EditMappingPopupViewModel.AdditionalKeys = info.AdditionalKeys;
            }
        }
        /// <summary>
        /// InputFile takes info.InputFile and OutputFile takes info.OutputFile.
        /// </summary>
        public void Run(TranslationRunInformation info)
        {
            // The translator is resolved on each run, and NotifyComplete becomes Notify.
            // AdditionalKeys is passed as given, so a null value in info replaces the empty
            // default of TranslateFileData.
            ITranslatFile file_translator = _Container.Resolve<ITranslatFile>();
            file_translator.TranslateFile(new TranslateFileData()
            {
                DatabaseID = info.DatabaseID,
                Notify = info.NotifyComplete,
                OutputFile = info.OutputFile,
                InputFile = info.InputFile,
                AppendDate = info.AppendDate,
                AdditionalKeys = info.AdditionalKeys
            });
        }
        public List<TranslationItem> Get()
        {
            return _Database.Get();
        }
        /// <summary>
        /// Unlike the provider's Get(string), a blank owner here returns every translation rather
        /// than only the "Core" ones.
        /// </summary>
        public List<TranslationItem> Get(string OwnerName)
        {
            if (OwnerName == null || OwnerName.Trim() == "")
            {
                return _Database.Get();
            }
            return _Database.Get(OwnerName.Trim());
        }
        /// <summary>
        /// Negative ids throw here. Any other id goes to the provider, which throws unless exactly
        /// one row matches.
        /// </summary>
        public TranslationItem Get(int id)
        {
            if (id < 0)
            {
                throw new Exception("Invalid translation id");
            }
            return _Database.Get(id);
        }
        /// <summary>
        /// Uses the same check as Get(int). The provider also deletes the translation's linked
        /// import and export settings.
        /// </summary>
        public void DeleteTranslation(int id)
        {
            if (id < 0)
            {
                throw new Exception("Invalid translation id");
            }
            _Database.Delete(id);
        }
        /// <summary>
        /// Blank owners are ignored here as well as in the provider.
        /// </summary>
        public void DeleteTranslationByOwner(string OwnerName)
        {
            if (OwnerName == null || OwnerName.Trim() == "")
            {
                return;
            }
            _Database.Delete(OwnerName);
        }
        /// <summary>
        /// Trace for a translation named "Monthly" with ImportID 5: Get reads it, and CreateNew
        /// adds a placeholder with the same owner whose ID replaces DatabaseID. Import setting 5 is
        /// then copied to a new row, and Update writes "Cloned Monthly" with the copied ID into the
        /// placeholder. The copies matter because deleting a translation deletes its linked
        /// settings, which would otherwise remove them from the original too. Renaming also stops
        /// the provider's cleanup from deleting the new row.
        /// </summary>
        public int CloneTranslation(int id)
        {
            TranslationItem i = Get(id);
            i.DatabaseID = CreateNew(new TranslationCreateEditInformation { OwnerName = i.Owner });
            // Non-positive IDs are kept unchanged, and DeleteImportExport ignores them too.
            if (i.ImportID != null)
            {
                if (i.ImportID.Value > 0)
                {
                    i.ImportID = CloneImportExport(i.ImportID.Value, i.ImportDatasourceType);
                }
            }
            if (i.ExportID != null)
            {
                if (i.ExportID.Value > 0)
                {
                    i.ExportID = CloneImportExport(i.ExportID.Value, i.ExportDatasourceType);
                }
            }
            // Update cuts names over 40 characters to 39, so a long original name loses its end
            // once "Cloned " is added.
            i.Name = "Cloned " + i.Name;
            _Database.Update(i);
            return i.DatabaseID.Value;
        }
        /// <summary>
        /// Clones first, then opens the editor on the new ID rather than the original.
        /// </summary>
        public void CloneEditTranslation(int id, TranslationCreateEditInformation info)
        {
            int newid = CloneTranslation(id);
            EditMapping(newid, info);
        }
        /// <summary>
        /// Returns -1 for ids of 0 or less. Otherwise it reads the setting from the store chosen by
        /// datasourceType, where Database means ISettingFileProvider as in the provider's
        /// DeleteImportExport. It then clears DatabaseID and returns the ID that Insert gives back.
        /// </summary>
        private int CloneImportExport(int id, ExportType datasourceType)
        {
            int returnvalue = -1;
            IDataSourceSettingFileProvider _DatasourceProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
            ISettingFileProvider _SettingFileProvider = _Container.Resolve<ISettingFileProvider>();
            if (id > 0)
            {
                if (datasourceType == ExportType.Database)
                {
                    var item = _SettingFileProvider.GetItem(id);
                    item.DatabaseID = null;
                    returnvalue = _SettingFileProvider.Insert(item);
                }
                else
                {
                    var item = _DatasourceProvider.GetItem(id);
                    item.DatabaseID = null;
                    returnvalue = _DatasourceProvider.Insert(item);
                }
            }
            return returnvalue;
        }
    }
}
