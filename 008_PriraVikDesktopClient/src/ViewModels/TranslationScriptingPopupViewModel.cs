/*
 * Drives a popup for writing, building and storing C# translation scripts, which are kept as
 * CustomTranslation entries in the settings store. The constructor starts a background load of the
 * stored entries into Scripts and resets the editor fields. Edit and Clone copy a chosen entry
 * into those fields, Compile passes them to CSharpTranslationScripting, and Save compiles,
 * validates, writes a CustomTranslation through ISettingsFileStore and reloads the list. The
 * shared state is the editor text, ScriptID, ScriptName and the private database ID, which Clear
 * resets and Edit fills. Outcomes and errors are reported as DisplayMessageEvent messages, and
 * changes are announced through TranslationScriptsChanged events.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using PriraVik.DataHelper.Translation;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class TranslationScriptingPopupViewModel : PopupViewModelBase, ITranslationScriptingPopupViewModel
    {
        // Private Fields
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Database ID of the entry being edited. Edit copies it from the chosen SettingFile, Clear
        /// and Clone set it to null, and Save hands it to SaveFileSettings.DatabaseID.
        /// </summary>
        private int? _DatabaseID;
        private ISettingsFileStore _SettingsStore = null;
        /// <summary>
        /// Backing list for Scripts. LoadItems creates it on first use and refills it when each
        /// background load completes.
        /// </summary>
        private ObservableCollection<SettingFile> _SavedSearches = null;
        private Type _ObjecType = null;
        private string _ScriptName = null;
        private string _ScriptID = null;
        private string _ModifyObjectScript = null;
        private string _UsingStatements = null;
        private string _HelperMethods = null;
        private RelayCommand _EditCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _ComplieCommand;
        private bool _FocusName;
        private bool _InstalledScripts = false;
        private bool _CreateScript = false;
        /// <summary>
        /// True from the start of LoadItems until its worker completes, or until setting up the
        /// worker throws.
        /// </summary>
        private bool loading = false;
        private RelayCommand _CreateNewCommand;
        private RelayCommand _CloneCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Backing value for Update. It is false only after Edit loads a stored script, and true
        /// after Clear and Clone.
        /// </summary>
        private bool _Update;
        private bool _FocusNameSpace;

        /// <summary>
        /// Initializes a new instance of the TranslationScriptingPopupViewModel class.
        /// </summary>
        /// <param name="view">The translation scripting popup view.</param>
        /// <param name="eventaggregator">The application event aggregator.</param>
        /// <param name="container">The application dependency injection container. </param>
        /// <param name="logger">The application logger.</param>
        public TranslationScriptingPopupViewModel(ITranslationScriptingPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Scripted Translation", "Shell", "ModifyScriptedTranslation", PopupWindowState.Minimize)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The store is resolved once here and used by Edit, Clone and Delete; Save resolves
            // ISettingsFileStore again from the container.
            _SettingsStore = _Container.Resolve<ISettingsFileStore>();
            // LoadItems only starts a background load and returns, so Clear runs before the list
            // is filled and sets the editor to its defaults, including a fresh ScriptID.
            this.LoadItems();
            Clear();


        }


        public void LoadScript(string scriptID)
        {
        }


       


        /// <summary>
        /// List of available scripts.
        /// </summary>
        public ObservableCollection<SettingFile> Scripts
        {
            get { return _SavedSearches; }
            set { _SavedSearches = value; OnPropertyChanged("Scripts"); }
        }


        /// <summary>
        /// Loads the available translation scripts.
        /// </summary>
        private void LoadItems()
        {
            loading = true;
            try
            {
                // Scripts is created only once, so bound views keep the same collection instance
                // across reloads.
                if (Scripts == null)
                    Scripts = new ObservableCollection<SettingFile>();

                Scripts.Clear();

                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;

                // The same GUID is sent on the StatusDialogCanceled event at completion, which
                // ties the close to this status dialog.
                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent oe = new OpenStatusEvent();
                oe.AllowCancel = false;
                oe.JobGUID = processID;
                oe.Message = "Loading Scripts";
                oe.Title = "Loading Scripts";
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(oe);

                // Starts as an empty list and is replaced by the worker. If GetFiles throws, it
                // stays empty and the completion handler adds nothing.
                List<SettingFile> items=new List<SettingFile>();
                bw.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                {
                    bool loadFromFile= true;
                    int? databaseid =null;
                    SettingsLoadLevel level = SettingsLoadLevel.Any;
                    items = GetSettingsFile.GetFiles(_Container,typeof(CustomTranslation), typeof(CustomTranslation), true, loadFromFile, databaseid, level);
                    
                });
                // BackgroundWorker raises this on the synchronization context captured when
                // RunWorkerAsync was called, so Scripts is changed on that thread. It runs whether
                // DoWork finished or threw, so the status dialog is closed in both cases.
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    // Cleared again so that the list holds only the results of this load.
                    Scripts.Clear();
                    foreach (SettingFile hold in items)
                        Scripts.Add(hold);
                    loading = false;
                });
                bw.RunWorkerAsync();
            }
            catch (Exception)
            {
                // Only exceptions thrown while setting up and starting the worker land here.
                // Errors inside DoWork go to the completion handler instead.
                loading = false;
            }

        }

        /// <summary>
        /// This is assigned to the object from which the translation will be inserted.
        /// </summary>
        public Type ObjecType
        {
            get { return _ObjecType; }
            set { _ObjecType = value; OnPropertyChanged("ObjecType"); }
        }



        /// <summary>
        /// The unique identifier for the name script.
        /// </summary>
        public string ScriptID
        {
            get { return _ScriptID; }
            set
            {
                _ScriptID = value;
                OnPropertyChanged("ScriptID");
            }
        }

        /// <summary>
        /// The name of the script.
        /// </summary>
        public string ScriptName
        {
            get { return _ScriptName; }
            set
            {
                _ScriptName = value;
                OnPropertyChanged("ScriptName");
            }
        }

     
        /// <summary>
        /// The script for modifying the object.
        /// </summary>
        public string ModifyObjectScript
        {
            get {  return _ModifyObjectScript; }
            set
            {
                _ModifyObjectScript = value;
                OnPropertyChanged("ModifyObjectScript");
            }
        }

        /// <summary>
        /// Using statement information.
        /// </summary>
        public string UsingStatements
        {
            get { return _UsingStatements; }
            set
            {
                _UsingStatements = value;
                OnPropertyChanged("UsingStatements");
            }
        }
               
        /// <summary>
        /// Helper methods..
        /// </summary>
        public string HelperMethods
        {
            get { return _HelperMethods; }
            set
            {
                _HelperMethods = value;
                OnPropertyChanged("HelperMethods");
            }
        }

        /// <summary>
        /// Edits the selected script.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    // Created on first access and cached, so every binding gets the same command;
                    // the can-execute delegate returns true for any parameter.
                    _EditCommand = new RelayCommand(
                        param =>
                        {
                            // Any parameter that is not a SettingFile is ignored without a
                            // message.
                            if (param is SettingFile)
                            {
                                SettingFile it = (SettingFile)param;
                                try
                                {
                                    SettingFile ss = (SettingFile)param;
                                    // The store result is checked for null before the cast. A null
                                    // result shows a template error and leaves the editor
                                    // unchanged.
                                    object o = _SettingsStore.Get<CustomTranslation>(it);
                                    if (o == null)
                                    {
                                        Message me1 = new Message();
                                        me1.MessageContents = "Error loading C#  template, please verify the settings store is working.";
                                        me1.Title = "Error loading template.";
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(me1);
                                        return;
                                    }

                                    CustomTranslation settings = (CustomTranslation)o;


                                    // Clear runs first so no text from the previous script
                                    // survives. Every field it reset is then overwritten from the
                                    // stored entry, keeping its UniqueID and database ID, so a
                                    // later Save passes the same identity.
                                    Clear();
                                    _DatabaseID = it.DatabaseID;
                                    this.ModifyObjectScript = settings.ManipulateMethod;
                                    this.UsingStatements = settings.NameSpaces;
                                    this.HelperMethods = settings.HelperMethods;
                                    this.ScriptID = settings.UniqueID;
                                    this.ScriptName = settings.Name;
                                    // Update is false only on this path; Clone and Clear set it
                                    // true.
                                    Update = false;
                                    // CreateScript and InstalledScripts are set as an opposite
                                    // pair to switch the view from the list to the editor.
                                    CreateScript = true;
                                    InstalledScripts = false;
                                    FocusName = true;
                                    FocusNameSpace = true;


                                }
                                catch (Exception err)
                                {
                                    Message me = new Message();
                                    me.Title = "Error Editing Script";
                                    me.MessageContents = "Error" + err.Message.ToString();
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(me);
                                }
                            }
                        },
                    param => true
                    );
                }
                return _EditCommand;
            }
        }

        /// <summary>
        /// Deletes the selected script.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            if (param is SettingFile)
                            {
                                SettingFile settingFile = (SettingFile)param;
                                try
                                {
                                    PriraVik.Client.Infrastructure.Services.DialogBox db = new DialogBox();
                                    db.Title = "Delete?";
                                    db.Message = "Do you wish to delete the `" + settingFile.Name + "` ?"; ;
                                    db.Buttons.Yes = true;
                                    db.Buttons.No = true;

                                    // Starts as Canceled, so nothing is deleted unless the dialog
                                    // service returns Yes. This includes the case where showing
                                    // the dialog throws inside DoWork.
                                    DialogBoxStatus status = DialogBoxStatus.Canceled;

                                    BackgroundWorker bw = new BackgroundWorker();
                                    bw.WorkerReportsProgress = true;
                                    bw.WorkerSupportsCancellation = false;
                                    // The dialog is shown through DialogBoxService inside the
                                    // worker. Its answer is stored in the captured status, which
                                    // the completion handler reads afterwards.
                                    bw.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                                    {
                                        DialogBoxService _DSlogboxrv = _Container.Resolve<DialogBoxService>();
                                        status=_DSlogboxrv.Show(db);


                                    });
                                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                                    {
                                        if (status == DialogBoxStatus.Yes)
                                        {
                                            if (param != null && param is SettingFile)
                                            {
                                                SettingFile ss = (SettingFile)param;
                                                try
                                                {
                                                    // A failed delete is reported, but the list is still
                                                    // reloaded below and the change events are still
                                                    // published.
                                                    this._SettingsStore.Delete(ss);
                                                }
                                                catch (Exception deleteErr)
                                                {
                                                    Message deleteMsg = new Message();
                                                    deleteMsg.Title = "Delete Error";
                                                    deleteMsg.MessageContents = "Error deleting script: " + deleteErr.Message.ToString();
                                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(deleteMsg);
                                                }
                                                LoadItems();
                                            }
                                            // Two distinct event types share this name. This line
                                            // names the infrastructure one explicitly, while the
                                            // unqualified name on the next line resolves to the
                                            // class declared in this namespace, so subscribers of
                                            // either are told.
                                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.TranslationScriptsChanged>().Publish("Changed");
                                            _EventAggregator.GetEvent<TranslationScriptsChanged>().Publish("Changed");
                                        }
                                        
                                        
                                    });
                                    bw.RunWorkerAsync();

                                
                                }

                                    
                                catch (Exception err)
                                {
                                    // Reached only if building the dialog or starting the worker
                                    // throws. The list is reloaded before the error is shown.
                                    string s = "Error deleting script: " + err.Message.ToString();
                                    Message me = new Message();
                                    me.Title = "Delete Error";
                                    me.MessageContents = s;
                                    this.LoadItems();
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(me);
                                }
                            }
                        },
                        param => true
                    );
                }
                return _DeleteCommand;
            }
        }


        /// <summary>
        /// Runs the complier.
        /// </summary>
        private void ComplieScript()
        {
            try
            {
                CSharpTranslationScripting cs = new CSharpTranslationScripting();

                //Need for Windows taking you back to top 
                string T = this.UsingStatements.Replace("\n", "|").Replace("\r", "|");          
                // Every line break becomes a separator and empty pieces are dropped. For example,
                // "System\r\nSystem.Text\n" becomes "System||System.Text|" and splits into
                // "System" and "System.Text", one namespace per entry. If UsingStatements is null,
                // the Replace call throws and the catch below reports a build error.
                string[] lines = T.Split(new string[]{"|"}, StringSplitOptions.RemoveEmptyEntries);
                     

                // No extra reference types are passed to CreateScript; an empty array is sent.
                Type[] assemblys = new Type[] { };


                CustomTranslation custom = new CustomTranslation();
                // A blank name and ID are replaced by defaults on the view model itself, so these
                // values stay in the editor and are what a following Save uses.
                if (this.ScriptName == null || this.ScriptName.Trim() == "")
                    this.ScriptName = "My Translation";
                if (this.ScriptID == null || this.ScriptID.Trim() == "")
                    this.ScriptID = Guid.NewGuid().ToString().Replace("-", "");
                custom.Name = this.ScriptName;
                custom.UniqueID = this.ScriptID;
                // The version comes from a fresh CustomTranslation that carries only the name and
                // ID set above, and is passed to CreateScript as a string.
                Version vi = custom.GetNextVersion();
                // The class name is the script name without spaces followed by the ID without
                // hyphens. For example, name "My Translation" and ID "ab-12" give
                // "MyTranslationab12".
                string n = (this.ScriptName.Replace(" ", "")).Trim() + (this.ScriptID.Replace("-", "")).Trim();


                // Method bodies go through CleanEnding, so null editor text reaches CreateScript
                // as an empty string.
                CSharpTranslationScripting.CompileResults results = cs.CreateScript(n, this.ScriptID, "test", CleanEnding(this.ModifyObjectScript), assemblys, lines, CleanEnding(this.HelperMethods),vi.ToString());

                Message m = new Message();
                m.Title = "Success";
                // The reported class name is the one CreateScript returns in its results.
                m.MessageContents = "Building of modification class `" + results.ClassName + "` successful";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
            catch (Exception err)
            {
                // The message collects the whole exception chain through getExc before the syntax
                // hint is appended.
                string str = "Error building script:\n";
                getExc(err, ref str);              
                Message m = new Message();
                m.Title = "Build Error";
                m.MessageContents = str;
                m.MessageContents = m.MessageContents + "\n\nPlease ensure the syntax of your script is valid.\n";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }

        }

        /// <summary>
        /// Runs the complier.
        /// </summary>
        public ICommand CompileCommand
        {
            get
            {
                if (_ComplieCommand == null)
                {
                    // Compile only builds and reports the result; it does not store anything or
                    // refresh the list.
                    _ComplieCommand = new RelayCommand(
                        param =>
                        {
                            this.ComplieScript();
                            
                        },
                        param => true
                    );
                }
                return _ComplieCommand;
            }
        }

        private void getExc(Exception ex, ref string s)
        {
            if (ex != null) s = s + ex.Message + "\n";
            if (ex.InnerException != null) getExc(ex.InnerException, ref s);

        }
                
        /// <summary>
        /// The setter calls OnPropertyChanged on every assignment, without comparing against the
        /// old value.
        /// </summary>
        public bool FocusName
        {
            get { return _FocusName; }
            set { _FocusName = value; OnPropertyChanged("FocusName"); }
        }


        /// <summary>
        /// Indicates to the view to show create script.
        /// </summary>
        public bool CreateScript
        {
            // Set together with InstalledScripts to opposite values by Edit, Clone, CreateNew and
            // Save.
            get { return _CreateScript; }
            set { _CreateScript = value; OnPropertyChanged("CreateScript"); }
        }

        /// <summary>
        /// Indicates to the view to show list of installed scripts.
        /// </summary>
        public bool InstalledScripts
        {
            get { return _InstalledScripts; }
            set { _InstalledScripts = value; OnPropertyChanged("InstalledScripts"); }
        }

        public ICommand CreateNewCommand
        {
            get
            {
                if (_CreateNewCommand == null)
                {
                    _CreateNewCommand = new RelayCommand(
                        param =>
                        {
                            // Set false first so the bound value moves from false to true at the
                            // end, even if it was already true.
                            FocusName = false;
                            this.Clear();
                            CreateScript = true;
                            InstalledScripts = false;
                            FocusName = true;
                        },
                        param => true
                    );
                }
                return _CreateNewCommand;
            }
        }

       

        /// <summary>
        /// Clones the selected script.
        /// </summary>
        public ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                {
                    _CloneCommand = new RelayCommand(
                        param =>
                        {
                            if (param is SettingFile)
                            {
                                SettingFile it = (SettingFile)param;
                                try
                                {

                                   

                                    
                                    SettingFile ss = (SettingFile)param;
                                    // Loads the stored entry the same way as Edit; only the
                                    // identity fields and flags differ below.
                                    object o = _SettingsStore.Get<CustomTranslation>(it);
                                    if (o == null)
                                    {
                                        Message me1 = new Message();
                                        me1.MessageContents = "Error loading C#  template, please verify the settings store is working.";
                                        me1.Title = "Error loading template.";
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(me1);
                                        return;
                                    }

                                    CustomTranslation settings = (CustomTranslation)o;


                                    Clear();
                                    // The database ID is set to null, so Save passes none for the
                                    // copy.
                                    _DatabaseID = null;
                                    this.ModifyObjectScript = settings.ManipulateMethod;
                                    this.UsingStatements = settings.NameSpaces;
                                    this.HelperMethods = settings.HelperMethods;
                                    // The clone gets a new UniqueID, and the name is blanked so the
                                    // user must give a new one.
                                    this.ScriptID = Guid.NewGuid().ToString().Replace("-", "");
                                    this.ScriptName = "";
                                    // Update is true here, unlike Edit, and FocusNameSpace is left
                                    // false as Clear set it.
                                    Update = true;
                                    CreateScript = true;
                                    InstalledScripts = false;
                                    FocusName = true;


                                    
                                }
                                catch (Exception err)
                                {
                                    Message me = new Message();
                                    me.Title = "Error Editing Script";
                                    me.MessageContents = "Error" + err.Message.ToString();
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(me);
                                }
                            }
                        },
                        param => true
                    );
                }
                return _CloneCommand;
            }
        }

 

        /// <summary>
        /// Command to save the current script. 
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            this.Save();
                        },
                        param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Command to clear the current script. 
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            // Resets the editor fields only; the view flags CreateScript and
                            // InstalledScripts keep their current values.
                            this.Clear();
                        },
                        param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Not read elsewhere in this class. Edit sets it false; Clear and Clone set it true.
        /// </summary>
        public bool Update
        {
            get
            { return _Update; }
            set
            {
                _Update = value;
                OnPropertyChanged("Update");
            }
        }

        public bool FocusNameSpace
        {
            get { return _FocusNameSpace; }
            set { _FocusNameSpace = value; OnPropertyChanged("FocusNameSpace"); }
        }

        /// <summary>
        /// Restores the editor defaults used by the constructor, CreateNew, Clone, Edit and Save,
        /// and nulls the database ID so the editor no longer points at a stored entry.
        /// </summary>
        private void Clear()
        {
            this.ModifyObjectScript = "";
            // Default namespaces, one per line, in the form ComplieScript splits on line breaks.
            this.UsingStatements = ("System\nSystem.Text\nSystem.IO\nSystem.Data\nSystem.Xml\nSystem.Linq\nSystem.Reflection");
            this.HelperMethods = "";
            // A GUID with hyphens removed: 32 hexadecimal characters, the same format Clone and
            // ComplieScript generate.
            this.ScriptID = Guid.NewGuid().ToString().Replace("-", "");
            this.ScriptName = "";
            this.Update = true;
            FocusNameSpace = false;
            _DatabaseID = null;
        }

        private void Save()
        {
            try
            {


                // ComplieScript catches its own errors and only reports them, so a build failure
                // shows a Build Error message and the save still continues. It also fills a blank
                // name and ID with defaults before the checks below.
                ComplieScript();

                string msg = "";
                // Both checks run and their messages are joined, so an empty name and an empty
                // modify method give two lines in one message.
                if (this.ScriptName == null || this.ScriptName.Trim() == "")
                    msg = "Script name must be populated.\n";
                if (this.ModifyObjectScript == null || this.ModifyObjectScript.Trim() == "")
                    msg= msg + "The modify method cannot be empty.  Please populate the method.\n";
                

                if (msg.Length > 0)
                {
                    Message me1 = new Message();
                    me1.Title = "Error";
                    me1.MessageContents = msg;
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(me1);
                    // Returning here also skips the change events published at the end of the
                    // method.
                    return;
                }

                
                
                

                // Method text and namespaces are trimmed through CleanEnding; the name is stored
                // as typed.
                CustomTranslation settings = new CustomTranslation();

                settings.HelperMethods = CleanEnding(this.HelperMethods);
                settings.ManipulateMethod = CleanEnding(this.ModifyObjectScript);
                settings.Name = this.ScriptName;
                settings.NameSpaces = CleanEnding(this.UsingStatements);
                settings.UniqueID = ScriptID;

                // Resolved from the container on each save rather than taken from _SettingsStore.
                ISettingsFileStore SettingsStore = _Container.Resolve<ISettingsFileStore>();

                SaveFileSettings savefilesettings = new SaveFileSettings();
                savefilesettings.ItemToSave = settings;
                savefilesettings.Name = this.ScriptName;
                // Type and subtype are both the full name of CustomTranslation, the same type
                // LoadItems asks GetFiles for.
                savefilesettings.SettingSubType = typeof(CustomTranslation).FullName;
                savefilesettings.SettingType = typeof(CustomTranslation).FullName;
                savefilesettings.FileTypeAccessLevel = SettingFileType.Any;
                savefilesettings.UserOrGroupID = null;
                // Null after Clear or Clone; after Edit, the database ID of the source entry.
                savefilesettings.DatabaseID = _DatabaseID;
                SettingsStore.Save(savefilesettings);


                // Clear runs before the list reload, so the editor is reset even though the reload
                // finishes later in the background. The flags then switch the view back to the
                // list.
                this.Clear();
                this.LoadItems();
                InstalledScripts = true;
                CreateScript = false;

            }
            catch (Exception err)
            {
                string s = "Error saving script: " + err.Message.ToString();
                Message me = new Message();
                me.Title = "Save Error";
                me.MessageContents = s;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(me);
            }

            // These lines sit outside the try block. The events are published after a successful
            // save and after a save error, but not after a validation failure, which returns
            // earlier. The first line uses the class declared in this namespace, the second the
            // infrastructure type.
            _EventAggregator.GetEvent<TranslationScriptsChanged>().Publish("Changed");
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.TranslationScriptsChanged>().Publish("Changed");
            _EventAggregator.GetEvent<ReloadSavedTranslationsEvent>().Publish("changed");
        }

        /// <summary>
        /// Turns null into an empty string and strips leading and trailing whitespace, including
        /// line breaks, from the text.
        /// </summary>
        private string CleanEnding(string k)
        {
            if (k == null) return "";
            k = k.Trim();

            while (k.EndsWith("\r") || k.EndsWith("\n"))
                k = k.Substring(k.Length - 1).Trim();
            while (k.StartsWith("\r") || k.StartsWith("\n"))
                k = k.Substring(1).Trim();

            return k;
        }


    }

    public class ScriptingItem
    {
        
        public string Name
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public DateTime? CreateDate
        {
            get;
            set;
        }

        /// <summary>
        /// Starts with empty strings rather than null for Name and FileName, and with no creation
        /// date.
        /// </summary>
        public ScriptingItem()
        {
            Name = "";
            FileName = "";
            CreateDate = null;
        }

    }


    
    /// <summary>
    /// Prism event with a string payload. Inside this namespace, the unqualified name
    /// TranslationScriptsChanged refers to this class, not to the infrastructure event of the same
    /// name.
    /// </summary>
    public class TranslationScriptsChanged : CompositePresentationEvent<string>
    {
        public TranslationScriptsChanged()
        {
        }
    }


}
