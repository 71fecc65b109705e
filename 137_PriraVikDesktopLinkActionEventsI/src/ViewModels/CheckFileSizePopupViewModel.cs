/*
 * A popup view model for editing a file-size check: whether a file may be zero KB, a minimum and
 * maximum size in KB, and an And/Or join with other items. The Item property packs these values
 * into a CheckFileSizeSettings object, and its setter unpacks one back into the bound properties.
 * DatabaseItem wraps that object into a WizardEventSubItem, and SaveCommand inserts or updates it
 * through a provider resolved from the container, then publishes LogicItemSavedEvent and closes. A
 * null DatabaseID makes the first save an insert that stores the returned ID, so later saves
 * become updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Resources;
using PriraVik.Desktop.Link.ActionEvents.IO.Views;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Logic;
using PriraVik.DataHelper.Translation;
using System.Threading;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Desktop.Link.ActionEvents.IO.Logic;
using PriraVik.DataHelper.Logic.Workflow;

namespace PriraVik.Desktop.Link.ActionEvents.IO.ViewModels
{
    public class CheckFileSizePopupViewModel : PopupViewModelBase, ICheckFileSizePopupViewModel
    {
        #region Fields
        /// <summary>
        /// Carries every outgoing message: opening the popup, the saved notification and error
        /// messages.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Kept so the sub-item provider can be resolved at save time instead of at construction.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private int? _DatabaseID;
        private int? _EventParentID;
        private JoinOperation _JoinType = JoinOperation.And;
        /// <summary>
        /// The options offered for JoinType, filled in the constructor.
        /// </summary>
        private List<JoinOperation> _Joins;
        /// <summary>
        /// Backing field for both FileCanNotBeZeroKB and the derived SizeNeeded.
        /// </summary>
        private bool _FileCanNotBeZeroKB;
        private int _MinKB;
        private int _MaxKB;
        private string _Description;
        /// <summary>
        /// The three command fields are created lazily by their getters and cached, so bindings get
        /// the same instance each time.
        /// </summary>
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        #endregion 

        #region Constructors
        /// <summary>
        /// The base class receives the popup's title, group and key, and the window starts in the
        /// Closed state.
        /// </summary>
        public CheckFileSizePopupViewModel(ICheckFileSizePopupView view, IEventAggregator eventaggregator,
            IUnityContainer container,ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Check File Size", "Link IO Actions", "LinkCheckFileSize", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Set through the property so the change notification fires, even though the field
            // already defaults to And.
            JoinType = JoinOperation.And;
            // The list holds exactly And then Or, in that order.
            Joins = new List<JoinOperation>();
            Joins.Add(JoinOperation.And);
            Joins.Add(JoinOperation.Or);

            // Loads the defaults: not-zero on, minimum 1, maximum 512.
            Clear();
        }
        #endregion 

        #region Properties
        /// <summary>
        /// the database id. If this is null, the record is a new one.
        /// </summary>
        public int? DatabaseID { get => _DatabaseID; set => _DatabaseID = value; }

        /// <summary>
        /// the event parent id. 
        /// </summary>
        public int? EventParentID { get => _EventParentID; set => _EventParentID = value; }

        /// <summary>
        /// The join type for the item
        /// </summary>
        public JoinOperation JoinType
        {
            get { return _JoinType; }
            set
            {
                _JoinType = value;
                OnPropertyChanged("JoinType");
            }
        }

        /// <summary>
        /// Available called: And, and Or
        /// </summary>
        public List<JoinOperation> Joins
        {
            get { return _Joins; }
            set { _Joins = value; }
        }

        /// <summary>
        /// File cannot be zero KB
        /// </summary>
        public bool FileCanNotBeZeroKB
        {
            get { return _FileCanNotBeZeroKB; }
            set
            {
                _FileCanNotBeZeroKB = value;
                OnPropertyChanged("FileCanNotBeZeroKB");
                // SizeNeeded is computed from this field and has no setter, so its change must be
                // announced here.
                OnPropertyChanged("SizeNeeded");
            }
        }

        /// <summary>
        /// Clear the UI
        /// </summary>
        private void Clear()
        {
            // With this true, SizeNeeded becomes false.
            FileCanNotBeZeroKB = true;
            MinKB = 1;
            MaxKB = 512;
        }

        /// <summary>
        /// True if we want the size of the file
        /// </summary>
        public bool SizeNeeded { get => !_FileCanNotBeZeroKB; }

        /// <summary>
        /// Minimum File Size
        /// </summary>
        public int MinKB
        {
            get { return _MinKB; }
            set
            {
                _MinKB = value;
                OnPropertyChanged("MinKB");
            }
        }


        /// <summary>
        /// Maximum File Size
        /// </summary>
        public int MaxKB
        {
            get { return _MaxKB; }
            set
            {
                _MaxKB = value;
                OnPropertyChanged("MaxKB");
            }
        }
        /// <summary>
        /// Show the pop up
        /// </summary>
        public void Show()
        {
            // The popup is opened by publishing this view model, not by calling a window directly.
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }

        /// <summary>
        /// The name of the event as will be displayed in the UI
        /// </summary>
        public string Name
        {
            get { return "Check File Size"; }
            set
            {
                _Description = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// How the event was explained to the user in the setup
        /// </summary>
        public string Description
        {
            get { return Name; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Focus in the First Text Box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {
            //make sure the window state is set to Open
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                // FocusStart is cleared now and set back to true only after the worker's
                // half-second wait completes.
                FocusStart = false;
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    // The wait runs on the worker thread, so the UI is not blocked while it
                    // sleeps.
                    Thread.Sleep(500);
                };
                worker.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    FocusStart = true;
                };
                worker.RunWorkerAsync();
            }
        }
        #endregion

        #region ISubItemControl Members

        /// <summary>
        /// Gets the type descriptor for the sub item.
        /// </summary>
        public Type ItemType
        {
            // Tells callers which settings type Item produces and accepts.
            get { return typeof(CheckFileSizeSettings); }
        }

        /// <summary>
        /// Gets or sets the sub item to display.
        /// </summary>
        public object Item
        {
            get
            {
                // Each read builds a new snapshot, so changes to the returned object do not reach
                // the view model. Min and max values are copied as they are; for example, MinKB 1
                // and MaxKB 512 become MinBytes 1 and MaxBytes 512.
                return new CheckFileSizeSettings()
                {
                    NotZero = this._FileCanNotBeZeroKB,
                    MaxBytes = MaxKB,
                    MinBytes = MinKB,
                    JoinType = this.JoinType
                };
            }
            set
            {
                // A null value or an object of another type is ignored, and the current values
                // stay. Values are assigned through the properties so bound controls are notified.
                if (value != null && value is CheckFileSizeSettings)
                {
                    CheckFileSizeSettings vm = value as CheckFileSizeSettings;
                    MaxKB = vm.MaxBytes;
                    MinKB = vm.MinBytes;
                    JoinType = vm.JoinType;
                    FileCanNotBeZeroKB = vm.NotZero;
                }
            }
        }

        /// <summary>
        /// Gets the type of sub item
        /// </summary>
        public SubItemType SubItemType
        {
            // Matches the ItemType that DatabaseItem writes into the saved record.
            get { return SubItemType.DataLogic; }
        }

        /// <summary>
        /// Gets the validation errors for the sub item editor. This is empty if there are no errors.
        /// </summary>
        /// <value></value>
        public string ValidationErrors
        {
            get { return ""; }
        }

        #endregion

        #region DataAccessor 

        /// <summary>
        /// the database item save command
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // Built once on first access. The save logic runs only when the command executes.
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The provider is resolved on each save.
                            IIntegrationWizardEventSubItemProvider prov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            // A fresh record is built from the current field values at the moment
                            // of saving.
                            WizardEventSubItem item = DatabaseItem;
                            // A non-null ID means the record already exists and is updated.
                            // Otherwise the ID returned by Insert is stored, so a second save
                            // updates that row instead of inserting again.
                            if (DatabaseID != null)
                            {
                                prov.Update(item);
                            }
                            else
                            {
                                DatabaseID = prov.Insert(item);
                            }
                            // DatabaseID holds a value in both branches here, so other listeners
                            // learn which row was saved.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            // The window closes only after a successful save. If anything throws,
                            // it stays open and a message is shown.
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            // The exception text is sent as a message through DisplayMessageEvent
                            // instead of being rethrown.
                            Message m = new Message();
                            m.Title = "Database Error";
                            m.MessageContents = "Error saving logic item: " + ex.Message;
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    }, param => true);
                return _SaveCommand;
            }
        }
        /// <summary>
        /// Builds the record SaveCommand hands to the provider. Its Item is the settings snapshot
        /// from the Item getter.
        /// </summary>
        WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem item = new WizardEventSubItem();
                // When no ID is set, the record's DatabaseID is -500. EventID below gets the same
                // treatment when EventParentID is null.
                if (DatabaseID != null)
                    item.DatabaseID = DatabaseID.Value;
                else
                    item.DatabaseID = -500;

                if (EventParentID != null)
                    item.EventID = EventParentID.Value;
                else
                    item.EventID = -500;

                item.Item = Item;
                // The record's name is taken from Description.
                item.Name = Description;

                // Maps the popup's JoinOperation onto the record's SubItemJoinType. A value other
                // than And or Or leaves item.JoinType at its default.
                switch (JoinType)
                {
                    case JoinOperation.Or:
                        item.JoinType = SubItemJoinType.Or;
                        break;
                    case JoinOperation.And:
                        item.JoinType = SubItemJoinType.And;
                        break;
                }

                item.ItemType = SubItemType.DataLogic ;

                return item;
            }
        }

        /// <summary>
        /// Cancel
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Closes the popup without saving. The edited values stay in the view
                        // model.
                        WindowState = PopupWindowState.Closed;
                    }, param => true);
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Clear 
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Restores the defaults, then sets FocusStart so the first input can take
                        // focus again.
                        Clear();
                        FocusStart = true;
                    }, param => true);
                return _ClearCommand;
            }
        }

        #endregion
    }
}
