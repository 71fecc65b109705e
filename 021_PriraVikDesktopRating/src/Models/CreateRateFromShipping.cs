using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Desktop.Rating.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using Message = PriraVik.Client.Infrastructure.Message;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;

namespace PriraVik.Desktop.Rating.Models
{
	/// <summary>
	/// This is the class that will be used for the domain logic that the rates application requires internally.
	/// </summary>
	internal class CreateRateFromShipping : IRateFromShipping, IDisposable
	{
		//Event Aggregator
		private IEventAggregator _EventAggregator;

		//Container
		private IUnityContainer _Container;

		//Logger
		private ILogger _Logger;

		//Security Registry
		private IUserSecurityPermissions _SecurityRegistry;

		/// <summary>
		/// Set on each rate run from the resolved provider's type name, and read when the popup is
		/// built.
		/// </summary>
		private bool _IsFSMSRateEngine;

		//constructer
		public CreateRateFromShipping(IEventAggregator eventaggregator, IUnityContainer container,
			 ILogger logger, IUserSecurityPermissions securityRegistry)
		{
			//initialize members
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
			// Both flags start false; IsRateAll is only read when a capacity message asks for a
			// rate.
			IsFSMSRateEngine = false;
			IsRateAll = false;

			// Setup local shipment for ratefromshipping different constructor
			ShipmentPayLoad = new Shipment();

			//rate request from rates home
			_EventAggregator.GetEvent<RateRequestFromShippingEvent>().Subscribe(RateRequest);
		}

		#region Capacity Message

		/// <summary>
		/// Displays the capacity rates.
		/// </summary>
		/// <param name="payload">The capacity message payload.</param>
		private void DisplayCapacityRates(CapacityMessagePayload payload)
		{
			//if it is not for rates, ignore
			//continue on to the rate request
			if (payload.Module == "Ship")
			{
				// When the capacity message says rates are not viewable, no rate is run and the
				// screen's service is reset instead.
				if (!payload.AreRatesViewable)
				{
					RatesNotReturned();
				}
				else
				{
					// Rates the shipment held in ShipmentPayLoad, which starts as an empty
					// Shipment from the constructor.
					RateFromShipping(IsRateAll, ShipmentPayLoad);
				}
			}
		}
		#endregion

		#region Properties

		public bool IsFSMSRateEngine
		{
			get { return _IsFSMSRateEngine; }
			set { _IsFSMSRateEngine = value; }
		}

		public bool IsRateAll { get; set; }

		public Shipment ShipmentPayLoad { get; set; }

		#endregion

		/// <summary>
		/// Rates the request.
		/// </summary>
		/// <param name="payload">The payload.</param>
		private void RateRequest(RateRequestFromShippingPayload payload)
		{
			//needs to know whether this was rate all or regular rates
			RateFromShipping(payload.RateAll, payload.Shipment);
		}

		/// <summary>
		/// Displays the capacity load message.
		/// </summary>
		/// <param name="s">The s.</param>
		private bool DisplayCapacityLoadMessage(Shipment s)
		{
			// Returns true only when the LTL line items hold 5 or more handling units in total,
			// e.g. 2 + 3 gives 5 and true, 2 + 2 gives 4 and false.
			int handlingUnits = 0;
			bool showMessage = false;

			// A null shipment, null LTL, null or empty line list all give false.
			if (s != null)
			{
				if (s.LTL != null)
				{
					if (s.LTL.LineItems != null)
					{
						if (s.LTL.LineItems.Count > 0)
						{
							foreach (LTLLineItem ht in s.LTL.LineItems)
							{
								handlingUnits += ht.NumberOfHandlingUnits;
							}

							//send capacity load if it's 5 or more
							if (handlingUnits >= 5) showMessage = true;
						}
					}
				}
			}

			return showMessage;
		}

