/*
 * Backs a popup where the user picks one desktop module from a fixed, name-sorted list and an
 * And/Or join, and saves that choice as a logic sub-item of an integration wizard event. The
 * constructor fills the join and module lists, then clears the selection. Item converts between
 * the selection and an ActiveModuleLogicSettingItem in both directions. SaveCommand wraps Item in
 * a WizardEventSubItem through DatabaseItem and inserts or updates it through a provider resolved
 * from the container. It then publishes the saved ID so the wizard can react, and closes the
 * popup.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Containers;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Logic;
using PriraVik.Desktop.Integration.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class ModuleActiveLogicSettingsPopupViewModel : PopupViewModelBase, IModuleActiveLogicSettingsPopupViewModel, ISubItemControl
    {
        #region Variables

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        private Modules _Selected = null;
        private JoinOperation _JoinType = JoinOperation.And;

        List<JoinOperation> _Joins = null;
        string _Description = null;

        RelayCommand _SaveCommand;
        RelayCommand _CancelCommand;
        RelayCommand _ClearCommand;
        
        #endregion

        #region Constructor

        public ModuleActiveLogicSettingsPopupViewModel(IModuleActiveLogicSettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Active Module Logic", "Link User Interface", "ActiveModuleLogic", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Starts with And so that Item and DatabaseItem have a defined join even if the user
            // never touches the join selector.
            JoinType = JoinOperation.And;

            // Offers only And and Or, which are exactly the two values DatabaseItem maps onto
            // SubItemJoinType.
            Joins = new List<JoinOperation>();
            Joins.Add(JoinOperation.And);
            Joins.Add(JoinOperation.Or);

            // Must run before any Item assignment, because the Item setter can only restore a
            // selection by searching Modules.
            LoadModuleList();
            Clear();
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
        }

        #endregion

        #region Methods

        private void LoadModuleList()
        {
            // Each entry pairs a display name with the full type name of a module view model. The
            // type name is what gets persisted, so it must match the stored ViewModelTypeName for
            // a saved item to be reselected.
            Modules = new List<Modules>();
            Modules.Add(new Modules() { Name = "Shipping", TypeName = "PriraVik.Desktop.Shipping.ViewModels.ShippingViewModel" });
            Modules.Add(new Modules() { Name = "Pickups", TypeName = "PriraVik.Desktop.Pickups.ViewModels.PickupViewModel" });
            Modules.Add(new Modules() { Name = "Rating", TypeName = "PriraVik.Desktop.Rating.ViewModels.RatingViewModel" });
            Modules.Add(new Modules() { Name = "Tracking", TypeName = "PriraVik.Desktop.Tracking.ViewModels.TrackingViewModel" });
            Modules.Add(new Modules() { Name = "Address Checker", TypeName = "PriraVik.Desktop.AddressVerification.ViewModels.AddressCheckerViewModel" });
            Modules.Add(new Modules() { Name = "PriraVik Locator", TypeName = "PriraVik.Desktop.Locator.ViewModels.LocatorViewModel" });
            // Sorts by display name, so the list reads Address Checker, Pickups, PriraVik Locator,
            // Rating, Shipping, Tracking. The list is replaced by a new one rather than sorted in
            // place.
            Modules = Modules.OrderBy(k => k.Name).ToList();
          
            OnPropertyChanged("Modules");
        }
        
        #endregion

        #region Properties

        public List<Modules> Modules { get; set; }

        public Modules Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        /// <summary>
        /// The setter raises no change notification, so the list is expected to be set once, in the
        /// constructor.
        /// </summary>
        public List<JoinOperation> Joins
        {
            get { return _Joins; }
            set { _Joins = value; }
        }
        #endregion

        #region Methods

        private void Clear()
        {
            // A null selection is what ValidationErrors reports as "Please select module."
            Selected = null;
        }

        public void Show()
        {
            if(this != null)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }
        #endregion

        #region Properties

        public JoinOperation JoinType
        {
            get { return _JoinType; }
            set
            {
                _JoinType = value;
                OnPropertyChanged("JoinType");
            }
        }

        public string Name
        {
            get { return "Module Active"; }
            set
            {
                _Description = value;
                OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            // Returns Name, so the description saved by DatabaseItem is the fixed text "Module
            // Active" whatever was assigned.
            get { return Name; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
        #endregion

        #region ISubItemsControl

        public int? DatabaseID { get; set; }
        public int? EventParentID { get; set; }

        public Type ItemType
        {
            get
            {
                return typeof(ActiveModuleLogicSettingItem);
            }
        }

        public PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get
            {
                return SubItemType.Logic;
            }
        }

        public string ValidationErrors
        {
            get
            {
                string items = "";
                // Rejects a missing selection and also an entry whose TypeName is null or only
                // whitespace. An empty string means the item is valid.
                if (Selected == null || Selected.TypeName == null || Selected.TypeName.Trim() == "")
                    return "Please select module.";
                return items;
            }
        }

        public object Item
        {
            get
            {

                // Builds a new object on every read, so changing the returned item does not change
                // this view model.
                ActiveModuleLogicSettingItem item = new ActiveModuleLogicSettingItem();
                item.JoinType = JoinType;
                // With no selection, ViewModelTypeName keeps the class's default value.
                if (Selected != null) item.ViewModelTypeName = Selected.TypeName;

                return item;
            }
            set
            {
                // Values of any other type, and null, are ignored and leave the current state
                // unchanged.
                if (value != null && value is ActiveModuleLogicSettingItem)
                {
                    ActiveModuleLogicSettingItem aitem = (ActiveModuleLogicSettingItem)value;
                    JoinType = aitem.JoinType;

                    // Reselects by type name. For example, a stored
                    // "PriraVik.Desktop.Rating.ViewModels.RatingViewModel" selects the Rating
                    // entry, while an unknown name leaves Selected as it was.
                    if (Modules != null)
                        if (Modules.Count(k => k.TypeName == aitem.ViewModelTypeName) > 0)
                            Selected = Modules.First(k => k.TypeName == aitem.ViewModelTypeName);
                }
            }
        }
        #endregion

        #region Commands
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Created on the first read and then reused. Its can-execute always returns
                    // true, so Save stays enabled even when ValidationErrors is not empty.
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            IIntegrationWizardEventSubItemProvider subitemDataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            // Taking a snapshot through DatabaseItem packs the current Item, name
                            // and join into the record that gets stored.
                            WizardEventSubItem item = DatabaseItem;

                            //updat or insert
                            if (DatabaseID.HasValue)
                                subitemDataProvider.Update(item);
                            else
                                DatabaseID = subitemDataProvider.Insert(item);

                            //Notify Wizard
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);

                            //Close Window
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception requestException)
                        {
                            // Any failure in resolving, inserting, updating or publishing ends up
                            // here. The popup stays open, and if Insert failed, DatabaseID stays
                            // null so the next save tries another insert.
                            Message message = (new Message() { Title = "Database Error", MessageContents = "Error saving logic item: " + requestException.Message });
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }

                    }, param => true);
                }
                return _SaveCommand;
            }
        }

        private PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem DatabaseItem
        {
            get
            {
                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem i = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
                
                // The stored ID marks the record as existing. Without one, -500 is placed in its
                // place.
                if (DatabaseID.HasValue)
                    i.DatabaseID = DatabaseID.Value;
                else
                    i.DatabaseID = -500;

                // Without a parent event ID, -500 is placed in the same way.
                if (EventParentID.HasValue)
                    i.EventID = EventParentID.Value;
                else
                    i.EventID = -500;

                i.Item = Item;
                i.Name = Description;
                // Maps the GUI join enum onto the storage enum. Any value other than And or Or
                // leaves i.JoinType at its default.
                if (JoinType == JoinOperation.And)
                    i.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.And;
                else if (JoinType == JoinOperation.Or)
                    i.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.Or;

                i.ItemType = SubItemType.Logic;
                return i;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Closes without saving, and the current selection is kept.
                        WindowState = PopupWindowState.Closed;
                    }, param => true);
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
                        // Only the module selection is reset; JoinType and the IDs keep their
                        // values. FocusStart is then set to true so the view can move focus back
                        // to its first control.
                        Clear();
                        FocusStart = true;
                    }, param => true);
                return _ClearCommand;
            }
        }

        #endregion
    }
}
