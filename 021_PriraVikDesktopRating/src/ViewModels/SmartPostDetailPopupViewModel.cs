/*
 * Backs the SmartPost detail popup. It lists endorsement and service choices from their enums,
 * loads hubs from a provider resolved from the container, and on close publishes an edited copy of
 * the SmartPost settings. The constructor fills the choice lists, then starts the hub load without
 * waiting for it. That load later selects the "HubID-HubName" entry matching the current SmartPost
 * hub ID. The close command cuts the ID back out of SelectedHub, publishes the copy through
 * UpdateSmartPostDetailEvent, and closes the window only when that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class SmartPostDetailPopupViewModel : PopupViewModelBase, ISmartPostDetailPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ObservableCollection<SmartPostEndorsementTypes> _SmartPostAddressServices;
        /// <summary>
        /// Holds a clone of whatever was assigned, so edits in the popup do not touch the caller's
        /// object. The caller sees them only through the copy that Close publishes.
        /// </summary>
        private SmartPostLite _SmartPost;
        private ObservableCollection<SmartPostServiceTypes> _SmartPostServiceTypes;
        private ObservableCollection<SmartPostHub> _SmartPostHubs;
        private ObservableCollection<string> _Hubs;
        private string _SelectedHub;

        #region ApplicationStatus
        private RelayCommand _CloseCommand;
        #endregion

        public SmartPostDetailPopupViewModel(
            ISmartPostDetailPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "PriraVik SmartPost® Detail", "Rates", "SmartPostDetailScreen")
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // A failure while loading is shown through DisplayMessageEvent and logged instead of
            // thrown, so the popup still opens with whatever loaded before the failure.
            try
            {
                this.SmartPost = new SmartPostLite();
                this.LoadSPEndorsementTypes();
                this.LoadSPServiceTypes();
                // Hubs and SelectedHub must be set before LoadSmartPostHubs, which appends to Hubs
                // and chooses SelectedHub from it.
                this.Hubs = new ObservableCollection<string>();
                this.SelectedHub = string.Empty;
                // The returned task is not awaited, so the constructor returns before the hubs
                // arrive. An exception raised after the method's first await is held in that task
                // and is not caught by this try block.
                this.LoadSmartPostHubs();
            }
            catch (Exception exc)
            {
                Message message = new Message();
                message.Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                message.MessageContents = exc.Message;
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                this._Logger.Log(exc.ToString(), "Rates", Priority.Medium, 0, TraceEventType.Error);
            }

        }

        public ObservableCollection<SmartPostEndorsementTypes> SmartPostAddressServices
        {
            get
            {
                return this._SmartPostAddressServices;
            }
            set
            {
                this._SmartPostAddressServices = value;
                // GetCurrentMethod() here is the setter, named "set_SmartPostAddressServices";
                // Substring(4) drops "set_" so the event carries the property name. The other
                // setters raise their names the same way.
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public SmartPostLite SmartPost
        {
            get
            {
                return this._SmartPost;
            }
            set
            {
                // A null assignment keeps the current object, though the change notification still
                // fires.
                if (value != null)
                {
                    this._SmartPost = value.CloneObject<SmartPostLite>();
                }
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<SmartPostServiceTypes> SmartPostServiceTypes
        {
            get
            {
                return this._SmartPostServiceTypes;
            }
            set
            {
                this._SmartPostServiceTypes = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<SmartPostHub> SmartPostHubs
        {
            get
            {
                return this._SmartPostHubs;
            }
            set
            {
                this._SmartPostHubs = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<string> Hubs
        {
            get
            {
                return this._Hubs;
            }
            set
            {
                this._Hubs = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string SelectedHub
        {
            get
            {
                return this._SelectedHub;
            }
            set
            {
                this._SelectedHub = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #region Application Status
        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                // Built on first access and reused afterwards; its can-execute check always
                // returns true.
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand((ViewPackagesCommand) =>
                    {
                        try
                        {
                            // Publishes a copy, so later edits in the popup cannot change the
                            // object handed to subscribers.
                            SmartPostLite spObject = this.SmartPost.CloneObject<SmartPostLite>();
                            // Example: "5531-Main Hub" splits at each '-' and keeps the first
                            // part, "5531". Only the text before the first '-' is used, so a hub
                            // name containing '-' does not matter. An empty SelectedHub gives ""
                            // as the hub ID.
                            spObject.HubID = this.SelectedHub.Split(Convert.ToChar("-"))[0].Trim();
                            this._EventAggregator.GetEvent<UpdateSmartPostDetailEvent>().Publish(spObject);
                            // Reached only when publishing succeeded; after an exception the
                            // window stays open and the error is reported instead.
                            this.WindowState = PopupWindowState.Close;
                        }
                        catch (Exception exc)
                        {
                            Message message = new Message();
                            message.Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                            message.MessageContents = exc.Message;
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            this._Logger.Log(exc.ToString(), "Rates", Priority.Medium, 0, TraceEventType.Error);
                        }
                    }, (canceldialog) =>
                    {
                        return true;
                    });
                }
                return this._CloseCommand;
            }
        }

        #endregion

        #region private members

        /// <summary>
        /// Lists the endorsement values in the order Enum.GetValues returns them, sorted by numeric
        /// value. Unlike the service types, no value is filtered out.
        /// </summary>
        private void LoadSPEndorsementTypes()
        {
            this.SmartPostAddressServices = new ObservableCollection<SmartPostEndorsementTypes>();
            foreach (SmartPostEndorsementTypes e in (SmartPostEndorsementTypes[])Enum.GetValues(typeof(SmartPostEndorsementTypes)))
            {
                this.SmartPostAddressServices.Add(e);
            }
        }

        /// <summary>
        /// Lists every SmartPostServiceTypes value except ANY, each once, so the user must pick one
        /// specific service.
        /// </summary>
        private void LoadSPServiceTypes()
        {
            this.SmartPostServiceTypes = new ObservableCollection<SmartPostServiceTypes>();
            foreach (SmartPostServiceTypes e in (SmartPostServiceTypes[])Enum.GetValues(typeof(SmartPostServiceTypes)))
            {
                // Contains guards against repeats, because Enum.GetValues yields a value once per
                // name and two names may share one number.
                if(e != global::PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes.ANY && !this.SmartPostServiceTypes.Contains(e))
                    this.SmartPostServiceTypes.Add(e);
            }
        }

        private static object lockObj = new object();


        /// <summary>
        /// Reloads SmartPostHubs from the provider, appends display strings to Hubs, and selects
        /// one. The provider is resolved and queried on a pool thread so the caller is not blocked.
        /// The code after the await resumes on the caller's context, so when started from the UI
        /// thread it can change the bound collections safely.
        /// </summary>
        public async Task LoadSmartPostHubs()
        {
            if (this.SmartPostHubs == null)
                this.SmartPostHubs = new ObservableCollection<SmartPostHub>();

            this.SmartPostHubs.Clear();
            List<SmartPostHub> hubs = new List<SmartPostHub>();
            await Task.Factory.StartNew(() =>
            {
                ISmartPostHubProvider provider = this._Container.Resolve<ISmartPostHubProvider>();
                // If Resolve returns null, hubs stays the empty list, nothing below runs, and
                // SelectedHub keeps its current value.
                if (provider != null)
                    hubs = provider.Get();
            });

            if (hubs.Count > 0)
            {
                
                foreach (SmartPostHub h in hubs)
                {
                    // Example: a hub with ID 5531 and name "Main Hub" is shown as "5531-Main Hub".
                    this.Hubs.Add(h.HubID.ToString() + "-" + h.HubName);
                    this.SmartPostHubs.Add(h);
                }
                // Matches the saved ID, bare or as a whole "HubID-HubName" entry, up to a '-', so
                // "55" does not pick "5531-..."; an empty ID takes the first entry, and with no
                // match no hub is selected.
                this.SelectedHub = Hubs.FirstOrDefault(z => this.SmartPost.HubID == "" || (z + "-").StartsWith(this.SmartPost.HubID + "-")) ?? string.Empty;
            }
        }

        #endregion
    }
}
