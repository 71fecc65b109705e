/*
 * Builds the list of saved import mappings a user may choose from, and starts imports through an
 * importer resolved from the container. GetSavedOptions turns the search's security level into a
 * user id, a group id list and a secured flag. It asks two setting providers for matching item
 * names and labels each result with its kind and owner by matching stored ids against the user's
 * owner list. Advanced entries come from the data-source provider and are placed before basic
 * entries from the setting provider. RunImport and ReturnTableOnly each resolve an
 * IImportFromTemplate on every call and hand it the RunImport request.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Unity;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Desktop.ImportWizard.GUI.Models;

namespace PriraVik.Desktop.ImportWizard.GUI
{
    

    public class ImportService : IImportService
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;


        /// <summary>
        /// The user, the providers and the importer are resolved from this container on each call,
        /// not captured here.
        /// </summary>
        public ImportService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Returns an empty list when search.SecuredLevels is null, because all loading happens
        /// inside that check. Any failure, including a null search or a null ItemType, is rethrown
        /// with the prefix "Error loading imports: " and the original as inner exception.
        /// </summary>
        public List<ExportDatabaseSetting> GetSavedOptions(ObjectDatabaseSearch search)
        {
            var lstOptions = new List<ExportDatabaseSetting>();

            try
            {
                //Get Users Groups
                var _CurrentUser = _Container.Resolve<IUser>();
                // User and group entries, told apart by SelectedType, used below to turn stored
                // owner ids into display names. It may be null, and the ownership checks test for
                // that.
                var userGroups = DatabaseSecurity.PopulateUserGroupList(_Container, _CurrentUser);

                //Pull the data
                var saveType = _Container.Resolve<IDataSourceSettingFileProvider>();
                // The first provider supplies the advanced mappings and this one the basic
                // mappings; each feeds its own loop below.
                var saveType2 = _Container.Resolve<ISettingFileProvider>();

                //Get Users
                var _Username = _Container.Resolve<IUser>();

                //Lists for Advanced Mappings
                List<int> groupids = new List<int>();
                // These starting values (no user id, no group ids, unsecured) are what the
                // providers get when the switch reaches its default case.
                int? userid = null;
                bool SecuredGroups = false;

                //Security Level for AdvancedMaps
                if (search.SecuredLevels != null)
                {
                    //Put Security Levels...
                    switch (search.SecuredLevels.AllowedType)
                    {
                        // All: secured items, with userid left null and groupids left empty.
                        case AllowedSecuredSettingItems.SecurityAllowed.All:
                            {
                                SecuredGroups = true;
                                break;
                            }
                        // Groups: secured items filtered by the current user's id and every group
                        // id the user has; groups without an id are skipped.
                        case AllowedSecuredSettingItems.SecurityAllowed.Groups:
                            {
                                SecuredGroups = true;
                                userid = _Username.UserId;
                                if (_Username.Groups != null)
                                {
                                    foreach (var g in _Username.Groups)
                                    {
                                        if (g.GroupId.HasValue)
                                        {
                                            groupids.Add(g.GroupId.Value);
                                        }
                                    }
                                }

                                break;
                            }
                        // Global: unsecured items with no user id, but the user's group ids are
                        // still passed to the providers.
                        case AllowedSecuredSettingItems.SecurityAllowed.Global:
                            {
                                //Pull regular
                                SecuredGroups = false;
                                userid = null;
                                if (_Username.Groups != null)
                                {
                                    foreach (var g in _Username.Groups)
                                    {
                                        if (g.GroupId.HasValue)
                                        {
                                            groupids.Add(g.GroupId.Value);
                                        }
                                    }
                                }

                                break;
                            }
                        // User: unsecured items for this user, with groupids replaced by a new
                        // empty list.
                        case AllowedSecuredSettingItems.SecurityAllowed.User:
                            {
                                //Pull Unsecured with user for other files
                                SecuredGroups = false;
                                userid = _Username.UserId;
                                groupids = new List<int>();
                                break;
                            }
                        // Any other level keeps the starting values.
                        default:
                            {
                                break;
                            }
                    }

                    // Both providers are queried with the same pair: the full name of
                    // ImportMappingModel and the full name of the searched item type.
                    var settingType = typeof(ImportMappingModel).FullName;
                    var settingDataType = search.ItemType.FullName;

                    //Background Worker
                    var backgroundWorker = new System.ComponentModel.BackgroundWorker();
                    backgroundWorker.WorkerReportsProgress = true;
                    backgroundWorker.WorkerSupportsCancellation = true;

                    //Pull the files
                    var exportSplits = saveType.GetItemNames(settingType, settingDataType, userid, groupids, SecuredGroups);
                    
                    // Advanced results are added to the list before basic ones, which fixes their
                    // order in the returned list.
                    var exportSplits2 = saveType2.GetItemNames(settingType, settingDataType, userid, groupids, SecuredGroups);
                    foreach (var s in exportSplits)
                    {
                        var item = new ExportDatabaseSetting();
                        item.DatabaseID = s.DatabaseID;
                        // For example, a stored name "Orders" becomes "Orders - Advanced Import".
                        item.Name = s.Name + " - Advanced Import";
                        item.ExportMappingType = ExportType.Advanced;

                        // The owner is chosen by the first non-null id, checked in the order
                        // group, then user, otherwise global. A group or user id with no matching
                        // entry leaves Owner, OwnerID and OwnershipLevel unassigned.
                        if (s.GroupID != null)
                        {
                            // If userGroups is null or has no Group entries, the search is skipped
                            // and the item gets no owner.
                            if (userGroups != null && userGroups.Count(k => k.SelectedType == DatabasesType.Group) > 0)
                            {                               
                                    foreach (var e in userGroups.Where(k => k.SelectedType == DatabasesType.Group))
                                    {
                                        // The loop does not stop at a match, so if several entries
                                        // share the id, the last one wins.
                                        if (e.ID == s.GroupID.Value)
                                        {
                                            item.Owner = "Group: " + e.Name;
                                            item.OwnerID = e.ID;
                                            item.OwnershipLevel = SecurityLevel.Group;
                                        }
                                    }

                            }
                        }
                        else if (s.UserID != null)
                        {
                            // Same rule for User entries: a null list or one without User entries
                            // leaves the owner unset.
                            if (userGroups != null && userGroups.Count(k => k.SelectedType == DatabasesType.User) > 0)
                            {
                                    foreach (var e in userGroups.Where(k => k.SelectedType == DatabasesType.User))
                                    {
                                        if (e.ID == s.UserID.Value)
                                        {
                                            item.Owner = "User: " + e.Name;
                                            item.OwnerID = e.ID;
                                            item.OwnershipLevel = SecurityLevel.User;
                                        }
                                    }
                                
                            }
                        }
                        else
                        {
                            // With neither a group id nor a user id, the item is labelled global
                            // with no owner id.
                            item.Owner = "Global";
                            item.OwnerID = null;
                            item.OwnershipLevel = SecurityLevel.Global;
                        }

                        // Every provider item is added, even when no owner was matched.
                        lstOptions.Add(item);
                    }

                    // Basic mappings get the same owner lookup as the advanced loop above.
                    foreach (var s in exportSplits2)
                    {
                        var item = new ExportDatabaseSetting();
                        // DatabaseID is copied straight from the provider item.
                        item.DatabaseID = s.DatabaseID;
                        item.Name = s.Name;
                        item.ExportMappingType = ExportType.Basic;

                        if (s.GroupID != null)
                        {
                            if (userGroups != null && userGroups.Count(k => k.SelectedType == DatabasesType.Group) > 0)
                            {                                
                                    foreach (var e in userGroups.Where(k => k.SelectedType == DatabasesType.Group))
                                    {
                                        if (e.ID == s.GroupID.Value)
                                        {
                                            item.Owner = "Group: " + e.Name;
                                            item.OwnerID = e.ID;
                                            item.OwnershipLevel = SecurityLevel.Group;
                                        }
                                    }
                                
                            }
                        }
                        else if (s.UserID != null)
                        {
                            if (userGroups != null && userGroups.Count(k => k.SelectedType == DatabasesType.User) > 0)
                            {                                
                                    foreach (var e in userGroups.Where(k => k.SelectedType == DatabasesType.User))
                                    {
                                        if (e.ID == s.UserID.Value)
                                        {
                                            item.Owner = "User: " + e.Name;
                                            item.OwnerID = e.ID;
                                            item.OwnershipLevel = SecurityLevel.User;
                                        }
                                    }
                                
                            }
                        }
                        else
                        {
                            item.Owner = "Global";
                        }
                        // The suffix is appended after ownership is resolved, so "Orders" becomes
                        // "Orders - Basic Import".
                        item.Name = item.Name + " - Basic Import";
                        lstOptions.Add(item);
                    }

                }
            }
            catch (Exception ex)
            {
                // Keeping ex as the inner exception preserves the original stack trace for
                // callers.
                throw new Exception("Error loading imports: " + ex.Message, ex);
            }

            return lstOptions;

        }

        /// <summary>
        /// Passes the request to an importer resolved from the container on each call; exceptions
        /// from Run are not caught here.
        /// </summary>
        public void RunImport(RunImport data)
        {
            var importer = _Container.Resolve<IImportFromTemplate>();
            importer.Run(data);
        }

        public DataTable ReturnTableOnly(RunImport data)
        {
            // The flag is set on the caller's own request object, so data.ReturnDataTable is still
            // true after this method returns.
            data.ReturnDataTable = true;
            var importer = _Container.Resolve<IImportFromTemplate>();
            
            var check = importer.ReturnTable(data);

            return check;
        }
    }
}
