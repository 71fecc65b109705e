/*
 * Lets the user write a batch-script action, try it once in a console window, and save it as an
 * action under a parent event. The Item property packs BatchText, WaitForExit and DisplayConsole
 * into a BatchFileActionSettings and unpacks one back onto the properties. DatabaseItem wraps that
 * settings object in a WizardEventSubItem, and SaveCommand inserts or updates it through a
 * provider resolved from the container. After a save, SaveCommand publishes the item's DatabaseID
 * and closes the popup. Clear fills in the defaults and a sample script, and runs both from the
 * constructor and from ClearCommand.
 */
using System;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.Actions;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard.Logic;
using PriraVik.Desktop.Link.ActionEvents.IO.Views;
using PriraVik.Desktop.Link.ActionEvents.IO.Actions;
using System.Diagnostics;
using System.IO;


// ReSharper disable CheckNamespace
namespace PriraVik.Desktop.Link.ActionEvents.IO.ViewModels
{
    public class ExecuteBATActionPopupViewModel : PopupViewModelBase, IExecuteBATActionPopupViewModel, ISubItemControl
    {
        #region MEMBER VARIABLES
        /// <summary>
        /// Used to open this popup, to show error messages and to announce a saved item's ID.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves the sub-item data provider each time a save runs.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _BatchText;
        private bool _WaitForExit;
        private bool _DisplayConsole;
        private RelayCommand _TestCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        private bool _AppendDate;
        private bool _DeleteIfExists;
        /// <summary>
        /// Null until the first successful insert, and it decides whether SaveCommand inserts or
        /// updates. It has no change notification because the view does not bind to it.
        /// </summary>
        private int? _DatabaseID;
        /// <summary>
        /// Set by the owner of the popup; it becomes EventID on the saved item, or -500 when it is
        /// unset.
        /// </summary>
        private int? _EventParentID;
        private string _Title;
        #endregion

        #region CONSTRUCTOR

        public ExecuteBATActionPopupViewModel(IExecuteBATActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Execute Bat Action", "Link IO Actions", "LinkExecuteBatAction", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Clear runs here so the popup opens with the sample script and default flags rather
            // than a null BatchText.
            Clear();
        }

        #endregion

        //Text of the batch file
        public string BatchText
        {
            get { return _BatchText; }
            set { _BatchText = value; OnPropertyChanged("BatchText"); }
        }
        //Wait for Exit
        public bool WaitForExit
        {
            get { return _WaitForExit; }
            set { _WaitForExit = value; OnPropertyChanged("WaitForExit"); }
        }

        //Run batch file in console
        public bool DisplayConsole
        {
            get { return _DisplayConsole; }
            set { _DisplayConsole = value; OnPropertyChanged("DisplayConsole"); }
        }

        private void Clear()
        {
            // FocusStart is set false before the reset and true after it, so it ends as a
            // false-to-true change once the new values are in place.
            FocusStart = false;
            WaitForExit = true;
            DisplayConsole = false;

            // The sample script adds directories to PATH and builds MyDateTime from substrings of
            // %time% and %date%. Hour, minute and second get a leading zero when their first
            // character is a space: for a time of " 9:05:07", hour " 9" becomes "09". The date
            // pieces come from fixed character offsets, so they depend on the system's date
            // format.
            string defaulttext = "SET PATH=%PATH%;C:\\ProgramData\\PriraVik Client\\;C:\\ProgramData\\PriraVik Client\\CoreLibrary\\;" + Environment.NewLine;
            defaulttext = defaulttext + "REM ************ Example Date Var **********************" + Environment.NewLine;
            defaulttext = defaulttext + "set hour=%time:~0,2%" + Environment.NewLine;
             defaulttext = defaulttext + "if \"%hour:~0,1%\" == \" \" set hour=0%hour:~1,1%" + Environment.NewLine;
            defaulttext = defaulttext + "set min=%time:~3,2%" + Environment.NewLine;
             defaulttext = defaulttext + "if \"%min:~0,1%\" == \" \" set min=0%min:~1,1%" + Environment.NewLine;
            defaulttext = defaulttext + "set secs=%time:~6,2%" + Environment.NewLine;
             defaulttext = defaulttext + "if \"%secs:~0,1%\" == \" \" set secs=0%secs:~1,1%" + Environment.NewLine;
            defaulttext = defaulttext + "set dt=%date:~10,4%_%date:~4,2%_%date:~7,2%" + Environment.NewLine;
            defaulttext = defaulttext + "set  MyDateTime=%dt%_%hour%%min%%secs%" + Environment.NewLine;
            defaulttext = defaulttext + "REM ************************* **********************" + Environment.NewLine;
            defaulttext = defaulttext + "CLS" + Environment.NewLine;
            defaulttext = defaulttext + "echo %MyDateTime%" + Environment.NewLine;

            // The whole text is assigned once, so the view gets a single BatchText change.
            BatchText = defaulttext;
            FocusStart = true;

        }
        #region IPopupViewModel Memebers

        /// <summary>
        /// Publishing itself through OpenPopupWindow lets the subscriber of that event display this
        /// popup.
        /// </summary>
        public void Show()
        {
            if (this != null)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }
        #endregion

        #region Commands

