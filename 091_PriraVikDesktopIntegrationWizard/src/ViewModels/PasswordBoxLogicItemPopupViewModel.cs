/*
 * A popup editor for one password-box logic sub-item, whose only editable setting is a listening
 * ID. A caller fills Item, DatabaseID and EventParentID and then calls Show, which publishes the
 * popup on the event aggregator. SaveCommand wraps the current settings into a WizardEventSubItem
 * through DatabaseItem. It then inserts or updates that record through the event sub-item
 * provider, announces the saved ID and minimizes the popup. Cancel and Clear only change popup
 * state and never touch storage.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.Translation;
using System.Windows;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.DataProviders;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    public class PasswordBoxLogicItemPopupViewModel : PopupViewModelBase, IPasswordBoxLogicItemPopupViewModel
    {
        #region Variables
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        string _ListeningID;
        JoinOperation _JoinType;
        string _Description;
        #endregion
        #region Listening
        public string ListeningID { get { return _ListeningID; } set { _ListeningID = value; OnPropertyChanged("ListeningID"); } }
        #endregion
        #region Constructor
        /// <summary>
        /// The base receives the popup's titles and key and starts the popup minimized. ListeningID
        /// starts empty, so a popup saved without loading an item stores an empty listening ID.
        /// </summary>
        public PasswordBoxLogicItemPopupViewModel(IPasswordBoxLogicItemPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) : base(view, container, "Password Box Password Matched", "Link Screen Events", "PasswordBoxPasswordMatched", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Initialize
            ListeningID = "";
        }

        /// <summary>
        /// Opening works by publishing this instance on the OpenPopupWindow event, and the
        /// subscriber to that event does the showing. Item and the two IDs should therefore be set
        /// before this call.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }
        #endregion
        #region Properties
        public JoinOperation JoinType { get { return _JoinType; } set { _JoinType = value; OnPropertyChanged("JoinType"); } }
        #endregion
        #region Implementation of ISubItemControl
        /// <summary>
        /// The getter always returns this fixed label. Description also returns Name, so the saved
        /// item's name is always this label.
        /// </summary>
        public string Name { get { return "Password Box Listener"; } set { _Description = value; OnPropertyChanged("Name"); } }
        public string Description { get { return Name; } set { _Description = value; OnPropertyChanged("Description"); } }

        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Maximized)
                {
                    FocusStart = false;
                    BackgroundWorker objBackgroundWorker = new BackgroundWorker();
                    objBackgroundWorker.WorkerReportsProgress = true;
                    objBackgroundWorker.WorkerSupportsCancellation = false;
                    objBackgroundWorker.DoWork += new DoWorkEventHandler((s, args) =>
                    {
                        System.Threading.Thread.Sleep(500);
                    });
                    objBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                    {
                        FocusStart = true;
                    });
                    objBackgroundWorker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Null means the item has not been stored yet. SaveCommand fills it from Insert's result,
        /// which turns every later save into an Update.
        /// </summary>
        public int? DatabaseID
        {
            get;
            set;
        }
        public int? EventParentID { get; set; }
        /// <summary>
        /// This reports the password box settings type, which Item builds and accepts:
        /// PasswordBoxLogicItemSettings.
        /// </summary>
        public Type ItemType { get { return typeof(PasswordBoxLogicItemSettings); } }
        public SubItemType SubItemType { get { return SubItemType.Logic; } }
        /// <summary>
        /// This is always empty, so nothing blocks a save from this popup.
        /// </summary>
        public string ValidationErrors { get { return ""; } }
        /// <summary>
        /// The getter builds a fresh settings object on each read, carrying only ListeningID. The
        /// setter copies ListeningID back and ignores null or an object of any other type, leaving
        /// the current value in place.
        /// </summary>
        public object Item
        {
            get
            {
                PasswordBoxLogicItemSettings localItem = new PasswordBoxLogicItemSettings();
                localItem.ListeningID = ListeningID;
                return localItem;
            }
            set
            {
                if (value != null && value is PasswordBoxLogicItemSettings)
                {
                    PasswordBoxLogicItemSettings item = (PasswordBoxLogicItemSettings)value;
                    ListeningID = item.ListeningID;
                }
            }
        }
        private RelayCommand _SaveCommand = null;

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The provider is resolved from the container on every execution.
                            IIntegrationWizardEventSubItemProvider dataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            WizardEventSubItem dbItem = this.DatabaseItem;
                            // A null DatabaseID marks a first save, and the ID returned by Insert
                            // is kept. Saving twice therefore updates the same record instead of
                            // inserting another one.
                            if (DatabaseID != null)
                                dataProvider.Update(dbItem);
                            else
                                DatabaseID = dataProvider.Insert(dbItem);
                            // Listeners receive the stored ID. The popup minimizes only after a
                            // successful save, because any exception jumps straight to the catch.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            WindowState = PopupWindowState.Minimized;
                        }
                        catch (Exception ex)
                        {
                            // Any failure, including one from resolving the provider, is shown as
                            // a Database Error message. The popup stays open with its edits.
                            Message message = new Message()
                            {
                                Title = "Database Error",
                                MessageContents = "Error saving logic item: " + ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    },
                    param => (true));
                return _SaveCommand;
            }
        }
        WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem dbItem = new WizardEventSubItem();
                // -500 is written wherever an ID is missing. For example, a new item with both IDs
                // null is saved with DatabaseID -500 and EventID -500.
                if (DatabaseID != null)
                    dbItem.DatabaseID = DatabaseID.Value;
                else
                    dbItem.DatabaseID = -500;
                if (EventParentID != null)
                    dbItem.EventID = EventParentID.Value;
                else
                    dbItem.EventID = -500;
                // Item is rebuilt here from ListeningID, and Name comes from Description, which
                // returns the fixed label.
                dbItem.Item = Item;
                dbItem.Name = Description;
                // Only And (joined) and None (a stand-alone item) are mapped. Any other JoinType leaves dbItem.JoinType at its
                // default value.
                switch (JoinType)
                {
                    case JoinOperation.And:
                        dbItem.JoinType = SubItemJoinType.AND;
                        break;
                    case JoinOperation.None:
                        dbItem.JoinType = SubItemJoinType.StandAlone;
                        break;
                }
                // The item is stored as a Logic sub-item, matching SubItemType.
                dbItem.ItemType = SubItemType.Logic;
                return dbItem;
            }
        }
        private RelayCommand _CancelCommand = null;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Cancel only minimizes; ListeningID keeps its edited value and nothing is
                        // saved.
                        WindowState = PopupWindowState.Minimized;
                    },
                    param => (true));
                return _CancelCommand;
            }
        }

        private RelayCommand _ClearCommand = null;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Clear only empties ListeningID in the popup; the stored item changes
                        // only on a later save.
                        ListeningID = "";
                    },
                    param => (true));
                return _ClearCommand;
            }
        }
        #endregion
    }
}
