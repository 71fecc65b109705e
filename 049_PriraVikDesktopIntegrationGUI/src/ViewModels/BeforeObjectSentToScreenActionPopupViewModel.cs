/*
 * Backs a popup where the user picks which business object type a before-sent-to-screen step
 * applies to. The constructor builds the list of types once from six fixed type names, keeping
 * only those GetTypes.ReturnType resolves. The choice round-trips through Item as a
 * BeforeObjectSetEventSettings holding the type's full name, and Name derives a display label from
 * it. Focus on reopen uses the same delayed FocusStart toggle as the additional field popup, with
 * a 100 ms delay.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataAccess;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Desktop.Integration.GUI.Events;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class BeforeObjectSentToScreenActionPopupViewModel : PopupViewModelBase, IBeforeObjectSentToScreenActionPopupViewModel
    {
        #region Constructor
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// LoadTypes has to run here, because Item and Name read _Selected.Key and _Selected.Value,
        /// which would otherwise be unset.
        /// </summary>
        public BeforeObjectSentToScreenActionPopupViewModel(IBeforeObjectSentToScreenActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Before Values Set To Screen", "Link User Interface", "ValueSetToScreen", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            LoadTypes();

            this.PropertyChanged += SleepActionPopupViewModel_PropertyChanged;
        }
        /// <summary>
        /// Detaches the handler added in the constructor and swallows any exception from doing so.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.PropertyChanged -= SleepActionPopupViewModel_PropertyChanged;
            }
            catch (Exception)
            {

            }

        }
        #endregion
        #region Properties
        private Dictionary<Type, string> _Types;
        public Dictionary<Type, string> Types
        {
            get
            {
                return _Types;
            }
            set
            {
                _Types = value;

                OnPropertyChanged("Types");
            }
        }
        private KeyValuePair<Type, string> _Selected;
        public KeyValuePair<Type, string> Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;

                OnPropertyChanged("Selected");
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Each type name is resolved and added with a display label only if found, so the list can
        /// hold fewer than six entries. If two names resolved to the same Type, Dictionary.Add
        /// would throw ArgumentException. Selected becomes the first entry the dictionary
        /// enumerates. If no type resolves, First throws InvalidOperationException and construction
        /// fails.
        /// </summary>
        void LoadTypes()
        {
            Dictionary<Type, string> types = new Dictionary<Type, string>();

            Type shp = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Shipment");
            if (shp != null)
                types.Add(shp, "Shipment");

            Type rtn = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Returns");
            if (rtn != null)
                types.Add(rtn, "Return Shipment");

            Type pkg = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Package");
            if (pkg != null)
                types.Add(pkg, "Packages");

            Type com = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Commodity");
            if (com != null)
                types.Add(com, "Commodities");

            Type el = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.ExtendedInformation");
            if (el != null)
                types.Add(el, "Shipment Extended Integration Keys");

            Type pu = GetTypes.ReturnType("PriraVik.BusinessObjects.Pickup.Models.Pickup");
            if (pu != null)
                types.Add(pu, "Pickup");

            Types = types;
            Selected = Types.First();
        }
        /// <summary>
        /// Each time WindowState changes to Normal, FocusStart is cleared and a background worker
        /// sleeps 100 ms. Its completion handler then sets FocusStart to true again.
        /// </summary>
        void SleepActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reset the focus to the first field when the window is reopened
            // Had to update how it is done so it wasn't rest before the window was rendered
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Normal)
                {
                    BackgroundWorker bwWork = new BackgroundWorker()
                    {
                        WorkerReportsProgress = true,
                        WorkerSupportsCancellation = false
                    };
                    this.FocusStart = false;
                    bwWork.DoWork += (s, args) =>
                    {
                        System.Threading.Thread.Sleep(100);
                    };

                    bwWork.RunWorkerCompleted += (s, args) =>
                    {
                        this.FocusStart = true;
                    };

                    bwWork.RunWorkerAsync();
                }
            }
        }
        #endregion
        #region ISubItemControl Members
        private int? _DatabaseID;
        /// <summary>
        /// Neither this setter nor the EventParentID setter raises PropertyChanged. Both values are
        /// only read by DatabaseItem.
        /// </summary>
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
        private int? _EventParentID;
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
        /// <summary>
        /// Packs the popup's state into a WizardEventSubItem as a single-join condition. An unset
        /// DatabaseID or EventParentID is written as -500.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem retval = new WizardEventSubItem();
                if (DatabaseID != null)
                    retval.DatabaseID = DatabaseID.Value;
                else
                    retval.DatabaseID = -500;

                if (EventParentID != null)
                    retval.EventID = EventParentID.Value;
                else
                    retval.EventID = -500;
                retval.Item = this.Item;
                retval.Name = this.Name;
                retval.JoinType = SubItemJoinType.Single;
                retval.ItemType = SubItemType.Condition;
                return retval;
            }
        }
        /// <summary>
        /// Reading returns new settings naming the selected type's full name. Setting accepts only
        /// a BeforeObjectSetEventSettings and selects the entry whose Type.FullName equals its
        /// TypeName. Unknown names, null and other objects leave the selection unchanged.
        /// </summary>
        public object Item
        {
            get
            {
                BeforeObjectSetEventSettings sms = new BeforeObjectSetEventSettings();
                sms.TypeName = this._Selected.Key.FullName;
                return sms;
            }
            set
            {
                if (value != null && value is BeforeObjectSetEventSettings)
                {
                    BeforeObjectSetEventSettings s = (BeforeObjectSetEventSettings)value;

                    if (Types.Count(k => k.Key.FullName == s.TypeName) > 0)
                    {
                        Selected = Types.First(k => k.Key.FullName == s.TypeName);
                    }
                }
            }
        }
        public Type ItemType
        {
            get { return typeof(BeforeObjectSetEventSettings); }
        }
        /// <summary>
        /// Built from the selected label: selecting Pickup gives "Before Pickup sent to screen.".
        /// </summary>
        public string Name
        {
            get
            {
                return "Before " + _Selected.Value + " sent to screen.";
            }
            set
            {
                // Don't do anything that this is our vanity identifier
            }
        }
        /// <summary>
        /// Publishes this view model on OpenPopupWindow so that the handler of that event can
        /// display it.
        /// </summary>
        public void Show()
        {
            if (this != null)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }
        public SubItemType SubItemType
        {
            get { return SubItemType.Condition; }
        }
        /// <summary>
        /// Always empty, so this sub item never reports validation errors.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }
        #endregion
    }
}
