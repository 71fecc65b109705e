/*
 * Backs a popup where the user picks one business object type, and the resulting event sub-item
 * listens for objects of that type being set to the screen. LoadTypes resolves a fixed set of type
 * names, keeps those that resolve and selects the first one. Item turns the selection into an
 * ObjectSetEventSettings holding the type's full name, and turns such a value back into a
 * selection. A PropertyChanged handler watches for the window opening and sets FocusStart after a
 * short background delay.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Containers;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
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
    public class ObjectSetEventPopupViewModel : PopupViewModelBase, IObjectSetEventPopupViewModel
    {
        #region Variables

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        /// <summary>
        /// Maps each resolved Type to its display text. The types are the keys, so each resolved
        /// type appears once.
        /// </summary>
        Dictionary<Type,string> _Types = null;
        /// <summary>
        /// A struct, so before the first assignment its Key is null. LoadTypes assigns it in the
        /// constructor.
        /// </summary>
        KeyValuePair<Type, string> _Selected;
        private int? _DatabaseID;
        private int? _EventParentID;

        #endregion

        #region Constructor

        public ObjectSetEventPopupViewModel(IObjectSetEventPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Link - Values Set To Screen", "Link User Interface", "ValueSetToScreen", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            LoadTypes();
            // The handler is registered after LoadTypes, so the change notifications that
            // LoadTypes raises pass through it before any WindowState change.
            PropertyChanged += new PropertyChangedEventHandler(SleepActionPopupViewModel_PropertyChanged);
        }
        #endregion

        #region Dispose

        public void Dispose()
        {
            try
            {
                // A new delegate over the same method and target counts as equal, so this removes
                // the handler added in the constructor.
                PropertyChanged -= new PropertyChangedEventHandler(SleepActionPopupViewModel_PropertyChanged);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Properties

        public Dictionary<Type, string> Types
        {
            get { return _Types; }
            set
            {
                _Types = value;
                OnPropertyChanged("Types");
            }
        }

        public KeyValuePair<Type,string> Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        #endregion

        #region Method

        private void LoadTypes()
        {
            Dictionary<Type,string> types = new Dictionary<Type,string>();

            // Type names that do not resolve come back null and are simply left out, so the
            // dictionary may hold fewer than six entries.
            Type sh = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Shipment");
            if (sh != null) types.Add(sh, "Shipment");

            Type re = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Returns");
            if (re != null) types.Add(re, "Return Shipment");

            Type pk = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Package");
            if (pk != null) types.Add(pk, "Packages");

            Type cm = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Commodity");
            if (cm != null) types.Add(cm, "Commodities");

            Type xt = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.ExtendedInformation");
            if (xt != null) types.Add(xt, "Shipment Extended Integration Keys");

            Type pu = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.BusinessObjects.Pickup.Models.Pickup");
            if (pu != null) types.Add(pu, "Pickup");

            Types = types;
            // First needs at least one resolved type, otherwise it throws. Dictionary enumeration
            // order is not guaranteed, so the default selection should not be assumed to be
            // "Shipment".
            Selected = Types.First();
        }

        private void SleepActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to WindowState changes, and only when the new state is Open.
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Open)
                {
                    BackgroundWorker wrkFocus = new BackgroundWorker();
                    wrkFocus.WorkerReportsProgress = true;
                    wrkFocus.WorkerSupportsCancellation = false;
                    // Setting false first means the later true is a change from the previous value
                    // rather than a repeat of it.
                    FocusStart = false;
                    wrkFocus.DoWork += delegate(object s, DoWorkEventArgs args)
                    {
                        // Waits about 100 ms on a pool thread, so the UI thread is not blocked
                        // while the window finishes opening.
                        System.Threading.Thread.Sleep(100);
                        return;
                    };
                    // When started from a thread with a synchronization context, such as the UI
                    // thread, this completion handler runs back on that thread.
                    wrkFocus.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                    {
                        FocusStart = true;
                        return;
                    };
                    wrkFocus.RunWorkerAsync();
                }
            }
        }

        #endregion

        #region ISubItemsControl

        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
            }
        }
        public int? EventParentID 
        {
            get
            {
                return _EventParentID;
            }
            set
            {
                _EventParentID = value;
            }
        }

        public object Item
        {
            get
            {
                // Stores the full type name rather than the Type itself, and the setter matches
                // against the same full name.
                return new ObjectSetEventSettings() { TypeName = _Selected.Key.FullName };
            }
            set
            {
                if (value != null && value is ObjectSetEventSettings)
                {
                    ObjectSetEventSettings e = (ObjectSetEventSettings)value;

                    // An unknown or unresolved type name leaves the current selection as it is.
                    if (Types.Count(k => k.Key.FullName == e.TypeName) > 0)
                        Selected = Types.First(k => k.Key.FullName == e.TypeName);
                }
            }
        }
        public Type ItemType 
        {
            get
            {
                return typeof(ObjectSetEventSettings);
            }
        }

        public string Name
        {
            get
            {
                // For example, a selected Packages entry gives "Listen for post load: Packages".
                // The setter discards any value assigned.
                return "Listen for post load: " + _Selected.Value;
            }
            set
            {
            }
        }
        public void Show()
        {
            if(this != null)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }

        public PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get
            {
                // Classed as an Event sub-item, unlike the logic popup, which reports Logic.
                return SubItemType.Event;
            }
        }

        public string ValidationErrors
        {
            get
            {
                // No condition is checked, so the popup always reports no errors, whatever the
                // selection.
                string items = "";
                return items;
            }
        }

        #endregion

    }
}
