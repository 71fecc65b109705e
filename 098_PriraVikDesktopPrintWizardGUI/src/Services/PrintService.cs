/*
 * Prints data through saved print templates. Print hands a request to a wizard view model by
 * publishing OpenPopupWindow. GetSavedOptions lists the templates stored for an item type and
 * labels who owns each one. RunPrint loads a chosen template and the global translations on a
 * BackgroundWorker, then prints in the completion handler and reports errors and status through
 * event-aggregator events instead of throwing. Services other than the four constructor arguments
 * are resolved from the Unity container on each call, and the printer properties query
 * System.Printing every time they are read.
 */
#region DependentAssemblies

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.PrintWizard.GUI.ViewModels;
using System.Collections.ObjectModel;
using PriraVik.Desktop.PrintWizard.GUI.Models;
using PriraVik.Client.Infrastructure.Authentication;
using System.IO;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.Printing;
using PriraVik.DataHelper.Translation;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Data;
using System.Printing;
using Group = PriraVik.Client.Infrastructure.Authentication.Group;

#endregion DependentAssemblies 

namespace PriraVik.Desktop.PrintWizard.GUI.Services
{
    public class PrintService : IPrintService
    {
        //===CONSTRUCTORS===
        #region Constructor
        public PrintService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            // Stores the injected services without null checks; the methods below resolve their
            // other dependencies from _Container when they run.
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion Constructor

        //===VARIABLES/PROPERTIES===
        #region Variables/Properties
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        //Raises the PropertyChanged event
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion //INotifyPropertyChanged Members
        #region Public Overrides
        /// <summary>
        /// Does no printing itself: it copies the column options and the whole PrintData onto a
        /// view model resolved from the container, then publishes it so a subscriber can open the
        /// wizard popup. It returns as soon as the event is published.
        /// </summary>
        public void Print(PrintData data)
        {
            ExportWizardPopupViewModel model = _Container.Resolve<ExportWizardPopupViewModel>();
            model.GenerateColumns = data.GenerateColumns;
            model.AdditionalFields = data.AdditionalFields;
            model.PrintData = data;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(model);
        }

