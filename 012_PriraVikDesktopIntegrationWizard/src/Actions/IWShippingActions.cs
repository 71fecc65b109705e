/*
 * Fills the international commodity list of shipments from a selection the user makes in a popup,
 * as an integration-wizard action driven by the EventID entry in Values. ApplyAction resolves a
 * shared IBatchCommoditiesCollection from the container. When a selection is needed, it posts
 * OpenPopupWindow to the UI dispatcher and polls _wait until CommoditySelectedEvent clears it.
 * Before a batch, one selection is reused until a completion event resets it; before a single
 * shipment is published, a new selection is asked for each time. CheckInternational decides
 * whether a shipment gets the commodities at all.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataAccess;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Models;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Popups;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Misc;
using System.Windows;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    /// <summary>
    /// Holds no settings; SettingType reports this type, so the wizard has a serializable settings
    /// object for the action.
    /// </summary>
    [Serializable()]
    public class AddCommoditiesToBatchSettings
    {
        public AddCommoditiesToBatchSettings()
        { }
    }
	
    public class AddCommoditiesToBatchAction : PriraVik.Client.Infrastructure.IntegrationWizard.IAction
    {
        #region properties

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Event IDs compared with the EventID value in ApplyAction; they must equal the strings
        /// the wizard publishes, and the package action declares the same three values.
        /// </summary>
        public const string FILE_PROCESSED_EVENT = "FileProcessedFromLink_20160816_NZ";
        public const string AFTER_BATCH_PROCESS_COMPLETE = "AfterBatchProcessIsComplete_20161024_0715_nz";
        public const string BEFORE_OBJECT_PUBLISHED_EVENT_ID = "BFRE_OBJ_PUB_20160805_NZ";

        /// <summary>
        /// Set before the popup opens and cleared by setWait; ApplyAction spins on it, so the call
        /// only returns after a CommoditySelectedEvent arrives.
        /// </summary>
        private bool _wait = false;

        #endregion

        #region constructor/destructor

        public AddCommoditiesToBatchAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Every CommoditySelectedEvent, whatever its payload, ends the current wait; the
            // payload is not read.
            _EventAggregator.GetEvent<CommoditySelectedEvent>().Subscribe((s) => { setWait(s); });

        }

        #endregion

        #region implementation

        private void setWait(string s)
        {
            _wait = false;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            // Stays empty when Values has no EventID, which reaches the default case and returns
            // without doing anything.
            string _EventID = "";

            if (Values.Count(k => k.Key == "EventID") > 0)
                _EventID = Convert.ToString(Values.First(k => k.Key == "EventID").Value);

            // Resolved on each call, so Populated and SelectedCommodities carry over between calls
            // in whatever instance the container returns.
            IBatchCommoditiesCollection p = _Container.Resolve<IBatchCommoditiesCollection>();
            switch (_EventID)
            {
                // The popup only opens while nothing is populated, so later shipments in the same
                // batch reuse the first selection.
                case "Shipping_BEFORE_BATCH_20150313":
                                if (!p.Populated)
                                {
                                    _wait = true;
                                    // The worker only posts the popup to the UI dispatcher with
                                    // BeginInvoke; the calling thread then polls every 30 ms.
                                    BackgroundWorker worker = new BackgroundWorker();
                                    worker.DoWork += (s, args) =>
                                    {
                                        Application.Current.Dispatcher.BeginInvoke((Action)delegate()
                                            {
                                                CommoditySelectionPopupViewModel vm = _Container.Resolve<CommoditySelectionPopupViewModel>();
                                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                                            });
                                    };
                                    worker.RunWorkerAsync();
                                    while (_wait)
                                    {
                                        System.Threading.Thread.Sleep(30);
                                    }
                                }

                                // Checked again because the wait can end without Populated being
                                // set; with no selection or no Object entry, the shipment is left
                                // unchanged.
                                if (p.Populated)
                                {
                                    // Check if there are any commodities selected
                                    if (p.SelectedCommodities.Count > 0)
                                    {
                                        // Put the commodities in the international section of the shipment
                                        if (Values.Count(k => k.Key == "Object") > 0)
                                        {
                                            // The Object entry must be a Shipment here, or the
                                            // cast throws.
                                            Shipment sh = (Shipment)Values.First(k => k.Key == "Object").Value;
                                            if (sh.International != null && this.CheckInternational(sh))
                                            {
                                                // Existing commodities are replaced, not merged, for
                                                // each shipment that passes through.
                                                sh.International.IsEnabled = true;
                                                sh.International.Commodities.Clear();
                                                foreach (Commodity commodity in p.SelectedCommodities)
                                                {
                                                    sh.International.Commodities.Add(commodity);
                                                }
                                            }
                                        }
                                    }
                                }
                    break;
                case BEFORE_OBJECT_PUBLISHED_EVENT_ID:		
						if (Values.Count(k => k.Key == "Object") > 0)
						{
							object v = Values.First(k => k.Key == "Object").Value;
							// Here Object must be a list whose first element is the shipment; any
							// other shape returns without opening the popup.
							if (v is List<object>)
							{
								List<object> objList = (List<object>)v;
								if (objList.Count < 1 || !(objList[0] is Shipment))
									return;
								Shipment sh = (Shipment)objList[0];
							    // Unlike the batch case, the popup opens on every call regardless
							    // of Populated, and the poll interval is 100 ms.
							    _wait = true;
							    BackgroundWorker worker = new BackgroundWorker();
							    worker.DoWork += (s, args) =>
							    {
							        Application.Current.Dispatcher.BeginInvoke((Action)delegate()
							        {
							            CommoditySelectionPopupViewModel vm = _Container.Resolve<CommoditySelectionPopupViewModel>();
							            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
							        });
							    };
							    worker.RunWorkerAsync();
							    while (_wait)
							    {
							        System.Threading.Thread.Sleep(100);
							    }
							    if (p.Populated)
							    {
							        // Check if there are any commodities selected
							        if (p.SelectedCommodities.Count > 0)
							        {
							            // Put the commodities in the international section of the shipment
							            if (sh.International != null && this.CheckInternational(sh))
							            {
							                // Commodities are appended to any already on the
							                // shipment, without Clear and without setting
							                // IsEnabled.
							                foreach (
							                    Commodity commodity in p.SelectedCommodities)
							                {
							                    sh.International.Commodities.Add(commodity);
							                }
							            }
							        }
							    }
							    // Reset after each published shipment so the next one prompts for
							    // a fresh selection.
							    p.Populated = false;
							    p.SelectedCommodities = new List<Commodity>();
						    }
						  }
						return;
				// Completion events drop the stored selection, so the next batch or shipment opens
				// the popup again.
				case AFTER_BATCH_PROCESS_COMPLETE:
				case FILE_PROCESSED_EVENT:
				case "Shipping_AFTER_CREATE_SHIPMENT_20150313":
				case "Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313":
				case "ShippingAFTER_CONFIRM_SHIPMENT_20150313":
						{
							p.Populated = false;
							p.SelectedCommodities = new List<Commodity>();
						}
						break;
				default:
						return;
            }
            
        }

        /// <summary>
        /// Returns true when the shipment crosses a border, treating country PR and country US with
        /// state PR as the same place. For example, sender US/NY to recipient PR gives true, sender
        /// PR to recipient US/PR gives false, US to CA gives true, and US to US gives false. Sender
        /// and Recipient are dereferenced without null checks.
        /// </summary>
        private bool CheckInternational(Shipment s)
        {
            if (s.Sender.Country == "PR" || (s.Sender.Country == "US" && s.Sender.State == "PR"))
            {
                if (s.Recipient.Country == "PR") return false;
                else if (s.Recipient.Country == "US" && s.Recipient.State == "PR") return false;
                else return true;
            }
            else if (s.Recipient.Country == "PR" || (s.Recipient.Country == "US" && s.Recipient.State == "PR"))
            {
                if (s.Sender.Country == "US" && s.Sender.State == "PR") return false;
                else if (s.Sender.Country == "PR") return false;
                else return true;
            }
            else if (s.Recipient.Country != s.Sender.Country) return true;
            else return false;

        }

        #endregion

        #region IAction Members

        /// <summary>
        /// There is no editing control, and ProceedSet is always false for this action.
        /// </summary>
        public System.Type ControlForEditing
        {
            get { return null; }
        }

        public string Description
        {
            get { return "Shipping: Select Commodities"; }
        }

        public Type SettingType
        {
            get { return typeof(AddCommoditiesToBatchSettings); }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        #endregion
    }
}