        public ICommand TestCommand
        {
            get
            {

                // The command is created on first access and the same instance is returned
                // afterwards; the other commands follow the same pattern.
                if (_TestCommand == null)
                    _TestCommand = new RelayCommand(param =>
                        {
                            // A footer is appended that pauses until a key is pressed and then
                            // exits, so the console stays open long enough to read the output. The
                            // saved BatchText is not changed.
                            string batfile = _BatchText + Environment.NewLine;
                            batfile = batfile + "@echo off" + Environment.NewLine;
                            batfile = batfile + "echo press any key to exit!" + Environment.NewLine;
                            batfile = batfile + "pause >nul" + Environment.NewLine;
                            batfile = batfile + "exit" + Environment.NewLine;

                            // GetTempFileName supplies a unique name; the ".bat" suffix makes
                            // cmd.exe treat the file as a batch script.
                            var tempFile = Path.GetTempFileName() + ".bat";
                            File.WriteAllText(tempFile, batfile);

                            // "/c" makes cmd.exe run the script and then end. The quotes keep a
                            // temp path that contains spaces as one argument. With UseShellExecute
                            // false and CreateNoWindow false, a visible console window appears.
                            var proc = new ProcessStartInfo("cmd.exe", "/c \"" + tempFile + "\"");
                            proc.CreateNoWindow = false;
                            proc.UseShellExecute = false;

                            var p = Process.Start(proc);
                            // This blocks the thread that ran the command until the console
                            // closes. The script is deleted only after that, so it is never
                            // removed while it is still running.
                            p.WaitForExit();

                            File.Delete(tempFile);
                            
                        }
                        , param => true
                        );
                return _TestCommand;
            }
        }
        
        public ICommand SaveCommand
        {
            get
            {

                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {
                        Message result; 
                        try
                        {
                            // Null, empty or whitespace-only text stops the save with a message
                            // and leaves the popup open. FocusStart is switched off while the
                            // message is published and back on afterwards.
                            if (_BatchText == null || _BatchText.Trim() == "")
                            {
                                this.FocusStart = false;
                                result = new Message() { Title = "Batch Error", MessageContents = @"Please populate the batch commands." };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(result);
                                this.FocusStart = true;
                                return;
                            }

                            // The provider is resolved on every save instead of being kept in a
                            // field.
                            var dataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                            //Save to database
                            var databaseItem = DatabaseItem;
                            // An existing ID means the row is updated. Otherwise the returned key
                            // is converted and stored, so a second save from the same popup
                            // updates that row instead of inserting another.
                            if (DatabaseID.HasValue)
                            {
                                dataProvider.Update(databaseItem);
                            }
                            else
                            {
                                DatabaseID = Convert.ToInt32(dataProvider.Insert(databaseItem));
                            }

                            // Listeners receive the ID of the row that was just written; the popup
                            // closes only after a successful write.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            this.WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            // Any exception from resolving, inserting, updating or converting the
                            // ID is shown to the user, and the popup stays open so the user can
                            // retry.
                            result = new Message() { Title = "Database Error", MessageContents = "Error saving action item: " + ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(result);
                        }
                    }
                        , param => true
                        );
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Builds a fresh record on every read. -500 fills DatabaseID or EventID when that value is
        /// unset. The join type is always None because an action does not join with logic
        /// conditions.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {

                var output = new WizardEventSubItem();

                if (DatabaseID.HasValue)
                    output.DatabaseID = DatabaseID.Value;
                else
                    output.DatabaseID = -500;

                if (EventParentID.HasValue)
                    output.EventID = EventParentID.Value;
                else
                    output.EventID = -500;

                output.Item = Item;
                output.Name = Name;

                output.JoinType = SubItemJoinType.None;

                output.ItemType = SubItemType.Action;

                return output;
            }
        }

        public ICommand CancelCommand
        {
            get
            {

                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    }
                        , param => true
                        );
                return _CancelCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {

                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                        {
                            Clear();
                        }
                        , param => true
                        );
                return _ClearCommand;
            }
        }

        #endregion

        #region View Properties

        public bool AppendDate
        {
            get { return _AppendDate; }
            set { _AppendDate = value; OnPropertyChanged("AppendDate"); }
        }

        public bool DeleteIfExists
        {
            get { return _DeleteIfExists; }
            set { _DeleteIfExists = value; OnPropertyChanged("DeleteIfExists"); }
        }

        #endregion

        #region ISubItemControl Members
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }
        public int? EventParentID
        {
            get { return _EventParentID; }
            set { _EventParentID = value; }
        }
        public string Title
        {
            get { return _Title; }
            set { _Title = value; OnPropertyChanged("Title"); }
        }
        /// <summary>
        /// The getter returns a new settings object from the current properties on every call.
        /// </summary>
        public object Item
        {
            get
            {
                var item = new BatchFileActionSettings();
                item.BatchFile = BatchText;
                item.WaitForExit =  WaitForExit;
                item.DisplayConsole = DisplayConsole;
               
                return item;

            }
            set
            {
                // Any value that is not a BatchFileActionSettings is ignored, and so is null,
                // because "is" is false for null.
                if (value is BatchFileActionSettings)
                {
                    var item = (BatchFileActionSettings)value;
                    BatchText = item.BatchFile;
                    WaitForExit = item.WaitForExit;
                    DisplayConsole = item.DisplayConsole;
                }
            }
        }
        public Type ItemType { get { return typeof(BatchFileActionSettings); } }
        /// <summary>
        /// An empty string means valid. Unlike SaveCommand, this check lets whitespace-only text
        /// through.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                if (string.IsNullOrEmpty(this.BatchText))
                {
                    return "Batch file was not popluated.";
                }

                return "";

            }
        }
        /// <summary>
        /// The getter always returns the fixed label, which DatabaseItem saves as the item's name;
        /// the setter keeps nothing.
        /// </summary>
        public string Name
        {

            get { return "Execute MS-DOS batch script"; }
            set { }
        }
        
        
        public SubItemType SubItemType { get { return SubItemType.Action; } }

        #endregion
    }
}
