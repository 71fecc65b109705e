/*
 * Backs a modal popup for editing one secured item: its key, description, default value, enabled
 * state and the set of denied choices. Data enters through the write-only SecuredItem property,
 * which copies the item's fields and builds a fresh AllowedItem list from its selection fields,
 * checking the entries whose keys are denied. The five visibility properties have no setters and
 * are computed from _defaultAllowed, GroupValue and whether the list has entries, so
 * DefaultsVisiblity must raise their notices whenever those inputs change.
 * CreateSecuredItemCommand turns the current fields back into a SecuredItem and either updates or
 * adds it through the security provider before closing the popup. RoleId is not loaded with the
 * item, so the caller sets it before a save.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Security.Configuration.Models;
using PriraVik.Security.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Security.Configuration.ViewModels
{
    /// <summary>
    /// Secured Item View Model
    /// </summary>
    public class SecuredItemPopupViewModel : PopupViewModelBase, ISecuredItemPopupViewModel
    {
        #region Fields

        /// <summary>
        /// These two strings are both the choices offered by EnabledDisabled and the values
        /// EnabledState is compared with on save; any EnabledState other than _Enabled, null
        /// included, saves as disabled.
        /// </summary>
        private const string _Enabled = "Enabled";
        private const string _Disabled = "Disabled";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ISecurityProvider _securityProvider;
        private string _Description;
        private string _KeyName;
        private string _DefaultValue;
        /// <summary>
        /// Holds the copy built in the SecuredItem setter; a checked entry (IsSelected true) marks
        /// a key that is denied, not one that is allowed.
        /// </summary>
        private List<AllowedItem> _AllowedItemList;
        private string _EnabledState;
        private AllowedItem _ListAllowedItem;
        private int? _DatabaseID;
        /// <summary>
        /// Not a bound property: the visibility getters see a new value only after
        /// DefaultsVisiblity raises their notices.
        /// </summary>
        private bool _defaultAllowed;
        private RelayCommand _CreateSecuredItemCommand;
        private RelayCommand _CancelCommand;
        /// <summary>
        /// Copied into the record on every save and sent as its role to the update call.
        /// </summary>
        private int _roleId;
        private bool _GroupValue;

        #endregion Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SecuredItemPopupViewModel"/> class.
        /// </summary>
        /// <param name="view">view of the widget</param>
        public SecuredItemPopupViewModel(ISecuredItemPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, PriraVik.Client.Infrastructure.Security.ISecurityProvider securityProvider)
            : base(view, container, "Edit Secured Item", "Security Configuration", "EditSecuredItemPopupView", PopupWindowState.Modal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _securityProvider = securityProvider;
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// allowed items visibility
        /// </summary>
        public Visibility AllowedItemsVisibility
        {
            // Shown only when defaults are allowed or the item is group based, and the list has at
            // least one entry; for example, _defaultAllowed false, GroupValue true and three
            // entries gives Visible.
            get
            {
                //default not allowed regardless of if something is selected and dont show if empty
                if (!_defaultAllowed && !GroupValue)
                {
                    return Visibility.Collapsed;
                }
                if (AllowedItemList == null || AllowedItemList.Count == 0
                    )
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public Visibility AllowedItemsVisibilityDefaultValue
        {
            // Same test as AllowedItemsVisibility, except that a group-based item always collapses
            // it; with _defaultAllowed true, GroupValue true and entries present, the result is
            // Collapsed here but Visible there.
            get
            {
                if (GroupValue)
                {
                    return Visibility.Collapsed;
                }
                //default not allowed regardless of if something is selected and dont show if empty
                if (!_defaultAllowed)
                {
                    return Visibility.Collapsed;
                }
                if (AllowedItemList == null || AllowedItemList.Count == 0
                    )
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public Visibility FieldStateVisible
        {
            // Hides the per-item state fields for group-based items.
            get
            {

                if (GroupValue)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility DefaultsAllowed
        {
            get
            {
                //default not allowed regardless of if something is selected or not
                if (_defaultAllowed)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility DefaultTextValue
        {
            // Visible only when defaults are allowed and the list is null or empty, so it shows a
            // free-text default exactly when the list-based default is hidden; for example,
            // _defaultAllowed true and zero entries gives Visible here and Collapsed for
            // AllowedItemsVisibilityDefaultValue.
            get
            {
                if (!_defaultAllowed)
                {
                    return
                        Visibility.Collapsed;
                }
                if (AllowedItemList == null || AllowedItemList.Count == 0
                    )
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Raises a notice for each derived visibility property, since they have no setters to do
        /// it; a new derived visibility property has to be added here or its binding will not
        /// refresh.
        /// </summary>
        private void DefaultsVisiblity()
        {
            OnPropertyChanged("AllowedItemsVisibility");
            OnPropertyChanged("DefaultTextValue");
            OnPropertyChanged("DefaultsAllowed");
            OnPropertyChanged("AllowedItemsVisibilityDefaultValue");
            OnPropertyChanged("FieldStateVisible");
        }

        /// <summary>
        /// enabled and dissabled list
        /// </summary>
        public List<string> EnabledDisabled
        {
            get
            {
                // Builds a new list on each read, holding the same two strings used for the save
                // comparison.
                return new List<string>() { _Enabled, _Disabled };
            }
        }

        /// <summary>
        /// description
        /// </summary>
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// keyname
        /// </summary>
        public string KeyName
        {
            get
            {
                return _KeyName;
            }
            set
            {
                _KeyName = value;
                OnPropertyChanged("KeyName");
            }
        }

        /// <summary>
        /// default value
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                _DefaultValue = value;
                OnPropertyChanged("DefaultValue");
            }
        }

        /// <summary>
        /// list of checkboxes with selectable if defined
        /// </summary>
        public List<AllowedItem> AllowedItemList
        {
            get
            {
                return _AllowedItemList;
            }
            set
            {
                // Replacing the list refreshes the visibility properties, but checking or
                // unchecking an entry inside it does not, because that does not go through this
                // setter.
                _AllowedItemList = value;
                OnPropertyChanged("AllowedItemList");
                DefaultsVisiblity();
            }
        }

        public string EnabledState
        {
            get
            {
                return _EnabledState;
            }
            set
            {
                _EnabledState = value;
                OnPropertyChanged("EnabledState");
            }
        }

        public AllowedItem ListAllowedItem
        {
            get
            {
                return _ListAllowedItem;
            }
            set
            {
                // A null selection leaves DefaultValue as it was instead of clearing it.
                _ListAllowedItem = value;
                // The item picked in the Default Value list is the default saved.
                if (value != null)
                    DefaultValue = value.Key;
                OnPropertyChanged("ListAllowedItem");
            }
        }

        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
                OnPropertyChanged("DatabaseID");
            }
        }

        #endregion Properties

        #region Command Interface

        /// <summary>
        /// Gets CreateSecuredItem command.
        /// </summary>
        public ICommand CreateSecuredItemCommand
        {
            get
            {
                // Built once and cached. The lambda reads the fields when it runs, not when it is
                // created, so it saves whatever values are current at that moment; its CanExecute
                // always returns true.
                if (_CreateSecuredItemCommand == null)
                    _CreateSecuredItemCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            SecuredItem si = new SecuredItem();
                            si.DatabaseID = _DatabaseID;
                            si.DefaultValue = _DefaultValue;
                            // Only an exact match with _Enabled counts as enabled.
                            if (_EnabledState == _Enabled)
                                si.IsDiabled = false;
                            else
                                si.IsDiabled = true;
                            // Each checked entry adds its key to DeniedItems in list order; a null
                            // list saves an empty denied set.
                            if (_AllowedItemList != null)
                                foreach (AllowedItem item in _AllowedItemList)
                                {
                                    if (item.IsSelected)
                                        si.DeniedItems.Add(item.Key);
                                }
                            // Every record saved from this popup is marked as set.
                            si.IsSet = true;
                            si.KeyName = _KeyName;
                            si.RoleID = _roleId;

                            //Update the secured item
                            if (_DatabaseID.HasValue && _DatabaseID.Value > 0)
                            {
                                // Reached only when DatabaseID is above zero; a null, zero or
                                // negative ID takes the add branch. RoleID came from the int
                                // _roleId just above, so its Value is present.
                                _securityProvider.SecuredItem_Update(_DatabaseID.Value,
                                  si.KeyName,
                                  si.DefaultValue,
                                  si.IsSet,
                                  si.IsDiabled,
                                  si.DeniedItems
                                  , si.RoleID.Value
                                  );
                                _defaultAllowed = si.DefaultAllowed;
                                // The popup closes only after the provider call returns, so if the
                                // call throws, the popup stays open and the catch shows the error.
                                WindowState = PopupWindowState.Closed;
                            }
                            else //Create secured item
                            {
                                // The ID returned by the add is stored on the record before it is
                                // published, so SecuredItemAdd subscribers receive it with its new
                                // ID; the update branch publishes no event.
                                si.DatabaseID = _securityProvider.SecuredItem_Add(si);
                                _defaultAllowed = si.DefaultAllowed;
                                WindowState = PopupWindowState.Closed;
                                _EventAggregator.GetEvent<SecuredItemAdd>().Publish(si);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure in either branch is reported by publishing
                            // DisplayMessageEvent; the fields keep their values, so the user can
                            // change them and save again.
                            Message msg = new Message();
                            msg.MessageContents = ex.Message.ToString();
                            msg.Title = "Error adding secured item";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    },
                    param => true);
                return _CreateSecuredItemCommand;
            }
        }

        /// <summary>
        /// Gets or sets the Cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // Built once like the save command; it closes the popup and publishes
                // SecuredItemCancel without touching any field or calling the provider.
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(
                    param =>
                    {
                        try
                        {
                            WindowState = PopupWindowState.Closed;
                            _EventAggregator.GetEvent<SecuredItemCancel>().Publish("Cancel");
                        }
                        catch (Exception ex)
                        {
                            Message msg = new Message();
                            msg.MessageContents = ex.Message.ToString();
                            msg.Title = "Error canceling";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    },
                    param => true);

                return _CancelCommand;
            }
        }

        #endregion Command Interface

        #region Public Properties

        /// <summary>
        /// Implement if Dynamic Popup
        /// </summary>
        public PriraVik.Client.Infrastructure.Security.SecuredItem SecuredItem
        {
            set
            {
                // A null item is ignored and the previous contents stay.
                if (value != null)
                {
                    KeyName = value.KeyName;
                    DefaultValue = value.DefaultValue;
                    Description = value.Description;
                    DatabaseID = value.DatabaseID;

                    #region Group Value Decided Here!
                    // The GroupValue setter raises only its own notice; the visibility properties
                    // that depend on it refresh in the DefaultsVisiblity call at the end.
                    GroupValue = value.GroupBased;
                    #endregion

                    //CLONE selection fields to allowed items
                    var sourceCopy = new List<AllowedItem>();
                    if (value.SelectionFields != null)
                    {
                        // Entries are new objects, created unchecked from each field's name and
                        // key, so checking boxes in the popup never changes value.SelectionFields.
                        AllowedItem ai;
                        foreach (SelectionField sf in value.SelectionFields)
                        {
                            ai = new AllowedItem(sf.Name, sf.Key, false);
                            sourceCopy.Add(ai);
                        }
                    }

                    //Set all allowed items that are selected to be selected
                    foreach (string di in value.DeniedItems)
                    {
                        // For each denied key, every entry with that key is checked, and a key
                        // with no matching entry is dropped. For example, with fields A, B, C and
                        // denied keys B, X, only B is checked, and a save then writes DeniedItems
                        // as just B.
                        if (sourceCopy.Where(k => k.Key == di).Count() > 0)
                        {
                            foreach (AllowedItem ai in sourceCopy.Where(k => k.Key == di))
                            {
                                ai.IsSelected = true;
                            }
                        }
                    }

                    //set and clone into a new object list
                    AllowedItemList = sourceCopy;
                    // A true IsDiabled shows as Disabled; anything else shows as Enabled.
                    if (value.IsDiabled)
                        EnabledState = _Disabled;
                    else
                        EnabledState = _Enabled;
                    // The AllowedItemList setter above has already raised the visibility notices
                    // while _defaultAllowed still held its old value, so this second
                    // DefaultsVisiblity call is what brings the bindings in line with the loaded
                    // item.
                    _defaultAllowed = value.DefaultAllowed;
                    DefaultsVisiblity();
                }
            }
        }

        /// <summary>
        /// Not filled in by the SecuredItem setter; whatever is set here goes into the role of
        /// every record this popup saves.
        /// </summary>
        public int RoleId
        {
            get
            {
                return _roleId;
            }
            set
            {
                _roleId = value;
                this.OnPropertyChanged("RoleId");
            }
        }

        /// <summary>
        /// Setting this alone does not refresh the visibility properties that read it; they update
        /// only when DefaultsVisiblity runs.
        /// </summary>
        public bool GroupValue
        {
            get
            {
                return _GroupValue;
            }
            set
            {
                _GroupValue = value;
                this.OnPropertyChanged("GroupValue");
            }
        }

        #endregion Public Properties
    }
}