        public List<DatabaseSettingItem> GetSavedOptions(ObjectDatabaseSearch search)
        {
            IUser user = null;
            // The users and groups in this list are used only to turn owner IDs into display names
            // below; if it is null, templates owned by a group or user keep no Owner, OwnerID or
            // OwnershipLevel from this method.
            ObservableCollection<DatabaseType> list = DatabaseSecurity.PopulateUserGroupList(_Container, user);

            List<DatabaseSettingItem> returnList = new List<DatabaseSettingItem>();
            ISettingFileProvider settingDatabase = _Container.Resolve<ISettingFileProvider>();

            IUser currentUser = _Container.Resolve<IUser>();
            List<int> groupList = new List<int>();
            int? userID = null;
            bool includeGlobal = false;

            // Global templates are always requested together with the current user's own and group
            // templates.
            includeGlobal = true;
            userID = currentUser.UserId;
            if (currentUser.Groups != null)
            {
                // Groups with a null GroupId are skipped, so groups with IDs 3, null and 7 give a
                // groupList of [3, 7].
                foreach (Group g in currentUser.Groups)
                {
                    if (g.GroupId != null)
                        groupList.Add((int)g.GroupId);
                }
            }

            string templateTypeName = typeof(PrintingTemplateItem).FullName;
            // This runs before the try block, so a null search or ItemType throws a
            // NullReferenceException here and not the wrapped "Error loading print options"
            // exception.
            string itemTypeName = search.ItemType.FullName.ToString();
            try
            {
                ISettingsFileStore settingStore = _Container.Resolve<ISettingsFileStore>();

                string guid = Guid.NewGuid().ToString();

                List<DatabaseSettingFile> results = new List<DatabaseSettingFile>();

                // Filters the stored settings by the PrintingTemplateItem type name, the searched
                // item type, the user ID, the group IDs and the global flag.
                results = settingDatabase.GetItemNames(templateTypeName, itemTypeName, userID, groupList, includeGlobal);

                foreach (DatabaseSettingFile ds in results)
                {
                    ExportDatabaseSetting setting = new ExportDatabaseSetting();
                    setting.DatabaseID = ds.DatabaseID;
                    setting.Name = ds.Name;


                    // Every listed template is marked Advanced, whatever was stored.
                    setting.ExportMappingType = ExportType.Advanced;
                    // GroupID is checked before UserID, so a record that has both is labelled as
                    // group-owned.
                    if (ds.GroupID != null)
                    {
                        if (list != null)
                        {
                            if (list.Count(n => n.SelectedType == DatabasesType.Group) > 0)
                            {
                                foreach (var group in list.Where(n => n.SelectedType == DatabasesType.Group))
                                {
                                    // If several list entries share the ID, the last one wins; a
                                    // group with ID 5 named "Sales" gives Owner "Group: Sales" and
                                    // OwnerID 5.
                                    if (group.ID == ds.GroupID)
                                    {
                                        setting.Owner = "Group: " + group.Name;
                                        setting.OwnerID = group.ID;
                                        setting.OwnershipLevel = SecurityLevel.Group;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (ds.UserID != null)
                        {
                            if (list != null)
                            {
                                if (list.Count(n => n.SelectedType == DatabasesType.User) > 0)
                                {
                                    foreach (var userItem in list.Where(n => n.SelectedType == DatabasesType.User))
                                    {
                                        if (userItem.ID == ds.UserID)
                                        {
                                            setting.Owner = "User: " + userItem.Name;
                                            setting.OwnerID = userItem.ID;
                                            setting.OwnershipLevel = SecurityLevel.User;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A record with neither a group nor a user ID is treated as global and
                            // gets no OwnerID.
                            setting.Owner = "Global";
                            setting.OwnerID = null;
                            setting.OwnershipLevel = SecurityLevel.Global;
                        }
                    }
                    returnList.Add(setting);
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept: the new exception does not carry the original as
                // InnerException, unlike the wrapper in RunPrint.
                throw new Exception("Error loading print options" + ": " + ex.Message);
            }
            return returnList;

        }

        /// <summary>
        /// Validates the request synchronously, then does the loading and printing asynchronously,
        /// so most failures reach the user as DisplayMessageEvent messages rather than as
        /// exceptions.
        /// </summary>
        public void RunPrint(RunPrintJob data)
        {
            if ((data == null) || (data.DatabaseID == null))
                throw new Exception("Unable to print because the print data is empty or NULL.");
            // A null or whitespace printer name is replaced with the default queue's name by
            // writing to the caller's RunPrintJob.
            if ((data.PrinterName == null) || (data.PrinterName.Trim() == ""))
                data.PrinterName = LocalPrintServer.GetDefaultPrintQueue().Name;

            // PrinterNames enumerates the print server's queues on every read, and List.Contains
            // compares names exactly, including case.
            if (!this.PrinterNames.Contains(data.PrinterName))
                throw new Exception("Specified printer does not exist or is inaccessible at this point.");

            BackgroundWorker worker; OpenStatusEvent sEvent;
            try
            {
                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;

                String processID = Guid.NewGuid().ToString();
                // processID links this status dialog to the StatusDialogCanceled event published
                // when the worker completes; the user cannot cancel it.
                sEvent = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Template", Title = "Loading Print Template" };
                // For a non-blocking request no dialog opens, but completion still publishes the
                // cancel event with the same JobGUID.
                if (data.BlockingRequest)
                    this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(sEvent);

                // These locals are captured by both worker lambdas: DoWork fills them on a
                // background thread and RunWorkerCompleted reads them afterwards.
                ISettingFileProvider settingDatabase = _Container.Resolve<ISettingFileProvider>();
                DatabaseSettingFile dbFile = null;
                PrintingTemplateItem templateItem = null;
                List<CustomTranslation> transList = new List<CustomTranslation>();
                PrintObject export = new PrintObject();
                string err = "";
                worker.DoWork += (s, args) =>
                {
                    try
                    {
                        // The cast is safe because a null DatabaseID was rejected above; a missing
                        // record makes dbFile.XML throw, and that message ends up in err.
                        dbFile = settingDatabase.GetItem((int)data.DatabaseID);
                        // Null XML leaves templateItem null, which the completion handler reports
                        // as "Unable to load print template", although translations are still
                        // loaded.
                        if (dbFile.XML != null)
                        {

                            using (StringReader reader = new StringReader(dbFile.XML))
                            {
                                var returnItem = new XmlSerializer(typeof(PrintingTemplateItem));
                                templateItem = (PrintingTemplateItem)returnItem.Deserialize(reader);
                            }
                        }
                        // If deserialization throws, this line is skipped and transList stays
                        // empty.
                        transList = LoadScriptedTranslations();

                        System.Threading.Thread.Sleep(15);
                    }
                    catch (Exception ex)
                    {
                        // Errors are collected into err rather than rethrown, so the worker
                        // finishes normally and the completion handler decides what to show; an
                        // inner exception's message is added on a new line.
                        err += ex.Message;
                        if (ex.InnerException != null)
                            err += "\n" + ex.InnerException.Message;
                    }
                };
                worker.RunWorkerCompleted += (s, args) =>
                {
                    // The status dialog is closed first, whether the template loaded or not.
                    this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                    // This runs after RunPrint has returned, so the try/catch in RunPrint does not
                    // wrap it; the error is shown here. The message ends with whatever DoWork
                    // collected in err.
                    if (templateItem == null)
                    {
                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Print Error", MessageContents = "General print error: Unable to load print template. " + err });
                        return;
                    }

                    // These lines run outside the try below, so a null ItemType is not turned into
                    // a "Print Error" message.
                    templateItem.PrintDataTypeAssembly = data.ItemType.AssemblyQualifiedName;
                    templateItem.PrintDataTypeString = data.ItemType.ToString();

                    try
                    {
                        // PrintObjectType picks the PrintObject.Print overload, and ItemToPrint is
                        // cast to match it. A wrong type, such as a List<string> for ObjectList,
                        // throws InvalidCastException, which the catch below shows as a print
                        // error.
                        switch (data.PrintObjectType)
                        {
                            case PrintData.PrintTypes.DataTable:
                                {
                                    export.Print((DataTable)data.ItemToPrint, templateItem, data.PrinterName, templateItem.TitleFont, templateItem.RowFont, templateItem.HeaderFont, transList);
                                    break;
                                }
                            case PrintData.PrintTypes.Object:
                                {
                                    export.Print(data.ItemToPrint, templateItem, data.PrinterName, templateItem.TitleFont, templateItem.RowFont, templateItem.HeaderFont, transList);
                                    break;
                                }
                            case PrintData.PrintTypes.ObjectList:
                                {
                                    export.Print((List<object>)data.ItemToPrint, templateItem, data.PrinterName, data.ItemType, templateItem.TitleFont, templateItem.RowFont, templateItem.HeaderFont, transList);
                                    break;
                                }
                            // An unrecognised type prints nothing and shows no message.
                            default:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Print Error", MessageContents = "General print error: " + ex.Message });
                    }
                };
                // Starts the worker and returns immediately, so RunPrint returns before the
                // template is loaded or anything is printed.
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Covers only failures while setting up the worker, and keeps the original
                // exception as InnerException.
                throw new Exception("General print error" + ": " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the translations saved at global level, copied into a new list, or an empty list
        /// when the container or the settings store is unavailable.
        /// </summary>
        private List<CustomTranslation> LoadScriptedTranslations()
        {
            List<CustomTranslation> translations = new List<CustomTranslation>();
            if (_Container == null)
                return new List<CustomTranslation>();

            ISettingsFileStore settingStore = _Container.Resolve<ISettingsFileStore>();
            if (settingStore == null)
                return new List<CustomTranslation>();

            SettingFile search = new SettingFile();
            search.ObjectSubType = typeof(CustomTranslation).FullName;
            search.ObjectType = typeof(CustomTranslation).FullName;
            // Only global translations are searched; translations saved for a user or a group are
            // not included.
            search.UserLevel = SettingFile.SaveLevel.Global;
            List<CustomTranslation> results = settingStore.GetAll<CustomTranslation>(search);
            foreach (var scriptedTranslation in results)
            {
                translations.Add(scriptedTranslation);
            }
            return translations;
        }

        #endregion Public Overrides

        #region static methods & properties

        /// <summary>
        /// Builds a fresh list of queue names from a new PrintServer on every read, so a RunPrint
        /// call makes one full enumeration for its check.
        /// </summary>
        public List<string> PrinterNames
        {
            get
            {
                var pNames = new List<string>();
                PrintServer printServer = new PrintServer();
                foreach (var queue in printServer.GetPrintQueues())
                {
                    pNames.Add(queue.Name);
                }
                return pNames;
            }
        }

        /// <summary>
        /// RunPrint fills in the same queue name from LocalPrintServer directly when no printer is
        /// given.
        /// </summary>
        public string DefaultPrinterName
        {
            get
            {
                PrintQueue queue = LocalPrintServer.GetDefaultPrintQueue();
                return queue.Name;
            }
        }

        #endregion
    }
}
