/*
 * Backs the popup where a user sets up a mode optimization action. The constructor fills the
 * choice lists and a default service list, then Clear applies the default selections. Item
 * converts between the bound properties and a ModeOptimizationSettings object in both directions.
 * DatabaseItem wraps that object in a WizardEventSubItem, and SaveCommand inserts or updates it
 * through a provider resolved from the container, publishes the saved ID and hides the popup.
 * DatabaseID is the shared state between saves: null means nothing is stored yet, so the first
 * save inserts and later saves update the same row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using System.Reflection;
using System.Collections.ObjectModel;
using Unity;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Win32;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Progress.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Eventing;
using PriraVik.Client.Infrastructure.Progress;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utility;

using PriraVik.Desktop.Link.ShippingModeOptimization.Actions;
using PriraVik.Desktop.Link.ShippingModeOptimization.Models;
using PriraVik.Desktop.Link.ShippingModeOptimization.Views;
using PriraVik.Desktop.Link.ShippingModeOptimization.Properties;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.ViewModels
{
    public class ModeOptimizationActionSetupPopupViewModel : PopupViewModelBase, IModeOptimizationActionSetupPopupViewModel, ISubItemControl
    {
        #region private
        /// <summary>
        /// Injected services; the container is kept so SaveCommand can resolve the sub-item
        /// provider when it runs, not at construction.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private OptimizationType _OptimizationType;
        private RateEngineToUse _Engine;
        private ObservableCollection<ServiceItem> _ServicesToOptimize;
        
        private bool _VerifiedWithCustomer;
        private bool _WaitDialog;
        private string _MessageField;
        private string _DataField;
        private int? _DatabaseID;
        private int? _EventParentID;
        #endregion

        #region constructor
        /// <summary>
        /// The base call starts the popup Hidden, so nothing is visible until Show publishes it.
        /// ServicesList must be set before populateVars, which reads its Count and would fail on a
        /// null collection. Clear runs last so the defaults it sets are the starting values.
        /// </summary>
        public ModeOptimizationActionSetupPopupViewModel(IModeOptimizationActionSetupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Mode Optimization", Models.ModuleName.Name, "ModeOptimization", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            ServicesList = new ObservableCollection<ServiceItem>();
             
            populateVars();
            Clear();
        }
        #endregion
        
        private void populateVars()
        {
            // Builds the field choices: "None", then "Integration Key 1" to "Integration Key 25"
            // (i runs 1 to 25 because the test is i<26), then three reference fields, 29 entries
            // in all. The defaults in Clear name entries from this list.
            List<String> temp = new List<string>();
            temp.Add("None");

            for (int i=1; i<26; i++)
            {
                temp.Add("Integration Key " + i.ToString());
            }

            temp.Add("Customer Reference");
            temp.Add("Invoice Number");
            temp.Add("PO Number");

            UpdateFields = temp;

            List<OptimizationType> types = new List<OptimizationType>();
            // Lists every OptimizationType value in the order Enum.GetValues returns them; Engines
            // below is built the same way from RateEngineToUse.
            foreach (object r in Enum.GetValues(typeof(OptimizationType)))
            {
                types.Add((OptimizationType) r);
            }

            OptimizationTypes = types;

            List<RateEngineToUse> engines = new List<RateEngineToUse>();
            foreach (object r in Enum.GetValues(typeof (RateEngineToUse)))
            {
                engines.Add((RateEngineToUse) r);
            }


            Engines = engines;

            // The constructor has just assigned an empty collection, so during construction this
            // branch always runs. It replaces the collection instance, and that raises
            // ServicesList change notification.
            if (ServicesList.Count == 0)   // build default services list
            {
                // Nine default services: InternationalEconomy, Ground and PriraVikFreight start
                // unselected, and the other six start selected.
                ServicesList = new ObservableCollection<ServiceItem>(new List<ServiceItem>()
                    {
                        new ServiceItem(ServiceType.InternationalEconomy, false ),                        
                        new ServiceItem(ServiceType.InternationalEconomyDirectDistribution, true),  
                        new ServiceItem(ServiceType.InternationalGround, true),  
                        new ServiceItem(ServiceType.InternationalGroundDistribution, true),  
                        new ServiceItem(ServiceType.Ground, false ),
                        new ServiceItem(ServiceType.PriraVikInternationalPriority, true),  
                        new ServiceItem(ServiceType.InternationalPriorityDirectDistribution, true),
                        new ServiceItem(ServiceType.InternationalPriorityFreight, true),  
                        new ServiceItem(ServiceType.PriraVikFreight, false ),
                    });
            }
        }

        /// <summary>
        /// These choice lists are plain auto-properties that raise no change notification of their
        /// own, so the view only sees the values set during construction.
        /// </summary>
        public List<string> UpdateFields { get; set; } 
        public List<OptimizationType> OptimizationTypes { get; set; } 

        /// <summary>
        /// property for what type of optimization
        /// </summary>
        public OptimizationType OptimizationType
        {
            get { return _OptimizationType; }
            // Each setter stores the value and then notifies under the property's own name so
            // bound controls refresh. The setter does not compare with the old value, so it
            // notifies even when the value is unchanged.
            set { _OptimizationType = value; OnPropertyChanged("OptimizationType"); }
        }

        public List<RateEngineToUse> Engines { get; set; } 


        /// <summary>
        /// property for which rating engine to use
        /// </summary>
        public RateEngineToUse Engine
        {
            get { return _Engine; }
            set { _Engine = value; OnPropertyChanged("Engine"); }
        }

         


        public ObservableCollection<ServiceItem> ServicesList
        {
            get { return _ServicesToOptimize; }
            set { _ServicesToOptimize = value; OnPropertyChanged("ServicesList"); }
        }
         

        /// <summary>
        /// Property for if the popup has been updated with stored settings
        /// </summary>
        public bool VerifiedWithCustomer
        {
            // Set to true only by the Item setter when stored settings are loaded, and reset to
            // false by Clear.
            get { return _VerifiedWithCustomer; }
            set { _VerifiedWithCustomer = value; OnPropertyChanged("VerifiedWithCustomer"); }
        }

        /// <summary>
        /// property for if the dialog will show the wait dialog to the customer
        /// </summary>
        public bool WaitDialog
        {
            get { return _WaitDialog; }
            set { _WaitDialog = value; OnPropertyChanged("WaitDialog"); }
        }
         
        /// <summary>
        /// automation field which tells where to store the optimization status
        /// </summary>
        public string MessageField
        {
            get { return _MessageField; }
            set { _MessageField = value; OnPropertyChanged("MessageField"); }
        }

        /// <summary>
        /// field which tells where to find the shipment ids
        /// </summary>
        public string DataField
        {
            get { return _DataField; }
            set { _DataField = value; OnPropertyChanged("DataField"); }
        }



        #region button methods
        /// <summary>
        /// wrapper method to clear errors, and reset back to default state
        /// </summary>
        void Clear()
        {
            // helps with refocus clearning
            FocusStart = false;
            // Defaults: no optimization, the Sender rate engine, shipment IDs read from
            // Integration Key 1, and status written to Integration Key 25. ServicesList is left as
            // it is.
            OptimizationType = OptimizationType.None; 
            Engine = RateEngineToUse.Sender; 
            DataField = "Integration Key 1";
            MessageField = "Integration Key 25";

            VerifiedWithCustomer = false;

            WaitDialog = false;
              
            FocusStart = true;
        }
        #endregion

        #region public members
        /// <summary>
        /// return the type of our model
        /// </summary>
        public Type ItemType
        {
            get { return typeof(ModeOptimizationSettings); }
        }

        /// <summary>
        /// set/ get our item
        /// </summary>
        public object Item
        {
            // Builds a fresh settings object on every read. ToList copies the list but not the
            // ServiceItem objects, so a later change to an item's Selected flag also shows in
            // settings that were already returned.
            get
            {
                ModeOptimizationSettings item = new ModeOptimizationSettings();

                item.DisplayWaitDialog = WaitDialog;
                item.OptimizationDataField = DataField;
                item.OptimizationStatusField = MessageField;
                item.OptimizeType = OptimizationType;
                item.RatingEngine = Engine; 
                item.Services = ServicesList.ToList();

                return item;
            }
            set
            {
                // Any value that is not a ModeOptimizationSettings, null included, is ignored and
                // the current values are kept.
                if (value is ModeOptimizationSettings)
                {
                    ModeOptimizationSettings item = (ModeOptimizationSettings)value;
                     
                    WaitDialog = item.DisplayWaitDialog; 
                    OptimizationType = item.OptimizeType;
                    DataField = item.OptimizationDataField;
                    MessageField = item.OptimizationStatusField;
                    Engine = item.RatingEngine;
                     
                    VerifiedWithCustomer = true;

                    // Refills the existing collection instead of replacing it, so bindings keep
                    // the same instance. If item.Services is null, the foreach throws after the
                    // scalar fields have already been assigned.
                    ServicesList.Clear();
                    foreach (ServiceItem s in item.Services)
                        ServicesList.Add(s);
                }
            }
        }

        public string ValidationErrors
        {
            // Always empty, so this item never reports validation errors.
            get { return ""; }
        }      

        /// <summary>
        /// id of our item in db
        /// </summary>
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }

        /// <summary>
        /// id of event item in db
        /// </summary>
        public int? EventParentID
        {
            get { return _EventParentID; }
            set { _EventParentID = value; }
        }

        /// <summary>
        /// return the type of event item this is
        /// </summary>
        public SubItemType SubItemType
        {
            get { return SubItemType.Action; }
        }

        /// <summary>
        /// the name of our item which will appear in the list
        /// </summary>
        public string Name
        {
            // Fixed display text; assignments are discarded, so DatabaseItem always stores this
            // same name.
            get
            {
                return "Shipping: mode optimization";
            }
            set
            {
                // empty b/c prop is read only
            }
        }

        /// <summary>
        /// wrapper method to show the popup
        /// </summary>
        public void Show()
        {
            // Publishes this view model on OpenPopupWindow; whichever subscriber handles that
            // event opens it, and WindowState is not changed here.
            _EventAggregator
                .GetEvent<OpenPopupWindow>()
                .Publish(this);
        }
        #endregion

        #region commands
        /// <summary>
        /// Created once on first read and then cached. It can always execute, and it only hides the
        /// popup, so edited values are not reverted and show again on the next Show.
        /// </summary>
        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                        {
                            WindowState = PopupWindowState.Hidden;
                        },
                    param => true);
                }

                return _CancelCommand;
            }
        }

       
        RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The provider is resolved on each save. With DatabaseID null,
                            // Insert's result becomes the new DatabaseID, so a second save of the
                            // same popup goes to Update instead of inserting twice.
                            IIntegrationWizardEventSubItemProvider r = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                            WizardEventSubItem wesi = DatabaseItem;
                            if (DatabaseID != null)
                            {
                                r.Update(wesi);
                            }
                            else
                            {
                                DatabaseID = r.Insert(wesi);
                            }

                            // Both saved events carry the same ID. They are published, and the
                            // popup hidden, only when the database call succeeded.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            _EventAggregator.GetEvent<ActionItemSavedEvent>().Publish(DatabaseID.Value);

                            WindowState = PopupWindowState.Hidden;
                        }
                        catch (Exception ex)
                        {
                            // On any exception the popup stays open and a "Database Error" message
                            // with the exception text is published instead of rethrowing.
                            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message { Title = "Database Error", MessageContents = "Error saving action item: " + ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    },
                    param => true);
                }

                return _SaveCommand;
            }
        }
        #endregion
          

        #region private members
        /// <summary>
        /// Snapshot for persistence, rebuilt on each read. A null DatabaseID or EventParentID is
        /// replaced by -542. Reading Item here captures the current field values at save time.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem item = new WizardEventSubItem();
                if (DatabaseID != null)
                    item.DatabaseID = DatabaseID.Value;
                else
                    item.DatabaseID = -542;

                if (EventParentID != null)
                    item.EventID = EventParentID.Value;
                else
                    item.EventID = -542;

                item.Item = Item;
                item.Name = Name;

                // these item types are statically set on any sub items for this action
                item.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.Action;
                item.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Action; 

                return item;
            }
        }
        #endregion
    }
}
