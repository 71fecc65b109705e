/*
 * Shows the saved copy-settings files in the settings folder as a history list, newest first, and
 * lets the user delete an entry, reopen it, or open a renamed clone of it in the wizard popup. The
 * constructor fills the list once, and each confirmed delete refills it. Select and clone both
 * read and deserialize the XML file on a BackgroundWorker. On completion they hand the resulting
 * DatabaseCopyModel to a freshly resolved WizardPopupViewModel, which is published through the
 * event aggregator. Each of these jobs opens a status dialog under a new GUID and closes it with
 * that same GUID, whether it succeeds or fails.
 */
#region Using Directives

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DatabaseCopy.Business;
using PriraVik.DatabaseCopy.Desktop.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml;
using PriraVik.DatabaseCopy.Business.Models;

#endregion

namespace PriraVik.DatabaseCopy.Desktop.ViewModels
{
    public class MainViewModel : ViewModelBase, IMainViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public MainViewModel(IMainView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Database Copy")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;


            // The history is loaded during construction, so any failure reading the settings
            // folder throws out of the constructor.
            LoadHistoryItems();
            
        }

        #region -- History --

        /// <summary>
        /// Starts as an empty collection so bindings see a non-null list before the first load.
        /// </summary>
        private ObservableCollection<HistoryItem> _HistoryItems = new ObservableCollection<HistoryItem>();
        /// <summary>
        /// Builds a new sorted collection and swaps it in through the property setter, so the view
        /// gets one change notification rather than one per item; returns how many entries were
        /// found.
        /// </summary>
        public int LoadHistoryItems()
        {
            List<HistoryItem> tempHistory = new List<HistoryItem>();
            try
            {
                // Only files directly in the settings folder whose names end in .databasecopy are
                // listed; subfolders are not searched.
                string[] FileEntries = Directory.GetFiles(Paths.SettingsPath, "*.databasecopy");
                foreach ( string fileName in FileEntries )
                {
                    FileInfo fileinfo = new FileInfo(fileName);
                    HistoryItem item = new HistoryItem();
                    // Only the bare file name is stored; select and clone rebuild the path by
                    // combining it with Paths.SettingsPath.
                    item.FileName = fileinfo.Name;
                    item.FileDateTime = fileinfo.LastWriteTime;
                    tempHistory.Add(item);
                }

                // Newest first: a file last written Wednesday is listed before one last written
                // Monday; equal times keep their folder order because OrderByDescending is stable.
                IOrderedEnumerable<HistoryItem> orderedHistory = tempHistory.OrderByDescending(x => x.FileDateTime);
                ObservableCollection<HistoryItem> newHistoryItems = new ObservableCollection<HistoryItem>();
                foreach ( HistoryItem item in orderedHistory )
                {
                    newHistoryItems.Add(item);
                }
                HistoryItems = newHistoryItems;

                return HistoryItems.Count;
            }
            catch( Exception )
            {
                // Any failure, such as a missing settings folder, is rethrown as this generic
                // exception without the original as inner exception.
                throw new Exception("Could not load History Items.");
            }

        }
        public ObservableCollection<HistoryItem> HistoryItems
        {
            get { return _HistoryItems; }
            set 
            {
                _HistoryItems = value;
                OnPropertyChanged("HistoryItems");
            }
        }

        /// <summary>
        /// Cleared after a confirmed delete so the selection does not point at an entry no longer
        /// in the list.
        /// </summary>
        private HistoryItem _SelectedHistoryItem;
        public HistoryItem SelectedHistoryItem
        {
            get { return _SelectedHistoryItem; }
            set 
            {
                _SelectedHistoryItem = value;
                OnPropertyChanged("SelectedHistoryItem");
            }
        }

