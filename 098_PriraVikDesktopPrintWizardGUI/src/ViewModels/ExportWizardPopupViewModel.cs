/*
 * Drives a popup that lists saved print templates for the print data supplied by a caller, and
 * prints that data with a chosen template to a chosen printer. When WindowState becomes Open, a
 * short background wait is followed by building DatabaseSaveLevels and selecting the first level.
 * Setting SelectedList calls LoadSavedExports, which fetches template names on a background worker
 * and fills Items. Create, edit and clone open an EditMappingPopupViewModel through
 * OpenPopupWindow, and an ExportSavedEvent reloads the list. Run loads the template XML and user
 * translations off the UI thread and prints in the completion handler according to
 * PrintObjectType. PrintData must be set before the list loads or a print runs, because both read
 * its ItemType.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.Logging.Helpers;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Printing;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.PrintWizard.GUI.Models;
using PriraVik.Desktop.PrintWizard.GUI.ViewModels.Events;
using PriraVik.Desktop.PrintWizard.GUI.Views;
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Printing;
using System.Windows.Input;
using System.Xml.Serialization;

namespace PriraVik.Desktop.PrintWizard.GUI.ViewModels
{
    public class ExportWizardPopupViewModel : PopupViewModelBase, IExportWizardPopupViewModel
    {
        #region "variable decliration"

        /// <summary>
        /// Event hub for status dialogs, messages, popup opening and the save notification this
        /// view model listens to.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Unity container that supplies setting providers, the current IUser and the edit popup
        /// view models on demand.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ISettingsFileStore _SettingsStore;
        private RelayCommand _RunCommand;
        private string _ProcessingJOBID;
        private RelayCommand _CreateNewCommand;
        /// <summary>
        /// Save levels built by PopulateUserGroupList; the first entry becomes SelectedList
        /// whenever the list is rebuilt and is not empty.
        /// </summary>
        private ObservableCollection<DatabaseType> _DatabaseSaveLevels;
        private DatabaseType _SelectedSaveLevel;
        /// <summary>
        /// Backing field for the save level whose DatabasesType decides the search scope in
        /// LoadSavedExports; it is also handed to every edit popup.
        /// </summary>
        private DatabaseType _SelectedList;
        private RelayCommand _DeleteIntegrationCommand;
        private RelayCommand _EditIntegrationCommand;
        private RelayCommand _CloneCommand;
        private ObservableCollection<DatabaseSettingFile> _Items;
        private string _ConcatenatedColumn = "~ Concatenated Field ~";
        private string _FillerColumn = "~ Filler Field ~";
        private string _SelectColumn = "~ Select Field ~";
        /// <summary>
        /// Data to be printed, supplied by the caller. Run checks it for null, while
        /// LoadSavedExports dereferences its ItemType directly.
        /// </summary>
        private PrintData _PrintData = null;
        /// <summary>
        /// Name of the print queue passed to each PrintObject.Print call in Run.
        /// </summary>
        private string _SelectedPrinter;
        private ObservableCollection<string> _Printers;

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Copied into the edit popup by the create and edit commands.
        /// </summary>
        public bool GenerateColumns { get; set; }
        /// <summary>
        /// Extra fields passed on to the edit popup by the create and edit commands.
        /// </summary>
        public List<PriraVik.Client.Infrastructure.Events.AdditionalExportField> AdditionalFields { get; set; }        
        #endregion "Public Properties"

        #region "Constructor"
        /// <summary>
        /// The base constructor receives the popup title, module name, start screen and initial
        /// window state. Everything else here wires events and fills the printer list before the
        /// window opens.
        /// </summary>
        public ExportWizardPopupViewModel(IExportWizardPopupView view, IEventAggregator eventaggregator,
                                      IUnityContainer container, ILogger logger,
                                      IUserSecurityPermissions securityRegistry)
            : base(view, container, "Print Wizard", "Print Wizard GUI", "ExportWizardStartScreen", PopupWindowState.Normal)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Publishes QuickLinksClosed with the same name that is used as this popup's title.
            this._EventAggregator.GetEvent<QuickLinksClosed>().Publish("Print Wizard");
            this._SettingsStore = _Container.Resolve<ISettingsFileStore>();
            // Listens to its own property changes so that the WindowState transition to Open can
            // start the save-level and template load.
            this.PropertyChanged += new PropertyChangedEventHandler(IntegrationMainPopupViewModel_PropertyChanged);
            // Any saved template, whatever string the event carries, triggers a full reload of
            // Items.
            this._EventAggregator.GetEvent<ExportSavedEvent>().Subscribe(LoadSavedItem);
            this.Printers = new ObservableCollection<string>();
            try
            {
                // A PrintServer built with no arguments refers to the local print server, and each
                // queue name it lists becomes a choice in Printers.
                PrintServer myPrintServer = new PrintServer();
                foreach (PrintQueue pq in myPrintServer.GetPrintQueues())
                {
                    this.Printers.Add(pq.Name);
                }
              
                // Preselects the machine's default queue. If enumeration or this lookup throws,
                // the catch below leaves Printers with whatever names were already added and
                // SelectedPrinter unset.
                this.SelectedPrinter = LocalPrintServer.GetDefaultPrintQueue().Name;
               

            }
            catch (Exception)
            {
                
            }       
            
        }

        /// <summary>
        /// Handler for ExportSavedEvent. The published string is not inspected.
        /// </summary>
        private void LoadSavedItem(string s)
        {
            LoadSavedExports();
        }
          

        /// <summary>
        /// Created lazily on first access and then reused. It acts only when the parameter is a
        /// DatabaseSettingFile with a DatabaseID, and other parameters do nothing. CanExecute
        /// always returns true.
        /// </summary>
        public ICommand RunCommand
        {
            get
            {
                if (this._RunCommand == null)
                {
                    this._RunCommand = new RelayCommand((param) =>
                    {
                        if (param is DatabaseSettingFile)
                        {
                            DatabaseSettingFile item = ((DatabaseSettingFile)param);
                            if (item.DatabaseID != null)
                            {
                                this.Run(item.DatabaseID.Value);
                            }
                        }
                    },
                     (param) =>
                     {
                         return true;
                     });
                }
                return this._RunCommand;
            }
        }

        /// <summary>
        /// Plain get/set with no change notification, so bindings do not see updates to it.
        /// </summary>
        public string ProcessingJOBID
        {
            get
            {
                return _ProcessingJOBID;
            }

            set
            {
                _ProcessingJOBID = value;
            }
        }


        /// <summary>
        /// The setup runs on the calling thread: it opens the status dialog, resolves the provider
        /// and starts the worker, then returns. DoWork loads and deserializes the template and
        /// reads translations. The completion handler closes the dialog and prints on the thread
        /// that started the worker. The outer catch only sees setup failures such as a null
        /// PrintData, because failures inside the worker are reported by the handlers.
        /// </summary>
        private void Run(int id)
        {
            try
            {
                if(PrintData == null)
                {
                    // The throw is caught by the outer catch in this method and shown as "General
                    // Error: " followed by this text, so no worker is started.
                    throw new Exception("Unable to print because the print data is empty or NULL.");
                }

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;

                // The same GUID is sent with StatusDialogOpen and later with StatusDialogCanceled,
                // so the matching dialog closes.
                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent statusEvent = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Template",
                    Title = "Loading Print Template",
                };
                this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);

                // The provider is resolved here on the calling thread and then used inside DoWork.
                ISettingFileProvider SettingDatabase = this._Container.Resolve<ISettingFileProvider>();
                // These locals are captured by both lambdas. DoWork writes them and the completion
                // handler reads them after DoWork has finished.
                DatabaseSettingFile item = null;
                PrintingTemplateItem template = null;
                List<CustomTranslation> script = new List<CustomTranslation>();
                PrintObject export = new PrintObject();

                // Collects failure text from DoWork. For example, an exception "A" whose inner
                // exception is "B" gives "A\nB", which is appended to the error shown when no
                // template loaded.
                string err = "";

                worker.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    try
                    {
                        item = SettingDatabase.GetItem(id);
                      

                        // When the stored item has no XML, template stays null and the completion
                        // handler reports the load error.
                        if (item.XML != null)
                        {
                            using (StringReader s1 = new StringReader(item.XML))
                            {
                                XmlSerializer deserializer = new XmlSerializer(typeof(PrintingTemplateItem));
                                // The stored XML is expected to be a serialized
                                // PrintingTemplateItem. A mismatch throws, and the message lands
                                // in err.
                                template = (PrintingTemplateItem)deserializer.Deserialize(s1);
                            }
                        }
                        // Translations are loaded in the same background step, so they are ready
                        // before printing begins.
                        script = this.LoadScriptedTranslations();
                        System.Threading.Thread.Sleep(15);
                    }

                    catch (Exception ex)
                    {

                        err += ex.Message;
                        if (ex.InnerException != null)
                        {
                            err += "\n" + ex.InnerException.Message;
                        }
                    }
                });
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    // The status dialog is closed before any outcome is reported, including
                    // failure.
                    this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(
                                       new StatusCancel()
                                       {
                                           JobGUID = processID
                                       });
                    if (template == null)
                    {
                        // This runs inside RunWorkerCompleted, after Run has returned, so the
                        // error is shown here. The text in err is the only detail of why the
                        // load failed.
                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message()
                        {
                            Title = "Print Error",
                            MessageContents = "General Error: Unable to load print template. " + err
                        });
                        return;
                    }
                    // Stamps the template with the assembly-qualified name and display name of the
                    // data's item type before it is handed to the printer.
                    template.PrintDataTypeAssembly = this._PrintData.ItemType.AssemblyQualifiedName;
                    template.PrintDataTypeString = this._PrintData.ItemType.ToString();
                    try
                    {
                        // Chooses the Print overload by data shape. A PrintObjectType outside
                        // these three cases prints nothing and shows no message.
                        switch (this._PrintData.PrintObjectType)
                        {
                            case PrintData.PrintTypes.DataTable:
                                // ItemToPrint is cast to DataTable. A cast or print failure is
                                // caught below and shown as a "Print Error" message.
                                export.Print((DataTable)PrintData.ItemToPrint, template, SelectedPrinter, template.TitleFont, template.RowFont, template.HeaderFont,script);
                                break;
                            case PrintData.PrintTypes.Object:
                                export.Print(PrintData.ItemToPrint, template, SelectedPrinter, template.TitleFont, template.RowFont, template.HeaderFont, script);
                                break;
                            case PrintData.PrintTypes.ObjectList:
                                // The list overload also receives ItemType, along with the list
                                // cast to List<object>.
                                export.Print((List<object>)PrintData.ItemToPrint, template,SelectedPrinter, _PrintData.ItemType, template.TitleFont, template.RowFont, template.HeaderFont, script);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Print Error", MessageContents = "General Error: " + ex.Message });
                    }
                });

                // Starts the background load and returns at once; printing happens later in the
                // completion handler.
                worker.RunWorkerAsync();
            }
            catch (Exception ee)
            {
                Message m = new Message()
                {
                    Title = "Print Error",
                    MessageContents = "General Error: " + ee.Message
                };
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        /// <summary>
        /// Returns the user-level CustomTranslation settings copied into a new list. A missing
        /// container or setting store yields an empty list instead of an exception.
        /// </summary>
        private List<CustomTranslation> LoadScriptedTranslations()
        {
            List<CustomTranslation> retval = new List<CustomTranslation>();
            if (this._Container == null)
            {
                return new List<CustomTranslation>();
            }

            ISettingsFileStore settingstore = this._Container.Resolve<ISettingsFileStore>();

            if (settingstore == null)
            {
                return new List<CustomTranslation>();
            }
            // Builds a query object. Type and subtype are both the CustomTranslation full name,
            // and only the User save level is requested.
            SettingFile t = new SettingFile();
            t.ObjectSubType = typeof(CustomTranslation).FullName;
            t.ObjectType = typeof(CustomTranslation).FullName;
            t.UserLevel = SettingFile.SaveLevel.User;
            // The store returns the typed settings that match the query, and each one is copied
            // into retval.
            List<CustomTranslation> t1 = settingstore.GetAll<CustomTranslation>(t);
            foreach (CustomTranslation f in t1)
            {
                retval.Add(f);
            }
            return retval;
        }


        /// <summary>
        /// Opening the window reloads the user and group list. The 200 ms
        /// background wait only keeps the "Loading Users" dialog up before PopulateUserGroupList
        /// runs on the completion thread.
        /// </summary>
        private void IntegrationMainPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The reload runs on every change to Open, so reopening the window repeats it. Other
            // property notifications from this class's own setters pass through unchanged.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Open)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;

                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent statusEvent = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Users",
                    Title = "Loading User and Groups",
                };
                this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);
                worker.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    System.Threading.Thread.Sleep(200);
                });
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(
                       new StatusCancel()
                       {
                           JobGUID = processID
                       });
                    // Rebuilding the save levels sets SelectedList, whose setter then loads the
                    // templates, so the user and template loads run in sequence.
                    this.PopulateUserGroupList();
                });
                worker.RunWorkerAsync();
            }
        }

        #endregion "Constructor"

        #region "Detail Properties"

        #region "Create New Item"

        /// <summary>
        /// Opens the editor for a new template: a null DatabaseID marks it as new. It passes the
        /// same PrintData, fields and save level that edit uses.
        /// </summary>
        public ICommand CreateNewCommand
        {
            get
            {
                if (this._CreateNewCommand == null)
                {
                    this._CreateNewCommand = new RelayCommand((param) =>
                    {
                        EditMappingPopupViewModel item = this._Container.Resolve<EditMappingPopupViewModel>();
                        item.AdditionalFields = this.AdditionalFields;
                        item.GenerateColumns = GenerateColumns;
                        item.PrintData = _PrintData;
                        item.DatabaseID = null;
                        item.SelectedList = this._SelectedList;
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(item);
                    },
                     (param) =>
                     {
                         return true;
                     });
                }
                return this._CreateNewCommand;
            }
        }

        private void IntegrationCreated(int id)
        {
           
            this.LoadSavedExports();
        }

        #endregion

        /// <summary>
        /// Rebuilds the save levels, which reselects the first level and reloads Items through the
        /// SelectedList setter.
        /// </summary>
        public void Clear()
        {
            this.PopulateUserGroupList();
        }

        /// <summary>
        /// Replacing the collection raises a change notification so the level picker rebinds.
        /// </summary>
        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get
            {
                return this._DatabaseSaveLevels;
            }
            set
            {
                this._DatabaseSaveLevels = value;
                this.OnPropertyChanged("DatabaseSaveLevels");
            }
        }

        public DatabaseType SelectedSaveLevel
        {
            get
            {
                return this._SelectedSaveLevel;
            }
            set
            {
                this._SelectedSaveLevel = value;
                this.OnPropertyChanged("SelectedSaveLevel");
            }
        }

        /// <summary>
        /// Every assignment reloads Items, even when the same level is set again.
        /// </summary>
        public DatabaseType SelectedList
        {
            get
            {
                return this._SelectedList;
            }
            set
            {
                this._SelectedList = value;
                this.OnPropertyChanged("SelectedList");
                this.LoadSavedExports();
            }
        }

        /// <summary>
        /// With no user given, null is passed to DatabaseSecurity. When the result is null or
        /// empty, SelectedList keeps its old value and no reload happens.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            this.DatabaseSaveLevels = DatabaseSecurity.PopulateUserGroupList(this._Container, u);
            if (this.DatabaseSaveLevels != null && this.DatabaseSaveLevels.Count > 0)
            {
                this.SelectedList = this.DatabaseSaveLevels[0];
            }
        }


        /// <summary>
        /// Clears Items at once, derives the search scope from the selected level and the current
        /// IUser, and fetches matching template names on a background worker. Results are appended
        /// in the completion handler under a status dialog. Nothing is loaded while SelectedList is
        /// null.
        /// </summary>
        private void LoadSavedExports()
        {
            try
            {
                // The collection is created only once; after that the same instance is cleared and
                // refilled, so bindings keep their reference.
                if (this.Items == null)
                {
                    this.Items = new ObservableCollection<DatabaseSettingFile>();
                }
                this.Items.Clear();
                ISettingFileProvider SettingDatabase = this._Container.Resolve<ISettingFileProvider>();

                // The current user supplies the UserId and group IDs for the scoped searches
                // below.
                IUser u = this._Container.Resolve<IUser>();

                if (this.SelectedList != null)
                {
                    int? UserID = null;
                    List<int> Groups = new List<int>();
                    UserID = null;
                    bool Global = false;
                    if (this.SelectedList != null)
                    {
                        // Maps the level to search filters. For example, with user 7 in groups
                        // with IDs 3 and null: Global gives Global=true with no user or groups.
                        // GlobalUserGroup gives Global=true, UserID=7 and Groups [3]. Group gives
                        // Groups [3] only. User gives UserID=7 only.
                        switch (this.SelectedList.SelectedType)
                        {
                            case DatabasesType.Global:
                                Global = true;
                                break;
                            case DatabasesType.GlobalUserGroup:
                                Global = true;
                                UserID = u.UserId;

                                if (u.Groups != null)
                                {
                                    foreach (Group g in u.Groups)
                                    {
                                        // Groups without an ID are skipped, so they never add to
                                        // the filter.
                                        if (g.GroupId != null)
                                        {
                                            Groups.Add(g.GroupId.Value);
                                        }
                                    }
                                }
                                break;
                            case DatabasesType.Group:
                                Global = false;
                                UserID = null;
                                if (u.Groups != null)
                                {
                                    foreach (Group g in u.Groups)
                                    {
                                        if (g.GroupId != null)
                                        {
                                            Groups.Add(g.GroupId.Value);
                                        }
                                    }
                                }
                                break;
                            case DatabasesType.User:
                                Global = false;
                                UserID = u.UserId;
                                Groups = new List<int>();
                                break;
                        }


                        string settingType = typeof(PrintingTemplateItem).FullName;
                        string subType = this._PrintData.ItemType.FullName;
                        BackgroundWorker workers = new BackgroundWorker();
                        workers.WorkerReportsProgress = true;
                        workers.WorkerSupportsCancellation = true;

                        GetSavedSettingsFiles find = new GetSavedSettingsFiles();
                        find.Groups = Groups;
                        find.SearchGlobal = Global;
                        find.SearchLocal = true;
                        find.SettingSubType = null;
                        find.SettingType = typeof(PrintingTemplateItem).FullName;
                        find.UserID = UserID;

                        ISettingsFileStore SettingStore = this.Container.Resolve<ISettingsFileStore>();

                        string processID = Guid.NewGuid().ToString();
                        OpenStatusEvent statusEvent = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Loading Print Items",
                            Title = "Loading Print Items",
                        };
                        this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);

                        // The subtype filter is the full name of PrintData's item type, so only
                        // templates saved for that data type are listed. A null PrintData throws
                        // here and is reported by the catch below.
                        string settingTypes = typeof(PrintingTemplateItem).FullName;
                        string subTypes =this._PrintData.ItemType.FullName.ToString();
                        List<DatabaseSettingFile> itemz = new List<DatabaseSettingFile>();

                        workers.DoWork += new DoWorkEventHandler((s, args) =>
                        {
                            // Runs on the worker thread and replaces itemz with the provider's
                            // result. An exception here goes to the completion args rather than to
                            // the catch below, and itemz then stays as the initial empty list.
                            itemz = SettingDatabase.GetItemNames(settingTypes, subTypes, UserID, Groups, Global);
                        });
                        // Appends results on the thread that started the worker, so the bound
                        // ObservableCollection is updated from that thread.
                        workers.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                        {
                            this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(
                               new StatusCancel()
                               {
                                   JobGUID = processID
                               }); 
                            foreach (DatabaseSettingFile f in itemz)
                            {
                                this.Items.Add(f);
                            }
                        });
                        workers.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Message m = new Message()
                {
                    Title = "Error",
                    MessageContents = ex.Message
                };
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }


        /// <summary>
        /// Acts only on a DatabaseSettingFile with an ID. The item is removed through
        /// ISettingFileProvider on a background worker, and the list is reloaded after the delete
        /// finishes, so Items reflects the removal.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (this._DeleteIntegrationCommand == null)
                {
                    this._DeleteIntegrationCommand = new RelayCommand((param) =>
                    {
                        if (param is DatabaseSettingFile)
                        {
                            DatabaseSettingFile item = ((DatabaseSettingFile)param);
                            if (item.DatabaseID != null)
                            {
                                DialogBox f = new DialogBox()
                                {
                                    Title = "Delete?",
                                    Message = "Do you wish to delete the print mapping?"
                                };

                                ISettingFileProvider settingDatabase =this._Container.Resolve<ISettingFileProvider>();

                                f.Buttons.Yes = true;
                                f.Buttons.No = true;

                                BackgroundWorker worker = new BackgroundWorker();

                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;
                                worker.DoWork += new DoWorkEventHandler((s, args) =>
                                {
                                    // item.DatabaseID was checked for null above, so Value is safe
                                    // to read here.
                                    settingDatabase.Delete(item.DatabaseID.Value);
                                });
                                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                                {
                                    this.LoadSavedExports();
                                });
                                
                                worker.RunWorkerAsync();
                            }
                        }
                    },
                     (param) =>
                     {
                         return true;
                     });
                }
                return this._DeleteIntegrationCommand;
            }
        }

        /// <summary>
        /// Deletes by id through IDataSourceSettingFileProvider under its own status dialog, then
        /// closes the dialog and reloads Items. The catch only reports setup failures; errors
        /// inside DoWork reach the completion args.
        /// </summary>
        private void DeleteIntegration(int id)
        {
            try
            {
                IDataSourceSettingFileProvider database = this._Container.Resolve<IDataSourceSettingFileProvider>();

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;

                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent statusEvent = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Deleting",
                    Title = "Deleting Print Item",
                };
                this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);

                worker.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    database.Delete(id);
                });
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(
                        new StatusCancel()
                        {
                            JobGUID = processID
                        });
                    this.LoadSavedExports(); 
                });
               
                worker.RunWorkerAsync();
            }
            catch (Exception e1)
            {
                Message m = new Message()
                {
                    Title = "Delete Error",
                    MessageContents = "Error deleting Print Item:\n" + e1.Message.ToString()
                };
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        /// <summary>
        /// Opens the editor on an existing template with Clone false and the item's ID. It passes
        /// the same fields, column setting, print data and save level as create.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (this._EditIntegrationCommand == null)
                {
                    this._EditIntegrationCommand = new RelayCommand((param) =>
                    {
                        if (param is DatabaseSettingFile)
                        {
                            DatabaseSettingFile item = ((DatabaseSettingFile)param);
                            if (item.DatabaseID != null)
                            {
                                EditMappingPopupViewModel integration = this._Container.Resolve<EditMappingPopupViewModel>();
                                integration.AdditionalFields = this.AdditionalFields;
                                integration.GenerateColumns = GenerateColumns;
                                integration.PrintData = this.PrintData;
                                integration.Clone = false;
                                integration.DatabaseID = item.DatabaseID.Value;
                                integration.SelectedList = this._SelectedList;
                                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(integration);
                            }
                        }
                    },
                      (param) =>
                      {
                          return true;
                      });
                }
                return this._EditIntegrationCommand;
            }
        }
        /// <summary>
        /// Opens the editor on an existing template with Clone true. Unlike edit, it does not pass
        /// AdditionalFields or GenerateColumns.
        /// </summary>
        public ICommand CloneCommand
        {
            get
            {
                if (this._CloneCommand == null)
                {
                    this._CloneCommand = new RelayCommand((param) =>
                    {
                        if (param is DatabaseSettingFile)
                        {
                            DatabaseSettingFile item = ((DatabaseSettingFile)param);
                            if (item.DatabaseID != null)
                            {
                                EditMappingPopupViewModel integration = this._Container.Resolve<EditMappingPopupViewModel>();
                                integration.PrintData = this.PrintData;
                                integration.Clone = true;
                                integration.DatabaseID = item.DatabaseID.Value;
                                integration.SelectedList = this._SelectedList;
                                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(integration);
                            }
                        }
                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return this._CloneCommand;
            }
        }

        #endregion



        /// <summary>
        /// LoadSavedExports assigns this only when it is null and otherwise clears and refills the
        /// existing collection.
        /// </summary>
        public ObservableCollection<DatabaseSettingFile> Items
        {
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
                this.OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Setting it raises a change notification only and does not reload the template list, so
        /// it has to be set before the window opens or a level is selected.
        /// </summary>
        public PrintData PrintData
        {
            get
            {
                return _PrintData;
            }

            set
            {
                _PrintData = value;
                OnPropertyChanged("PrintData");
            }
        }

        /// <summary>
        /// Preset to the default queue by the constructor and read again each time a print
        /// completes.
        /// </summary>
        public string SelectedPrinter
        {
            get
            {
                return _SelectedPrinter;
            }

            set
            {
                _SelectedPrinter = value;
                OnPropertyChanged("SelectedPrinter");
            }
        }

        /// <summary>
        /// Filled once by the constructor from the local print server's queues.
        /// </summary>
        public ObservableCollection<string> Printers
        {
            get
            {
                return _Printers;
            }

            set
            {
                _Printers = value;
                OnPropertyChanged("Printers");
            }
        }
    }
}
