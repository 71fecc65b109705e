/*
 * Edits the settings of the address verification action as a popup, and stores them as a sub-item
 * of an integration wizard event. The constructor fills the list of target fields, then sets
 * defaults. Item packs the four bound properties into a VerificationActionSettings and unpacks one
 * back. SaveCommand wraps that object in a WizardEventSubItem, then inserts or updates it through
 * the wizard provider. It then announces the saved id and closes the popup. Show does not open a
 * window itself; it publishes this instance on OpenPopupWindow.
 */
using System;
using System.Collections.Generic;
using PriraVik.Desktop.Link.AddressVerification.Views;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Messaging;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Link.AddressVerification.Actions;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.Link.AddressVerification.ViewModels
{
    public class AddressVerificationActionSettingsPopupViewModel : PopupViewModelBase, IAddressVerificationActionSettingsPopupViewModel, ISubItemControl 
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<string> _UpdateFields;
        private bool _VerifiedWithCustomer;
        private bool _WaitDialog;
        private string _MessageField;
        private bool _AdjustGroundToHome;
        public AddressVerificationActionSettingsPopupViewModel(IAddressVerificationActionSettingsPopupView view,
                                                               IEventAggregator eventaggregator,
                                                               IUnityContainer container,
                                                               ILogger logger,
                                                               IUserSecurityPermissions securityRegistry)
            : base(view, container, "Check Res/Com Status", "Link Address Verification Interaction", "CheckResComStatus", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Gives 29 choices: "None", "Integration Key 1" through "Integration Key 25" (the loop
            // runs i = 1..25), then the three reference fields.
            var list = new List<string> { "None" };
            for (var i = 1; i < 26; i++)
            {
                list.Add("Integration Key " + i);
            }
            list.Add("Customer Reference");
            list.Add("Invoice Number");
            list.Add("PO Number");
            UpdateFields = list;
            // Runs after the list is built, so the default MessageField "Integration Key 25" is
            // already one of the choices.
            Clear();
        }
        public List<string> UpdateFields
        {
            get { return _UpdateFields; }
            set
            {
                _UpdateFields = value;
                OnPropertyChanged("UpdateFields");
            }
        }
        public bool VerifiedWithCustomer
        {
            get { return _VerifiedWithCustomer; }
            set { _VerifiedWithCustomer = value; OnPropertyChanged("VerifiedWithCustomer"); }
        }
        public bool WaitDialog
        {
            get { return _WaitDialog; }
            set { _WaitDialog = value; OnPropertyChanged("WaitDialog"); }
        }
        public string MessageField
        {
            get { return _MessageField; }
            set { _MessageField = value; OnPropertyChanged("MessageField"); }
        }
        public bool AdjustGroundToHome
        {
            get { return _AdjustGroundToHome; }
            set { _AdjustGroundToHome = value; OnPropertyChanged("AdjustGroundToHome"); }
        }
        private void Clear()
        {
            // FocusStart is set to false before the defaults and back to true after them, so it
            // ends true with a false-to-true change once all the defaults are set.
            FocusStart = false;
            MessageField = "Integration Key 25";
            VerifiedWithCustomer = false;
            AdjustGroundToHome = true;
            FocusStart = true;
        }
        public Type ItemType
        {
            get { return typeof(VerificationActionSettings); }
        }
        /// <summary>
        /// Each read builds a new settings object from the current property values. MessageField
        /// maps to AvStatusField, AdjustGroundToHome to UpdateGroundToHome, and WaitDialog to
        /// DisplayWait.
        /// </summary>
        public object Item
        {
            get
            {
                return new VerificationActionSettings()
                {
                    VerifedWithCustomer = VerifiedWithCustomer,
                    UpdateGroundToHome = AdjustGroundToHome,
                    AvStatusField = MessageField,
                    DisplayWait = WaitDialog
                };
            }
            set
            {
                // Any value that is not a VerificationActionSettings, null included, is ignored
                // and the current values are kept.
                if (value is VerificationActionSettings)
                {
                    var settings = (VerificationActionSettings)value;
                    this.MessageField = settings.AvStatusField;
                    this.AdjustGroundToHome = settings.UpdateGroundToHome;
                    this.VerifiedWithCustomer = settings.VerifedWithCustomer;
                    this.WaitDialog = settings.DisplayWait;
                }
            }
        }
        public string ValidationErrors
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// Stays null until the first successful save. SaveCommand uses it to choose between insert
        /// and update.
        /// </summary>
        private int? _DatabaseID = new int?();
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }
        private Nullable<int> _EventParentID = new Nullable<int>();
        public Nullable<int> EventParentID
        {
            get { return _EventParentID; }
            set { _EventParentID = value; }
        }
        public SubItemType SubItemType
        {
            get { return SubItemType.Action; }
        }
        public string Name
        {
            get { return "Shipping: residential / commercial check"; }
            set {  }
        }
        /// <summary>
        /// The new modifier hides the base Show, so only calls made through this class's type
        /// publish the event. A call through a base-class reference runs the base method.
        /// </summary>
        public new void Show()
        {
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }
        #region Commands
        /// <summary>
        /// Closes the popup without saving. Edits stay in the properties until Item is set again.
        /// </summary>
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    },
                   (param) => { return true; });
                return _CancelCommand;
            }
        }
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // The provider is resolved on each save rather than held in a field.
                            var wizardProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            var savedItem = this.DatabaseItem;
                            // First save: DatabaseID is null, so the record is inserted and the
                            // returned id is kept. If Insert returns 12, DatabaseID becomes 12,
                            // and every later save updates record 12 instead of adding a new one.
                            if (DatabaseID != null)
                                wizardProvider.Update(savedItem);
                            else
                                DatabaseID = wizardProvider.Insert(savedItem);
                            // Both saved events carry the same id. They are published only after
                            // the database call succeeds.
                            this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            this._EventAggregator.GetEvent<ActionItemSavedEvent>().Publish(DatabaseID.Value);
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception exc)
                        {
                            // Any failure in resolving, saving or publishing lands here. The error
                            // is shown as a message and the window is left open, so the user can
                            // retry.
                            var message = new Message
                            {
                                Title = "Database Error",
                                MessageContents = "Error saving action item: " + exc.Message,
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    },
                    (param) => { return true; });
                return _SaveCommand;
            }
        }
        /// <summary>
        /// Builds the stored record from the current state. When no id or parent event id is set,
        /// -542 is written in their place.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                var savedItem = new WizardEventSubItem();
                if (this.DatabaseID.HasValue)
                    savedItem.DatabaseID = DatabaseID.Value;
                else
                    savedItem.DatabaseID = -542;
                if (this.EventParentID != null)
                    savedItem.EventID = EventParentID.Value;
                else
                    savedItem.EventID = -542;
                // Item is a fresh snapshot of the settings. Join type And and item type Action are
                // fixed for every record.
                savedItem.Item = this.Item;
                savedItem.Name = this.Name;
                savedItem.JoinType = SubItemJoinType.And;
                savedItem.ItemType = SubItemType.Action;
                return savedItem;
            }
        }
        #endregion
    }
}