        /// <summary>
        /// Created on first access and reused on every later access; the same lazy pattern is used
        /// by each command below.
        /// </summary>
        RelayCommand _DeleteHistoryItemCommand;
        public ICommand DeleteHistoryItemCommand
        {
            get
            {
                if( _DeleteHistoryItemCommand == null )
                    _DeleteHistoryItemCommand = new RelayCommand(param =>
                    {
                        // The command parameter must be a HistoryItem; any other type makes this
                        // cast throw.
                        HistoryItem item = (HistoryItem)param;
                        var db = new DialogBox { Title = "Delete File", Message = string.Format("Are you sure you want to delete '{0}' from your history?", item.FileNameDisplay) };
                        db.Buttons.Yes = true;
                        db.Buttons.No = true;
                        // Defaults to Cancel so that anything other than an explicit Yes,
                        // including an exception while showing the dialog, leaves the file in
                        // place.
                        DialogBoxStatus status = DialogBoxStatus.Cancel;

                        var bw = new BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;
                        // The dialog result is written to the captured status variable here and
                        // read only in RunWorkerCompleted, which runs after DoWork has finished.
                        bw.DoWork += (s, args) =>
                        {
                            var dialogService = _Container.Resolve<DialogBoxService>();
                            status = dialogService.Show(db);
                        };
                        bw.RunWorkerCompleted += (s, args) =>
                        {
                            if(status == DialogBoxStatus.Yes)
                            {
                                // The file is deleted before the list is rebuilt, so the reload no
                                // longer finds it on disk.
                                File.Delete(item.FileNameFullPath);
                                LoadHistoryItems();
                                SelectedHistoryItem = null;
                            }
                        };
                        bw.RunWorkerAsync();

                    }, param => true);

                return _DeleteHistoryItemCommand;
            }
        }

        /// <summary>
        /// Same flow as SelectHistoryItemCommand, except that the loaded model is renamed so it is
        /// treated as a new settings entry.
        /// </summary>
        RelayCommand _CloneHistoryItemCommand;
        public ICommand CloneHistoryItemCommand
        {
            get
            {
                if( _CloneHistoryItemCommand == null )
                    _CloneHistoryItemCommand = new RelayCommand(param =>
                {
                    BackgroundWorker cloneSettingsWorker = new BackgroundWorker();
                    cloneSettingsWorker.WorkerReportsProgress = true;
                    cloneSettingsWorker.WorkerSupportsCancellation = true;

                    // The GUID pairs this job's StatusDialogOpen with the StatusDialogCanceled
                    // that closes it on either the error or the success path.
                    string processID = Guid.NewGuid().ToString();
                    // AllowCancel is false, so the user cannot dismiss the status dialog while the
                    // file is being read.
                    var eventTicket = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Copying Settings...", Title = "Database Copy Settings" };
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(eventTicket);

                    cloneSettingsWorker.DoWork += (object s, DoWorkEventArgs args) =>
                    {
                        HistoryItem item = (HistoryItem)param;

                        XmlDocument xmldoc = new XmlDocument();
                        // Setting the resolver to null stops XmlDocument from fetching external
                        // DTDs or entities while loading the settings file.
                        xmldoc.XmlResolver = null;
                        string filePath1 = Paths.SettingsPath;
                        xmldoc.Load(Path.Combine(filePath1, item.FileName));
                        
                        PriraVik.DatabaseCopy.Business.Models.DatabaseCopyModel model = PriraVik.DatabaseCopy.Business.Models.DatabaseCopyModel.DeSerialize(xmldoc);
                        // The display name gets a suffix, for example "Nightly" becomes "Nightly
                        // Copy", so the clone does not reuse the source entry's name.
                        model.FileName = item.FileNameDisplay + " Copy";
                        args.Result = model;

                    };

                    cloneSettingsWorker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                    {
                        // Any exception from loading or deserializing arrives here; the status
                        // dialog is closed and the message is shown, and no wizard is opened.
                        if( args.Error != null )
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { MessageContents = args.Error.Message, Title = "Error Copying Settings" });
                            return;
                        }
                        // A new wizard view model is resolved for each run and given this view
                        // model as its Parent.
                        var wizard = _Container.Resolve<WizardPopupViewModel>();

                        wizard.Parent = this;
                        PriraVik.DatabaseCopy.Business.Models.DatabaseCopyModel model = (PriraVik.DatabaseCopy.Business.Models.DatabaseCopyModel)args.Result;
                        wizard.SetDatabaseCopyModel(model);

                        // Saving is switched on and preselected only when the model carries a
                        // name.
                        if( !String.IsNullOrEmpty(model.FileName) )
                        {
                            wizard.SaveWizardDataEnabled = true;
                            wizard.SaveWizardData = true;
                        }
                        // The popup is published before the status dialog is closed.
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(wizard);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

                    };
                    cloneSettingsWorker.RunWorkerAsync();
                }, param => true);

