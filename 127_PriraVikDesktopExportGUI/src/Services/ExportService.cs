/*
 * Opens the export wizard, lists the saved export templates a user may pick, and runs a chosen
 * export. Export resolves the wizard view model, fills it from the caller's ExportData and
 * publishes it through the event aggregator. GetSavedOptions turns the search's security level
 * into user, group and global filters. It queries two stores with them, advanced templates from
 * the data source provider and basic ones from the setting provider, and labels each result with
 * an owner name taken from the user's group and user list. Run copies a RunExport request into an
 * ExportData, optionally date-stamps the file name and hands it to the export runner. If that
 * fails, it publishes a cancel event for the job before rethrowing.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Export.GUI;
using PriraVik.Desktop.Export.GUI.ViewModels;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using System.IO;
using PriraVik.Desktop.Export.GUI.Models;

namespace PriraVik.Desktop.Export.GUI.Services
{
	/// <summary>
	/// Every dependency arrives through the constructor. Everything else is resolved from the
	/// container inside each method, so each call gets what the container's registrations return at
	/// that moment.
	/// </summary>
	public class ExportService : INotifyPropertyChanged, IExportWizard
	{
		#region Local variables
		/// <summary>
		/// Carries the outgoing OpenPopupWindow and StatusDialogCanceled events.
		/// </summary>
		private IEventAggregator _EventAggregator;
		/// <summary>
		/// Used to resolve the view model, the user, both setting providers and the export runner
		/// on each call.
		/// </summary>
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;
		#endregion

		#region Constructors
		public ExportService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) 
		{
			this._EventAggregator = eventaggregator;
			this._Container = container;
			this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Local protected members
		/// <summary>
		/// Raises PropertyChanged only when at least one handler is attached; with none it does
		/// nothing.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region IExportWizard Members

		/// <summary>
		/// Only opens the wizard and returns; the export itself happens wherever the
		/// OpenPopupWindow subscriber takes the view model. data must not be null, since its fields
		/// are read first.
		/// </summary>
		public void Export(ExportData data)
		{
            // Create the export wizard popup
			ExportWizardPopupViewModel vm = this._Container.Resolve<ExportWizardPopupViewModel>();
            // The view model receives both the individual fields and the whole ExportData object
            // below.
            vm.AdditionalFields = data.AdditionalExportFields;
            vm.GenerateColumnList = data.GenerateColumnList;
            vm.ExportData = data;

            // Publish the event
            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
		}

        /// <summary>
        /// Returns an empty list when search.SecuredLevels is null, because every query sits inside
        /// that check. search itself must not be null. Advanced entries come first in the result,
        /// then basic ones.
        /// </summary>
        public List<ExportDatabaseSetting> GetSavedOptions(ObjectDatabaseSearch search)
        {
            List<ExportDatabaseSetting> settings = new List<ExportDatabaseSetting>();

            IUser user = this._Container.Resolve<IUser>();
            // Lookup of user and group entries used only to turn owner IDs into display names. If
            // it is null, user- and group-owned items get no Owner.
            ObservableCollection<DatabaseType> list = DatabaseSecurity.PopulateUserGroupList(this._Container, user);
            try
            {            
                // Get data source items
                IDataSourceSettingFileProvider dataSourceProvider = this._Container.Resolve<IDataSourceSettingFileProvider>();
                ISettingFileProvider simpleProvider = this._Container.Resolve<ISettingFileProvider>();
                IUser currentUser = this._Container.Resolve<IUser>();

                // Defaults are no groups, no user and no global items. A security level the switch
                // does not match keeps these defaults.
                List<int> groupIDs = new List<int>();
                int? userID = null;
                bool includeGlobal = false;
                if (search.SecuredLevels != null)
                {
                    // For example, take user 7 in groups 3 and 5, plus one group with no ID.
                    // SameAsUser gives userID 7, groupIDs [3, 5] and includeGlobal true. Group
                    // gives [3, 5] only, Myself gives 7 only, and All passes only includeGlobal
                    // true with no user or group IDs.
                    switch (search.SecuredLevels.AllowedType)
                    {
                        case AllowedSecuredSettingItems.SecurityAllowed.SameAsUser:
                            includeGlobal = true;
                            userID = currentUser.UserId;
                            if (currentUser.Groups != null)
                                foreach (Group group in currentUser.Groups)
                                    if (group.GroupId != null) groupIDs.Add(group.GroupId.Value);
                            break;
                        case AllowedSecuredSettingItems.SecurityAllowed.All:
                            includeGlobal = true;
                            break;
                        case AllowedSecuredSettingItems.SecurityAllowed.Group:
                            includeGlobal = false;
                            userID = null;
                            if (currentUser.Groups != null)
                                foreach (Group group in currentUser.Groups)
                                    if (group.GroupId != null) groupIDs.Add(group.GroupId.Value);
                            break;
                        case AllowedSecuredSettingItems.SecurityAllowed.Myself:
                            includeGlobal = false;
                            userID = currentUser.UserId;
                            groupIDs = new List<int>();
                            break;
                    }

                    // The template type's full name is the first filter of both queries, so only
                    // stored ExportTemplate settings are asked for.
                    string templateType = typeof(ExportTemplate).FullName;

                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = true;

                    List<PriraVik.BusinessObjects.DatabaseDataSourceSettingFile> dataSourceList = new List<PriraVik.BusinessObjects.DatabaseDataSourceSettingFile>();
                    List<PriraVik.BusinessObjects.DatabaseSettingFile> simpleList = new List<PriraVik.BusinessObjects.DatabaseSettingFile>();

                    // Both stores get identical filters. Results from this provider are labelled
                    // as advanced exports, and those from the next line as basic ones.
                    dataSourceList = dataSourceProvider.GetItemNames(templateType, search.ItemType.FullName, userID, groupIDs, includeGlobal);
                    simpleList = simpleProvider.GetItemNames(templateType, search.ItemType.FullName, userID, groupIDs, includeGlobal);


                    // A group ID takes precedence over a user ID, and an item with neither is
                    // Global. When no lookup entry has a matching ID, the Owner fields stay unset.
                    // When several match, the last one wins.
                    foreach (PriraVik.BusinessObjects.DatabaseDataSourceSettingFile success in dataSourceList)
                    {
                        ExportDatabaseSetting s = new ExportDatabaseSetting();

                        s.DatabaseID = success.DatabaseID;
                        // For example, a stored name "Monthly" is listed as "Monthly - Advanced
                        // Export".
                        s.Name = success.Name + " - Advanced Export";
                        s.ExportMappingType = ExportType.Advanced;

                        if (success.GroupID != null)
                        {
                            if (list != null)
                            {
                                if (list.Count(k => k.SelectedType == DatabasesType.Group) > 0)
                                {
                                    IEnumerable<DatabaseType> groupCollection = list.Where(k => k.SelectedType == DatabasesType.Group);
                                    foreach (DatabaseType type in groupCollection)
                                    {
                                        if (type.ID == success.GroupID)
                                        {
                                            s.Owner = "Group: " + type.Name;
                                            s.OwnerID = type.ID;
                                            s.OwnershipLevel = SecurityLevel.Group;
                                        }                                  
                                    }
                                }            
                            }
                        }
                        else if (success.UserID != null)
                        {
                            if (list != null)
                            {
                                if (list.Count(k => k.SelectedType == DatabasesType.User) > 0)
                                {
                                    IEnumerable<DatabaseType> userCollection = list.Where(k => k.SelectedType == DatabasesType.User);
                                    foreach (DatabaseType type in userCollection)
                                    {
                                        if (type.ID == success.UserID)
                                        {
                                            s.Owner = "User: " + type.Name;
                                            s.OwnerID = type.ID;
                                            s.OwnershipLevel = SecurityLevel.User;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            s.Owner = "Global";
                            s.OwnerID = null;
                            s.OwnershipLevel = SecurityLevel.Global;
                        }

                        settings.Add(s);
                    }

                    // Same ownership rules as the advanced loop, but the global case sets only
                    // Owner here. The suffix is added after ownership is resolved, below.
                    foreach (PriraVik.BusinessObjects.DatabaseSettingFile success in simpleList)
                    {
                        ExportDatabaseSetting s = new ExportDatabaseSetting();

                        s.DatabaseID = success.DatabaseID;
                        s.Name = success.Name;
                        s.ExportMappingType = ExportType.Basic;
                        if (success.GroupID != null)
                        {
                            if(list != null)
                            {
                                if(list.Count(k => k.SelectedType == DatabasesType.Group) > 0)
                                {
                                    IEnumerable<DatabaseType> groupCollection = list.Where(k => k.SelectedType == DatabasesType.Group);
                                    foreach (DatabaseType type in groupCollection)
                                    {
                                        if (type.ID == success.GroupID.Value)
                                        {
                                            s.Owner = "Group: " + type.Name;
                                            s.OwnerID = type.ID;
                                            s.OwnershipLevel = SecurityLevel.Group;
                                        }                                   
                                    }
                                }                     
                            }
                        }
                        else if (success.UserID != null)
                        {
                            if(list != null)
                            {
                                if(list.Count(k => k.SelectedType == DatabasesType.User) > 0)
                                {
                                    IEnumerable<DatabaseType> userCollection = list.Where(k => k.SelectedType == DatabasesType.User);
                                    foreach (DatabaseType type in userCollection)
                                    {
                                        if (type.ID == success.UserID.Value)
                                        {
                                            s.Owner = "User: " + type.Name;
                                            s.OwnerID = type.ID;
                                            s.OwnershipLevel = SecurityLevel.User;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            s.Owner = "Global";
                        }
                        // For example, "Monthly" becomes "Monthly - Basic Export".
                        s.Name = s.Name + " - Basic Export";

                        settings.Add(s);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from resolving, querying or mapping is rethrown with this prefix,
                // keeping the original as the inner exception.
                throw new Exception("Error loading list of export options: " + ex.Message, ex);
            }
            return settings;
        }

        /// <summary>
        /// Returns true on success and throws otherwise, so callers never see false.
        /// </summary>
        public bool Run(RunExport data)
        {
            try
            {
                // The ID is nullable, so a missing ID is rejected before any data is built.
                if (data.ExportDatabaseID == null)
                { throw new Exception("Export database ID was not provided."); }

                // Set the export data object
                ExportData exportData = new ExportData
                {
                    ExportType = data.ExportType,
                    ExportTypeSubString = data.ExportTypeSubString,
                    ItemToExport = data.ItemToExport,
                    ItemToExportType = data.ItemToExportType,
                    BlockingExport = data.BlockingExport,
                    ReportExportResults = data.ReportExportResults,                    
                };

                string updateFileName;
                // A null, empty or whitespace-only name leaves the export data's DefaultFileName
                // unset.
                if (data.DefaultFileName != null && data.DefaultFileName.Trim() != "")
                {
                    updateFileName = data.DefaultFileName;

                    // For example, "C:\Out\report.csv" becomes "C:\Out\report" followed by the
                    // yyyyMMdd_HHmmss stamp and ".csv", with no separator before the stamp. A name
                    // without a directory gets no leading path.
                    if (data.AppendDateStamp)
                    {
                        string directory = Path.GetDirectoryName(data.DefaultFileName);
                        updateFileName = string.IsNullOrEmpty(directory) ? "" : directory + @"\";
                        updateFileName += Path.GetFileNameWithoutExtension(data.DefaultFileName);
                        updateFileName += DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        updateFileName += Path.GetExtension(data.DefaultFileName);
                    }

                    exportData.DefaultFileName = updateFileName;
                }

                // Tells the runner which store the template ID belongs to, matching the Basic and
                // Advanced split in GetSavedOptions.
                bool isBasic = (data.ExportMappingType == ExportType.Basic);
                if (exportData != null)
                {
                    IExportServiceRunner serviceRunner = this._Container.Resolve<IExportServiceRunner>();
                    serviceRunner.Export(data.ExportDatabaseID.Value, exportData, isBasic);
                }

            }
            catch (Exception ex)
            {
                // Publishes the job's UniqueProcessID to StatusDialogCanceled subscribers before
                // rethrowing, so whatever tracks that job learns it stopped.
                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = data.UniqueProcessID });

                throw new Exception("General Error: " + ex.Message, ex);
            }

            return true;
        }
		#endregion
    }
}