		/// <summary>
		/// Rates the from shipping.
		/// </summary>
		private Task RateFromShipping(bool rateAll, Shipment shipment)
		{
			
			// The rating runs on a worker task, so any UI work below has to go through the
			// dispatcher or events.
			return Task.Factory.StartNew(() =>
			{
				// Identifies the job when the status dialog is closed, on both the success and the
				// failure path.
				string jobGuid = Guid.NewGuid().ToString();
				Shipment completedShipment = new Shipment();
				try
				{
					//show rates
					DetermineRateEngine();
					// Throws when the store or the rate provider is missing, which lands in the
					// catch below and still closes the status dialog.
					IRate rateProvider = ResolveRateProvider();
					List<ShipmentReply> replies = new List<ShipmentReply>();

					//this is what is going to actually setup and rate
					if (rateAll)
					{
						// The shipment passed in is changed in place, so the caller's shipment
						// carries AllServices afterwards.
						shipment.Service = ServiceType.AllServices;
						replies = rateProvider.RateAll(shipment);
					}
					else
					{
						// An undefined service is filled from the SmartPost service type; any
						// value without a mapping stays Undefined and is rated as such.
						if (shipment.Service == ServiceType.NONE)
						{
							ServiceType linearService = ServiceType.NONE;
							switch (shipment.SmartPost.ServiceType)
							{
								case SmartPostServiceTypes.NONE:
									linearService = ServiceType.NONE;
									break;
								case SmartPostServiceTypes.SmartPostBoundPrintedMatter:
									linearService = ServiceType.SmartPostBoundPrintedMatter;
									break;
								case SmartPostServiceTypes.STANDARD:
									linearService = ServiceType.SmartPostParcelPost;
									break;
								case SmartPostServiceTypes.SmartPostMedia:
									linearService = ServiceType.SmartPostMedia;
									break;
								case SmartPostServiceTypes.SmartPostParcelSelect:
									linearService = ServiceType.SmartPostParcelSelect;
									break;
								default:
									linearService = ServiceType.NONE;
									break;
							}
							shipment.Service = linearService;
						}
						replies.Add(rateProvider.Rate(shipment));
					}

					//work with error messages
					bool dispMess = true;
					string errMessages = "";

					foreach (ShipmentReply sr in replies)
					{
						if (!sr.Error)
						{
							dispMess = false;
						}
						else
						{
							foreach (PriraVik.BusinessObjects.Shipping.Message m in sr.Messages)
							{
								// Messages with codes 819, 820 and 886 are left out of the error
								// text; 701 gets a One Rate prefix.
								if (m.Code != "819" && m.Code != "820" && m.Code != "886")
								{
									if (m.Code == "701")
									{
										errMessages += "One Rate Error: " + m.Text + Environment.NewLine;
									}
									else
									{
										errMessages += m.Text + Environment.NewLine;
									}
								}
							}
						}
					}

					if (dispMess)
					{
						// The fixed explanation comes first, followed by the collected reply
						// messages, one per line.
						errMessages = "Rates were not returned for the shipment.  Please verify that the shipment submitted is a valid shipment containing all the information needed to rate." + Environment.NewLine + Environment.NewLine + errMessages;
						Message msg = new Message { Title = "Rate Error", MessageContents = errMessages };
						_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
						//change service type to undefined
						ChangeServicePayload cs = new ChangeServicePayload();
						cs.ServiceType = ServiceType.NONE;
						cs.SaturdayDelivery = false;
						cs.ErrorMessage = errMessages;

						//change service from Rate All
						_EventAggregator.GetEvent<ChangeServiceEvent>().Publish(cs);
					}
					else
					{
						bool showRatePopup = true;
						// Always passed true here, so the popup is shown as a rates view rather
						// than a transit time view.
						ShowRateAllPopupViewFromShipping(replies, showRatePopup, IsFSMSRateEngine, shipment, rateAll);
					}

					//Send that the Rate All is complete, stop waiting window
					_EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = jobGuid });
				}
				catch (Exception ex)
				{
					//Show Message Error
					Message msg = new Message { Title = "Error- RateFromShipping", MessageContents = ex.Message };
					_EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
					_Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Error);
					//Send that the Rate All is complete, stop waiting window
					_EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = jobGuid });
				}
			});
		}

		/// <summary>
		/// Resets the shipping screen's service when capacity rules hide the rates, with a fixed
		/// capacity error text.
		/// </summary>
		private void RatesNotReturned()
		{
			ChangeServicePayload cs = new ChangeServicePayload();
			cs.ServiceType = ServiceType.NONE;
			cs.SaturdayDelivery = false;
			cs.ErrorMessage = "LTL Freight Capacity Message";

			//change service from Rate All
			_EventAggregator.GetEvent<ChangeServiceEvent>().Publish(cs);
		}

		#region Supporting Functions (Rates Home Functions moved here)

		#region ShowRates

		/// <summary>
		/// Shows the rate all popup view from shipping.
		/// </summary>
		private void ShowRateAllPopupViewFromShipping(List<ShipmentReply> replies, bool isNotTimeInTransit, bool isFSMSRateEngine,
			Shipment shipment, bool rateAll)
		{
			//give to shell so it will display
			_Container.Resolve<IDispatcher>().BeginInvoke(() =>
					{
						RateAllPopupViewModel model = _Container.Resolve<RateAllPopupViewModel>();
						model.IsNotTransitTime = isNotTimeInTransit;

						//Do not show Ship column if in RateAll, but not from Ship page.
						if (rateAll)
						{
							model.ShipColumnVisible = true;
						}
						else
						{
							model.ShipColumnVisible = false;
						}
						model.RateFromShipping = true;
						model.ShipmentBO = shipment;
						// Reads the property, not the isFSMSRateEngine argument; both come from
						// the same run here.
						model.IsFSMSRate = IsFSMSRateEngine;
						model.Rates = replies;
						_EventAggregator.GetEvent<OpenPopupWindow>().Publish(model);
					});
		}

		#endregion

		#region Resolve

		/// <summary>
		/// Resolves the rate provider.
		/// </summary>
		/// <returns></returns>
		private IRate ResolveRateProvider()
		{
			ITransactionStore ts = _Container.Resolve<ITransactionStore>();
			if (ts == null)
			{
				throw new System.Exception("The Transaction Store is missing, please verify the module is in the framework.");
			}
			// The provider is cast to IRate, so a provider of another type throws here.
			IRate r = (IRate)ts.ResolveTransacationProvider(typeof(IRate));

			if (r == null)
			{
				throw new System.Exception("The rate service is missing, please verify the module is in the framework.");
			}
			return r;
		}

		//Determine if Local or FSMS Rate Engine
		private void DetermineRateEngine()
		{
			//Determine rates applet - local or FSMS
			ITransactionStore ts = _Container.Resolve<ITransactionStore>();
			// With no transaction store the flag keeps its last value; a null provider throws when
			// its type is read.
			if (ts != null)
			{
				string rateProvider = ((IRate)ts.ResolveTransacationProvider(typeof(IRate))).GetType().FullName;
				// Any provider whose full type name holds this namespace counts as the FSMS
				// engine; all others are local.
				if (rateProvider.Contains("PriraVik.Shipping.LormeVik"))
				{
					IsFSMSRateEngine = true;
				}
				else
				{
					IsFSMSRateEngine = false;
				}
			}
		}

		#endregion

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			//rate request from rates home
			_EventAggregator.GetEvent<RateRequestFromShippingEvent>().Unsubscribe(RateRequest);
		}

		#endregion
	}
}