                return _CloneHistoryItemCommand;
            }
        }
        /// <summary>
        /// Loads a history entry for editing under its existing display name, without the rename
        /// that the clone command applies.
        /// </summary>
        RelayCommand _SelectHistoryItemCommand;
        public ICommand SelectHistoryItemCommand
        {
            get
            {
                if( _SelectHistoryItemCommand == null )
                    _SelectHistoryItemCommand = new RelayCommand(param =>
                    {
                        BackgroundWorker processSelectedHistoryItem = new BackgroundWorker();
                        processSelectedHistoryItem.WorkerReportsProgress = true;
                        processSelectedHistoryItem.WorkerSupportsCancellation = true;

                        string processID = Guid.NewGuid().ToString();
                        // Uses the same status-dialog handshake as the clone command, with its own
                        // message text.
                        var eventTicket = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Loading Settings...", Title = "Database Copy Settings" };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(eventTicket);

                        processSelectedHistoryItem.DoWork += (object s, DoWorkEventArgs args) =>
                        {
                            HistoryItem item = (HistoryItem)param;

                            XmlDocument xmldoc = new XmlDocument();
                            xmldoc.XmlResolver = null;
                            string filePath1 = Paths.SettingsPath;
                            xmldoc.Load(Path.Combine(filePath1, item.FileName));
                            
                            DatabaseCopyModel model = DatabaseCopyModel.DeSerialize(xmldoc);
                            // Keeping the display name ties this session to the existing history
                            // entry rather than to a new one.
                            model.FileName = item.FileNameDisplay;
                            args.Result = model;

                        };

                        processSelectedHistoryItem.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                        {
                            if( args.Error != null )
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                                // The worker's exception message is shown to the user under an
                                // error title.
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { MessageContents = args.Error.Message, Title = "Error Loading Settings" });
                                return;
                            }
                            var wizard = _Container.Resolve<WizardPopupViewModel>();
                                
                            wizard.Parent = this;
                            DatabaseCopyModel model = (DatabaseCopyModel)args.Result;
                            wizard.SetDatabaseCopyModel(model);

                            // With a non-empty name, the wizard starts with saving enabled and
                            // selected.
                            if( !String.IsNullOrEmpty(model.FileName) )
                            {
                                wizard.SaveWizardDataEnabled = true;
                                wizard.SaveWizardData = true;
                            }
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(wizard);
                            // This closes the status dialog opened under the same processID once
                            // the wizard has been published.
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

                        };
                        processSelectedHistoryItem.RunWorkerAsync();
                    }, param => true);

                return _SelectHistoryItemCommand;
            }
        }

        #endregion
        
        #region -- Commands --

        /// <summary>
        /// Opens an empty wizard with no model set, the same action that OpenPopupCommand performs.
        /// </summary>
        public void OpenWizard()
        {
            var wizard = _Container.Resolve<WizardPopupViewModel>();
            wizard.Parent = this;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(wizard);
        }

        /// <summary>
        /// Runs the same steps as OpenWizard, exposed as a bindable command whose CanExecute always
        /// returns true.
        /// </summary>
        RelayCommand _OpenPopupCommand;
        public ICommand OpenPopupCommand
        {
            get
            {
                if( _OpenPopupCommand == null )
                    _OpenPopupCommand = new RelayCommand(param =>
                    {
                        var wizard = _Container.Resolve<WizardPopupViewModel>();
                        wizard.Parent = this;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(wizard);
                    }, param => true);

                return _OpenPopupCommand;
            }
        }

        #endregion

    }
}
