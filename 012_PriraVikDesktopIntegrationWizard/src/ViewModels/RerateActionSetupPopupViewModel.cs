/*
 * Edits the settings of a re-rate shipment action inside the integration wizard and stores them as
 * a wizard event sub-item. The constructor loads every registered IRate provider, preselects the
 * one the transaction store resolves, and records ShipmentRateAfterProcess on the editing event
 * type. The Item property converts between this view model's fields and a RateActionSettings
 * object: its getter builds a new object and its setter loads one back, choosing a provider by
 * type name. SaveCommand checks ValidationErrors, then inserts or updates the sub-item holding
 * Item, publishes its id and minimizes the popup. EventParentID must be set before Save runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Actions;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.FileSystem;
using PriraVik.Client.Infrastructure.Adapters.Resources;
using PriraVik.Client.Infrastructure.Adapters.Validation;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Integration.Business.Interfaces;
using PriraVik.DataHelper;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.BusinessObjects.Shipping.Actions;
using System.Windows.Controls;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;


namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels
{
    public class RerateActionSetupPopupViewModel : PriraVik.Client.Infrastructure.PopupViewModelBase, IRerateActionSetupPopupViewModel, PriraVik.Client.Infrastructure.IViewModel, PriraVik.Client.Infrastructure.IntegrationWizard.ISubItemControl
    {
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        public RerateActionSetupPopupViewModel(PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views.IRerateActionSetupPopupView view, Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator, global::Unity.IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry) : base(view, container, "Re-rate shipment action", "Link Shipping Interactions", "RerateShipmentAction", PriraVik.Client.Infrastructure.PopupWindowState.Minimized)
        {
            RateProviders = new List<IRate>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            this.AccountNumber = "";
            // Replaces the list assigned above with every IRate registered in the container. Its
            // order matters because the Item setter falls back to the first entry.
            this.RateProviders = _Container.ResolveAll<IRate>().ToList<IRate>();
            PriraVik.Client.Infrastructure.Services.ITransactionStore transactionStore = _Container.Resolve<PriraVik.Client.Infrastructure.Services.ITransactionStore>();
            // A result that is not an IRate throws InvalidCastException here. A null result passes
            // through and leaves no provider selected.
            this.SelectedRateProvider = (PriraVik.BusinessObjects.Shipping.IRate)transactionStore.ResolveTransacationProvider(typeof(PriraVik.BusinessObjects.Shipping.IRate));
            // Set the type now.
            PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType eventType = _Container.Resolve<IEditingEventType>();
            // Setting the type at construction means the resolved IEditingEventType already names
            // ShipmentRateAfterProcess before the popup is shown or saved.
            eventType.ObjectType = typeof(PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions.ShipmentRateAfterProcess);
        }

        public PriraVik.BusinessObjects.Shipping.IRate SelectedRateProvider
        {
            get { return _SelectedRateProvider; }
            set
            {
                _SelectedRateProvider = value;
                this.OnPropertyChanged("SelectedRateProvider");
            }
        }

        /// <summary>
        /// The setter raises no property change, so a view bound to this list does not refresh when
        /// it is replaced.
        /// </summary>
        public List<IRate> RateProviders
        {
            get { return _RateProviders; }
            set
            {
                _RateProviders = value;
            }
        }

        public bool OverrideAccount
        {
            get { return _OverrideAccount; }
            set
            {
                _OverrideAccount = value;
                this.OnPropertyChanged("OverrideAccount");
            }
        }

        /// <summary>
        /// The value is kept as typed and is trimmed only when copied into Item. No change
        /// notification is raised.
        /// </summary>
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
            }
        }

        /// <summary>
        /// Null means the sub-item has not been stored yet. Save then inserts it and keeps the
        /// returned id, so later saves update that same record.
        /// </summary>
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }
        /// <summary>
        /// Save casts this to int, so a null value there throws InvalidOperationException.
        /// </summary>
        public int? EventParentID
        {
            get { return _EventParentID; }
            set { _EventParentID = value; }
        }

        private Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        private global::Unity.IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        private IRate _SelectedRateProvider;
        private List<IRate> _RateProviders;
        private bool _OverrideAccount;
        private string _AccountNumber;
        private int? _DatabaseID;
        private int? _EventParentID;

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param => {
                        // A non-empty ValidationErrors string blocks the save. That same text
                        // becomes the body of the displayed message.
                        if (ValidationErrors.Length > 0)
                        {
                            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message { Title = "Save Error", MessageContents = ValidationErrors };
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                        }
                        else
                        {
                            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider iIntegrationWizardEventProvider = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider>();
                            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider iIntegrationWizardEventSubItemProvider = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>();

                            PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem newEventSubItem = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
                            newEventSubItem.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Action;
                            // Reading Item builds a fresh RateActionSettings from the current
                            // fields, so the stored item reflects the popup's state at the moment
                            // of saving.
                            newEventSubItem.Item = this.Item;
                            newEventSubItem.Name = "Re-rate package details";
                            newEventSubItem.EventID = (int)this.EventParentID;

                            // The id decides between update and insert. Without storing the
                            // inserted id below, each save would add another sub-item.
                            if (this.DatabaseID != null)
                            {
                                newEventSubItem.DatabaseID = (int)this.DatabaseID;
                                iIntegrationWizardEventSubItemProvider.Update(newEventSubItem);
                            }
                            else
                            {
                                int id = iIntegrationWizardEventSubItemProvider.Insert(newEventSubItem);
                                this.DatabaseID = id;
                            }
                            // The id is always non-null at this point, because it was either
                            // already set or was just assigned from Insert.
                            this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.IntegrationWizard.LogicItemSavedEvent>().Publish((int)this.DatabaseID);
                            this.WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Minimized;
                        }
                    }
                        , param => true
                    );
                }
                return _SaveCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Cancel only minimizes the popup. Edited field values stay in this view model
                    // and are not reverted.
                    _CancelCommand = new RelayCommand(param => {
                        this.WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Minimized;
                    }
                        , param => true
                    );
                }
                return _CancelCommand;
            }
        }

        #region ISubItemControl Members

        public object Item
        {
            get
            {
                PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions.RateActionSettings item = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions.RateActionSettings();

                // Normalizing null to an empty string keeps Trim from throwing. As a side effect,
                // reading Item also updates AccountNumber.
                if (this.AccountNumber == null)
                    this.AccountNumber = "";

                item.AccountNumber = this.AccountNumber.Trim();
                item.OverrideAccountNumber = this.OverrideAccount;

                // The provider is stored by its runtime type's full name, which the setter matches
                // exactly. With no provider selected, RatingEngineType keeps whatever default
                // RateActionSettings gives it.
                if (this.SelectedRateProvider != null)
                    item.RatingEngineType = this.SelectedRateProvider.GetType().FullName;
                
                return item;
           }
            set
            {
                if (value != null && value is PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions.RateActionSettings)
                {
                    PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions.RateActionSettings item = (PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions.RateActionSettings)value;

                    // A null stored account number becomes "" so later Trim calls in Item and
                    // ValidationErrors do not throw.
                    if (item.AccountNumber == null)
                        this.AccountNumber = "";
                    else
                        this.AccountNumber = item.AccountNumber.Trim();
                    this.OverrideAccount = item.OverrideAccountNumber;

                    // The first provider is the default, and the loop below overrides it on an
                    // exact name match. For example, with providers [A, B] and a stored name equal
                    // to B's full type name, B is selected. An unknown or blank name leaves A
                    // selected. Because the loop does not break, the last matching provider wins.
                    if (this.RateProviders.Count > 0)
                    {
                        this.SelectedRateProvider = this.RateProviders[0];
                    }
                    if (item.RatingEngineType != null && item.RatingEngineType.Trim() != "")
                    {
                        foreach (IRate rate in this.RateProviders)
                        {
                            if (rate.GetType().FullName == item.RatingEngineType)
                                this.SelectedRateProvider = rate;
                        }
                    }
                }
                else
                {
                    // For null or any other type, only the provider is reset to the first entry.
                    // AccountNumber and OverrideAccount keep their current values.
                    if (this.RateProviders.Count > 0)
                    {
                        this.SelectedRateProvider = this.RateProviders[0];
                    }
                }
            }
        }

        /// <summary>
        /// Reports the settings type that Item produces and accepts.
        /// </summary>
        public Type ItemType
        {
            get { return typeof(PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions.RateActionSettings); }
        }

        /// <summary>
        /// The name is fixed, and assignments to it are discarded.
        /// </summary>
        public string Name
        {
            get { return "Rate Package"; }
            set
            {
            }
        }

        public void Show()
        {
            if(this != null)
            {
                // Publishing this view model on OpenPopupWindow is what brings the popup up.
                // Nothing here changes WindowState directly.
                this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(this);
            }
        }

        public PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get { return PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Action; }
        }

        /// <summary>
        /// Returns "" when valid. SaveCommand relies on this by testing Length, so a null return
        /// would throw there.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                // An account number is required only when override is on. A whitespace-only value
                // counts as empty because it is trimmed before comparison.
                if (this.OverrideAccount)
                {
                    if ((this.AccountNumber == null) || (this.AccountNumber.Trim() == ""))
                        return "An account number is requried if the override account checkbox is selected.";
                }
                return "";
            }
        }
        #endregion
    }
}
