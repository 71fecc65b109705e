/*
 * Rates the current shipment on background tasks and shows the replies in a rate-all popup.
 * RateShipment converts the shipment, calls the resolved IRate provider once or several times
 * depending on shipment type, the small-package flag, the rate-all flag and OneRate, then reports
 * errors, applies handling charges and Freight Box filtering, and passes the result to
 * ShowRateAllPopupView. Time in transit runs as a chain of package, express freight and LTL
 * freight steps, skipping a step whose include flag is off, with each step appending to one shared
 * replies list and the completion handler in RateTimeInTransit starting the next step.
 * _TimeInTransitCleanup carries the undo of a temporary shipment change from a step to the
 * completion of its request. Status dialogs are closed by publishing StatusDialogCanceled with a
 * generated process ID.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Controls;
using PriraVik.Desktop.Integration.Wizard.RatingInteraction;
using PriraVik.Desktop.Integration.Wizard.RatingInteraction.Argument_Classes;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Data;
using PriraVik.Rating.BusinessObjects.Enums;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using Message = PriraVik.Client.Infrastructure.Message;

using ViewModelBase = PriraVik.Client.Infrastructure.ViewModelBase;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
namespace PriraVik.Desktop.Rating.ViewModels
{
	public partial class RatingViewModel : ViewModelBase, IRatingViewModel, IDisposable
	{

		#region Shipping Commands

		/// <summary>
		/// IsRateAllServices selects RateAll, which rates every service, over Rate, which rates the
		/// shipment's own service. Failures are published as DisplayMessageEvent messages and
		/// logged inside the task, so the returned task does not fault for errors raised in the try
		/// block.
		/// </summary>
		private Task RateShipment(bool IsRateAllServices)
		{
			return Task.Factory.StartNew(() =>
            {
                // Fresh GUID used as the JobGUID of the StatusCancel published when this run
                // finishes or fails.
                string processID = System.Guid.NewGuid().ToString();
                Shipment ship = new Shipment();
                try
				{
					var transactionStore = this._Container.Resolve<ITransactionStore>();

					if (transactionStore == null)
					{
                        this.DisplayProviderMissingMessage("Transaction Store");
						return;
					}

                    // The provider is looked up by interface type and cast; a provider of another
                    // type throws InvalidCastException, which the catch below reports.
                    var rateService = (IRate)transactionStore.ResolveTransacationProvider(typeof(IRate));

                    if (rateService == null)
                    {
                        this.DisplayProviderMissingMessage("Rate Service");
                        return;
                    }


					var replies = new List<ShipmentReply>();

					// Every request below uses this converted Shipment, not the view's lite model,
					// so the temporary edits to ship never reach this.Shipment.
					ship = _Converter.ConvertShipmentLiteToShipment(this.Shipment, IsFSMSRateEngine);

					// Freight with small packages included, outside FSMS, is rated in two passes:
					// first with the LTL line items, then again with the line items emptied.
					// Replies from both passes go into one list.
					if (this.ScreenInformation.IncludeSmallPackageEnabled && 
						this.ScreenInformation.SelectedShipmentType == ShipmentType.Freight &&
						!IsFSMSRateEngine)
					{
						//set the service type to all only a partial rate will be requsted
						var workReplies = new List<ShipmentReply>();
						if (IsRateAllServices)
						{
							// The second pass runs only if this first RateAll returned at least
							// one reply.
							workReplies = rateService.RateAll(ship);
							if (workReplies != null && workReplies.Count > 0)
							{
								replies.AddRange(workReplies);

								//call rate all again for exiprss freight
								ship.LTL.LineItems = new List<LTLLineItem>();

								workReplies = rateService.RateAll(ship);
								replies.AddRange(workReplies);
							}
						}
						else
						{
							// After this Add the list holds exactly one entry, so the second pass
							// below always runs on this branch.
							workReplies.Add(rateService.Rate(ship));
							if (workReplies != null && workReplies.Count > 0)
							{
								replies.AddRange(workReplies);

								//call rate all again for exiprss freight
								ship.LTL.LineItems = new List<LTLLineItem>();

								// Service is set to NONE only for the RateAll call and then
								// restored, so ship keeps the user's selected service afterwards.
								ServiceType serviceType = ship.Service;
								ship.Service = ServiceType.NONE;
								workReplies = rateService.RateAll(ship);
								ship.Service = serviceType;
								replies.AddRange(workReplies);
							}
						}
					}
					else
					{
						if (IsRateAllServices == true)
						{
							replies = rateService.RateAll(ship);
						}
						else
						{
							//If (OneRate is Enabled And OneRate is On) then call rate for regular and OneRate charges individually
							if (ship.SpecialService.OneRate.IsEnabled && ship.SpecialService.OneRate.OneRateFlag)
							{
								var workReplies = new List<ShipmentReply>();
								var oneRateReply = new ShipmentReply();

								ship.SpecialService.OneRate.IsEnabled = false;

								try
								{
									oneRateReply = SingleServiceOneRate(ship, rateService, replies, workReplies, oneRateReply);
									
								}
								catch
								{ }

								ship.SpecialService.OneRate.IsEnabled = true;
							}
							else
							{ 
							//call standard rate request
							replies.Add(rateService.Rate(ship));
							}
						}
					}

					//did any of the replies return an error?
					bool allReplies = true;
					string messageBoxText = "";

					// allReplies starts true and ends true only if replies is empty or every reply
					// has Error set. For example, with three replies of which one succeeded it
					// becomes false and the rates are shown. A null list from RateAll throws here
					// and is handled by the catch.
					foreach (ShipmentReply reply1 in replies)
					{
						if (!reply1.Error)
						{
							allReplies = false;
						}
						else
						{
							foreach (PriraVik.BusinessObjects.Shipping.Message message2 in reply1.Messages)
							{
								// Messages with codes 819, 820 and 886 are left out of the text.
								// Code 701 gets a "One Rate Error: " prefix, but only while
								// OneRate is enabled on screen.
								if (message2.Code != "819" && message2.Code != "820" && message2.Code != "886")
								{
									if(message2.Code == "701" && this.ScreenInformation.IsOneRateEnabled == true)
									{
										messageBoxText += "One Rate Error: " + message2.Text + System.Environment.NewLine;
									}else
									{ 
										messageBoxText += message2.Text + System.Environment.NewLine;
									}
								}
							}
						}
					}

					// When nothing rated, a fixed explanation goes in front of the collected
					// message texts and is published as a Rate Error.
					if (allReplies)
					{
						messageBoxText = "Rates were not returned for the shipment.  Please verify that the shipment submitted is a valid shipment containing all the information needed to rate." + System.Environment.NewLine + System.Environment.NewLine + messageBoxText;
						Message message = new Message
						{
							Title = "Rate Error",
							MessageContents = messageBoxText
						};
						
						this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

					}
					else
					{
						// The handler must be initialized with the current shipment and profile
						// items before CalculateHandlingCharge runs.
						this._Handling.InitializeHandler(this.Shipment, this._RatingProfileItems);

                        bool isHandlingCaclulated = false;

                        //Skip Handling Charge for FSMS
                        if (this.IsFSMSRateEngine == true)
                        {
                            // FSMS replies have the customer handling charge set to zero in all
                            // four charge groups: net, list, multi-weight and OneRate.
                            foreach (ShipmentReply reply1 in replies)
                            {
                                reply1.Charges.NetCharge.TotalCustomerHandlingCharge = 0m;
                                reply1.Charges.ListCharge.TotalCustomerHandlingCharge = 0m;
                                reply1.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = 0m;
                                reply1.Charges.OneRateCharge.TotalCustomerHandlingCharge = 0m;
                            }
                        }
						// Handling is calculated for every rating type except S1. The flag records
						// whether it ran and is passed to the popup as isNotTimeInTransit. The
						// list is passed by ref, so the handler may replace it.
						if (this.ScreenInformation.SelectedRatingType != RatingType.S1)
						{
							this._Handling.CalculateHandlingCharge(ref replies, IsProfileHandlingchargeModified);
                            isHandlingCaclulated = true;
						}


                        bool isReplyPopulated = false;

						// For Freight Box, only replies whose net RateScale contains "UNIT RATES
						// APPLIED" are kept; ToUpper makes the match case-insensitive. Each kept
						// reply has its ListCharge replaced by an empty Charge.
						if (this.ScreenInformation.SelectedShipmentType == ShipmentType.Freight_Box)
						{
                            List<ShipmentReply> workReplies = new List<ShipmentReply>();
                            foreach (ShipmentReply reply1 in replies)
                            {
                                if(reply1.Charges.NetCharge.RateScale.ToUpper().Contains("UNIT RATES APPLIED"))
                                {
                                    reply1.Charges.ListCharge = new Charge();
                                    workReplies.Add(reply1);
                                    isReplyPopulated = true;
                                }
                            }
                            //Replace with good replies
                            if (isReplyPopulated == true)
                            {
                                replies = workReplies;
                                this.ShowRateAllPopupView(replies, isHandlingCaclulated, this.IsFSMSRateEngine);
                            }
                            else
                            {
                                // No reply matched the unit-rate scale, so a Freight Box-specific
                                // error is published instead of the popup.
                                messageBoxText = "Rates were not returned for the shipment.  Please verify that the shipment submitted is a valid shipment containing all the information needed to rate." + 
                                    System.Environment.NewLine + System.Environment.NewLine + 
                                    "In order to receive a Freight Box Quote, a Freight Box enabled account must be selected. " +
                                    "Contact your Account Executive or visit www.carrier.example/freightbox for more information.";
                                Message message = new Message
                                {
                                    Title = "Freight Box Rates Not Returned - Rate Error",
                                    MessageContents = messageBoxText
                                };

                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                        else
                        {
							this.ShowRateAllPopupView(replies, isHandlingCaclulated, this.IsFSMSRateEngine);
						}
					}

					// Closes the status dialog on the success path; the catch below publishes the
					// same event on failure.
					this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
				}
				catch (Exception ex)
				{
					Message message = new Message
					{
						Title = "Error-" + MethodBase.GetCurrentMethod().Name,
						MessageContents = ex.Message
					};

					this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
					this._Logger.Log(ex.ToString(), "Rates", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 0, TraceEventType.Error);
					this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
				}
			});
		}

		/// <summary>
		/// Expects ship with OneRate.IsEnabled off. It makes a regular request into netReplies,
		/// then a OneRate request, and merges the two according to whether any regular reply has a
		/// positive base charge. netReplies are added to the caller's replies only at the end.
		/// Every path that returns leaves OneRate.IsEnabled true. It returns the last OneRate
		/// reply, or the oneRateReply passed in if no OneRate request was made.
		/// </summary>
		private static ShipmentReply SingleServiceOneRate(Shipment ship, IRate rateService, List<ShipmentReply> replies, List<ShipmentReply> netReplies, ShipmentReply oneRateReply)
		{
			// After this Add, netReplies holds at least one entry, even if Rate returned null.
			netReplies.Add(rateService.Rate(ship));

			if (netReplies != null && netReplies.Count > 0)
			{
				// A regular reply counts as valid only when its net base charge is above zero.
				List<ShipmentReply> workOneRate = netReplies.FindAll(x => x.Charges.NetCharge.BaseCharge > 0);

                //do we have a valid return true rate
                if (workOneRate != null && workOneRate.Count > 0)
                {
                    //rate both
                    ship.SpecialService.OneRate.IsEnabled = true;
                    oneRateReply = rateService.Rate(ship);

					//walk all non net rate replies and set one rate charges
					foreach (var netReply in netReplies)
					{
						// OneRate charges are copied into every regular reply when any valid reply
						// shares the OneRate reply's service. For example, a regular reply for
						// service X with a base charge of 12.50 and a OneRate reply for X give
						// each net reply the OneRate charges. A OneRate reply for another service
						// copies nothing.
						if (workOneRate.FirstOrDefault(x => x.Service == oneRateReply.Service) != null)
						{
							netReply.Charges.OneRateCharge = oneRateReply.Charges.OneRateCharge;
						}		
					}
                }
                else if (workOneRate != null)
                { 
					// No regular reply had a positive base charge. Errored replies get an
					// explanatory message and have Error cleared, so they are not counted as
					// failures unless the OneRate retry below fails too.
					foreach (var netReply in netReplies)
					{
						if (netReply.Error == true)
						{
							PriraVik.BusinessObjects.Shipping.Message message = new PriraVik.BusinessObjects.Shipping.Message();
							message.Text = "No Rate returned from web services for MyRate";
							netReply.Messages.Add(message);
							netReply.Error = false;
						}
					}

					//Handle try again OneRate
					ship.SpecialService.OneRate.IsEnabled = true;
					oneRateReply = rateService.Rate(ship);
					// On OneRate success the regular replies take the service, transit time,
					// OneRate and list charges, billed weight and rate zone from the OneRate
					// reply, while keeping their own net charge.
					if (oneRateReply != null)
					{
						if (oneRateReply.Error == false)
						{
							//copy one rate charges to shipment reply
							foreach (var netReply in netReplies)
							{
								netReply.Service = oneRateReply.Service;
								netReply.TransitTime = oneRateReply.TransitTime;
								netReply.Charges.OneRateCharge = oneRateReply.Charges.OneRateCharge;
								netReply.Charges.ListCharge = oneRateReply.Charges.ListCharge;
								netReply.Charges.BilledWeight = oneRateReply.Charges.BilledWeight;
                                netReply.Charges.RateZone = oneRateReply.Charges.RateZone;
                            }
						}
						else
						{
							// On OneRate failure each reply is marked as an error again. It gets
							// the OneRate messages plus a fixed note, and its service is reset to
							// the shipment's service, so RateShipment reports it as failed.
							foreach (var netReply in netReplies)
							{
								//add error
								netReply.Error = true;
								netReply.Service = ship.Service;
								netReply.Messages.AddRange(oneRateReply.Messages);
								PriraVik.BusinessObjects.Shipping.Message message = new PriraVik.BusinessObjects.Shipping.Message();
								message.Text = "No Rate returned from web services for OneRate";
								netReply.Messages.Add(message);
							}
						}
					}
                }
                else
                {
					ship.SpecialService.OneRate.IsEnabled = true;
                }

                replies.AddRange(netReplies);
            }
			else
			{
				ship.SpecialService.OneRate.IsEnabled = true;
			}

			return oneRateReply;
		}
 	   
		/// <summary>
		/// Starts the time-in-transit chain with an empty shared list and the Package step.
		/// RateTimeInTransit returns once its worker starts, so this task completes before any
		/// rating finishes.
		/// </summary>
		private Task TimeInTransitPackage()
		{
			return Task.Factory.StartNew(() =>
			{
				this.RateTimeInTransit(new List<ShipmentReply>(), ShipmentType.Package);
			});
		}

		/// <summary>
		/// Undo action for the temporary shipment change made by the current chain step. The
		/// completion handler in RateTimeInTransit runs it and clears it, and it holds at most one
		/// action at a time.
		/// </summary>
		private Action _TimeInTransitCleanup;

		private void TimeInTransitExpressFreight(List<ShipmentReply> replies)
		{
			if (this.IncludeExpressFreightEnabled)
			{
				// Packages[0] exists here because the Package step adds a 1-lb package to an empty
				// package list before rating.
				var firstPackage = this.Shipment.Packages[0];
				var originalWeight = firstPackage.Weight;
				// The closure captures the package object and its weight, so the restore targets
				// that same package after the request completes.
				this._TimeInTransitCleanup = () => firstPackage.Weight = originalWeight;
				//force weight to be greater than 150 this is a requirement for express freight
				this.Shipment.Packages[0].Weight = 300.00;
				this.RateTimeInTransit(replies, ShipmentType.Express_Freight);
			}
			else
			{
				// With express freight off, the chain skips straight to the LTL step with the same
				// replies list.
				this.TimeInTransitLTLFreight(replies);
			}
		}

		private void TimeInTransitLTLFreight(List<ShipmentReply> replies)
		{
			try
			{
				if (this.IncludeLTLFreightEnabled)
				{
					// The sender city is first taken from the current sender, then overridden from
					// "City, State" text. For example, "Austin, TX" yields City "Austin" and State
					// "TX"; parts after a second comma are ignored.
					var sender = this._Container.Resolve<ICurrentSender>();

					//ensure the Ltl object has the correct City
					this.Shipment.Sender.City = sender.CurrentSender.City;

					//ensure the Ltl objects are populated with the correct City and State
					if (this.Shipment.Sender.LTLCityState.Contains(","))
					{
						this.Shipment.Sender.City = this.Shipment.Sender.LTLCityState.Split(Convert.ToChar(","))[0].Trim();
						this.Shipment.Sender.State = this.Shipment.Sender.LTLCityState.Split(Convert.ToChar(","))[1].Trim();
					}
					else if(this.ScreenCollections.SenderCityState != null && this.ScreenCollections.SenderCityState.Count > 1)
                    { 
						// The fallback reads the second entry of the sender city/state list, which
						// must contain a comma or indexing [1] throws and the catch below reports
						// it.
						this.Shipment.Sender.City = this.ScreenCollections.SenderCityState[1].Split(Convert.ToChar(","))[0].Trim();
						this.Shipment.Sender.State = this.ScreenCollections.SenderCityState[1].Split(Convert.ToChar(","))[1].Trim();
					}

					if(this.Shipment.Recipient.LTLCityState.Contains(","))
					{
						// Unlike the sender, the recipient city keeps its existing value when
						// neither source applies.
						this.Shipment.Recipient.City = this.Shipment.Recipient.LTLCityState.Split(Convert.ToChar(","))[0].Trim();
						this.Shipment.Recipient.State = this.Shipment.Recipient.LTLCityState.Split(Convert.ToChar(","))[1].Trim();
					}
					else if(this.ScreenCollections.RecipientCityState != null && this.ScreenCollections.RecipientCityState.Count > 1)
                    {
						this.Shipment.Recipient.City = this.ScreenCollections.RecipientCityState[1].Split(Convert.ToChar(","))[0].Trim();
						this.Shipment.Recipient.State = this.ScreenCollections.RecipientCityState[1].Split(Convert.ToChar(","))[1].Trim();
					}

					//update LTL Freight Information
					this.Shipment.LTLFreight.BillingAddress = MapLTLBillingAddress.LTLBillingAddress(sender);
					this.Shipment.LTLFreight.LTLFreightPayorRoleType = this.ScreenInformation.SelectedFreightPayorRoleType;
					this.Shipment.LTLFreight.LTLPaymentType = this.ScreenInformation.SelectedLTLPaymentType;

					// A fixed box line item of class 50 and 250 lb is appended for the request.
					// The cleanup captures the same list and removes this exact item once the
					// request completes.
					LTLLineItem lineItem = new LTLLineItem();
					lineItem.Packaging = LTLPackaging.BOX;
					lineItem.NMFCClass = LTLNMFCClassType.CLASS_050;
					lineItem.Weight = 250;
					lineItem.WeightType = WeightType.LB;

					this.Shipment.LTLFreight.LTLLineItems.Add(lineItem);
					var ltlLineItems = this.Shipment.LTLFreight.LTLLineItems;
					this._TimeInTransitCleanup = () => ltlLineItems.Remove(lineItem);

					this.RateTimeInTransit(replies, ShipmentType.Freight);
				}
				else
				{
					// With LTL freight off, the chain ends by showing whatever replies earlier
					// steps collected; false marks the popup as a time-in-transit result.
					this.ShowRateAllPopupView(replies, false, this.IsFSMSRateEngine);
				}
			}
			catch (Exception ex)
			{

				// A failure here ends the chain: the error is shown and logged, and no popup is
				// opened.
				Message message = new Message
				{
					Title = "Error-" + MethodBase.GetCurrentMethod().Name,
					MessageContents = ex.Message
				};

				this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
				this._Logger.Log(ex.ToString(), "Rates", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 0, TraceEventType.Error);
			}
		}

		/// <summary>
		/// The popup is built on the dispatcher through BeginInvoke, so this method returns before
		/// the popup exists. Screen settings are copied onto the resolved view model, and the
		/// header, rate zone and freight class tooltip are adjusted per shipment type. Rates are
		/// set last, then OpenPopupWindow is published.
		/// </summary>
		private void ShowRateAllPopupView(List<PriraVik.BusinessObjects.Shipping.ShipmentReply> replies, bool isNotTimeInTransit, bool isFSMSRateEngine)
		{
			var dispatcher = this._Container.Resolve<IDispatcher>();
			dispatcher.BeginInvoke(() =>
			{

				var vm = this._Container.Resolve<RateAllPopupViewModel>();
				vm.IsNotTransitTime = isNotTimeInTransit;
                vm.ShipmentType = this.ScreenInformation.SelectedShipmentType;
				vm.DisplayChargeType = this.ScreenInformation.SelectedDisplayChargeType;
                vm.ToolTipDisabled = this.ScreenInformation.IsRateBreakdownDisabled;
                vm.IsPromptForReferenceEnabled = this.ScreenInformation.IsPromptForReference;
                vm.Shipment = this.Shipment;
                vm.IsFSMSRate = this.IsFSMSRateEngine;
                vm.ShipColumnVisible = false;
                vm.RateFromShipping = false;
				// Rate zone visibility starts from the screen setting. Freight Box forces it off,
				// Freight shows it only when small packages are included and the setting is on,
				// and Package keeps the setting.
				vm.RateZoneVisible = this.ScreenInformation.IsDisplayRateZoneEnabled;

                if (this.ScreenInformation.SelectedShipmentType == ShipmentType.Freight_Box)
                {
                    vm.lblRateAllGroupHeader = "Freight Box Rate";
                    vm.ListRateVisible = false;
					vm.RateZoneVisible = false;
				}
				else if (this.ScreenInformation.SelectedShipmentType == ShipmentType.Freight)
				{
					if (this.ScreenInformation.IncludeSmallPackageEnabled)
					{
						if (this.ScreenInformation.IsDisplayRateZoneEnabled)
						{
							vm.RateZoneVisible = true;
						}
						else
						{
							vm.RateZoneVisible = false;
						}
					}
					else
					{
						vm.RateZoneVisible = false;
					}

					// The Freight tooltip lists one converted class label per package, in package
					// order.
					var qqFreightClasses = new List<string>();
					foreach (var package in this.Packages)
					{
						string workFreightClass = ConvertUserFriendly(package.SelectedFreightClass);
						qqFreightClasses.Add(workFreightClass);
					}

					vm.FreightClassesToolTip = qqFreightClasses;

				}else if (this.ScreenInformation.SelectedShipmentType == ShipmentType.Package)
                {
					// For Package, a class tooltip is shown only when a quick quote freight class
					// other than NONE is selected.
					if (this.ScreenInformation.SelectedLTLQuickQuoteFreightClass != LTLNMFCClassType.NONE)
					{
						//standard rate request - show freight class
						var qqFreightClasses = new List<string>();
						string workFreightClass = ConvertUserFriendly(this.ScreenInformation.SelectedLTLQuickQuoteFreightClass);
						qqFreightClasses.Add(workFreightClass);
						vm.FreightClassesToolTip = qqFreightClasses;
					}
				}

				vm.Rates = replies;

                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

			});
		}

		/// <summary>
		/// Maps a freight class to a label with one decimal place, such as CLASS_077_5 to "77.5" or
		/// CLASS_100 to "100.0". NONE and any unlisted value give "NONE".
		/// </summary>
		private string ConvertUserFriendly(LTLNMFCClassType selectedFreightClass)
		{
			string userFriendly = string.Empty;
			switch (selectedFreightClass)
			{

				case LTLNMFCClassType.NONE:
					userFriendly = "NONE";
					break;
				case LTLNMFCClassType.CLASS_050:
					userFriendly = "50.0";
					break;
				case LTLNMFCClassType.CLASS_055:
					userFriendly = "55.0";
					break;
				case LTLNMFCClassType.CLASS_060:
					userFriendly = "60.0";
					break;
				case LTLNMFCClassType.CLASS_065:
					userFriendly = "65.0";
					break;
				case LTLNMFCClassType.CLASS_070:
					userFriendly = "70.0";
					break;
				case LTLNMFCClassType.CLASS_077_5:
					userFriendly = "77.5";
					break;
				case LTLNMFCClassType.CLASS_085:
					userFriendly = "85.0";
					break;
				case LTLNMFCClassType.CLASS_092_5:
					userFriendly = "92.5";
					break;
				case LTLNMFCClassType.CLASS_100:
					userFriendly = "100.0";
					break;
				case LTLNMFCClassType.CLASS_110:
					userFriendly = "110.0";
					break;
				case LTLNMFCClassType.CLASS_125:
					userFriendly = "125.0";
					break;
				case LTLNMFCClassType.CLASS_150:
					userFriendly = "150.0";
					break;
				case LTLNMFCClassType.CLASS_175:
					userFriendly = "175.0";
					break;
				case LTLNMFCClassType.CLASS_200:
					userFriendly = "200.0";
					break;
				case LTLNMFCClassType.CLASS_250:
					userFriendly = "250.0";
					break;
				case LTLNMFCClassType.CLASS_300:
					userFriendly = "300.0";
					break;
				case LTLNMFCClassType.CLASS_400:
					userFriendly = "400.0";
					break;
				case LTLNMFCClassType.CLASS_500:
					userFriendly = "500.0";
					break;
				default:
					userFriendly = "NONE";
					break;
			}

			return userFriendly;
		}

		/// <summary>
		/// One step of the time-in-transit chain. The provider is resolved on the calling thread,
		/// then a status-window BackgroundWorker runs RateAll. Its completion handler undoes the
		/// step's temporary change, reports errors, appends the replies to the shared list and
		/// starts the next step chosen by shipmentType.
		/// </summary>
		private void RateTimeInTransit(List<ShipmentReply> replies, ShipmentType shipmentType)
		{
			List<ShipmentReply> tempReplies = new List<ShipmentReply>();
			string processID = System.Guid.NewGuid().ToString();
			Shipment ship = new Shipment();
			try
			{
				var transactionStore = this._Container.Resolve<ITransactionStore>();

				if (transactionStore == null)
				{
					this.DisplayProviderMissingMessage("Transaction Store");
					return;
				}

				var rateService = (IRate)transactionStore.ResolveTransacationProvider(typeof(IRate));

				if (rateService == null)
				{
					this.DisplayProviderMissingMessage("Rate Service");
					return;
				}

				// The worker is tied to processID, which is also the JobGUID used to close its
				// status dialog when the step completes.
				BackgroundWorker statusWindow = this.GetBackgroundWorkerWithStatusWindow(processID, "Time in Transit", "Rating Time in Transit");

				statusWindow.DoWork += (s, args) =>
				{

					// An empty package list gets a single 1-lb package. This change stays on
					// this.Shipment and is not undone by the cleanup.
					if (this.Shipment.Packages.Count < 1)
					{
						this.Shipment.Packages.Add(new PriraVik.Rating.BusinessObjects.Models.PackageLite() { NumberOfPackages = 1, Weight = 1 });
					}

					ship = _Converter.ConvertShipmentLiteToShipment(this.Shipment, IsFSMSRateEngine);

					// If DoWork throws before this assignment, tempReplies stays the empty list
					// created above and the exception arrives in args.Error.
					tempReplies = rateService.RateAll(ship);
				};

				statusWindow.RunWorkerCompleted += (s, args) =>
				{
					// Cleanup runs first, so the shipment is restored even when the request
					// failed. It is cleared so a later step cannot run it again.
					if (this._TimeInTransitCleanup != null)
					{
						this._TimeInTransitCleanup();
						this._TimeInTransitCleanup = null;
					}

					string message = "";
					if (args.Error != null)
					{
						message = args.Error.Message + System.Environment.NewLine;
						this._Logger.Log(args.Error.ToString(), "Rates", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 0, TraceEventType.Error);
					}
					foreach (ShipmentReply reply in tempReplies)
					{
						if (reply.Error)
						{
							foreach (PriraVik.BusinessObjects.Shipping.Message message2 in reply.Messages)
							{
								// The same codes 819, 820 and 886 are left out of the text here as
								// in RateShipment.
								if (message2.Code != "819" && message2.Code != "820" && message2.Code != "886")
								{
									message = message + message2.Text + System.Environment.NewLine;
								}
							}
						}
					}
					if (message.Length > 0)
						this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { Title = "Time in Transit Error", MessageContents = message });

					// On the LTL step, the first reply is labelled TIME_IN_TRANSIT_LTL when its
					// service text is blank.
					if (tempReplies != null && tempReplies.Count > 0)
					{
						if (shipmentType == ShipmentType.Freight)
						{
							if (string.IsNullOrWhiteSpace(tempReplies[0].Service.ToString()))
								tempReplies[0].Service = ServiceType.TIME_IN_TRANSIT_LTL;
						}

						replies.AddRange(tempReplies);
					}
					
					// Package leads to express freight, Express_Freight leads to LTL, and Freight
					// opens the popup. Errors shown above do not stop the chain, and other types
					// start no further step.
					switch (shipmentType)
					{
						case ShipmentType.Package:
							this.TimeInTransitExpressFreight(replies);
							break;
						case ShipmentType.Express_Freight:
							this.TimeInTransitLTLFreight(replies);
							break;
						case ShipmentType.Freight:
							this.ShowRateAllPopupView(replies, false, this.IsFSMSRateEngine);
							break;
					}

					// This step's dialog closes only after the next step has started; each step
					// creates its own processID.
					this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

				};

				// Starts the worker and returns at once. The catch below covers only setup
				// failures, because worker exceptions arrive in args.Error.
				statusWindow.RunWorkerAsync();

			}
			catch (Exception ex)
			{

				Message message = new Message
				{
					Title = "Error-" + MethodBase.GetCurrentMethod().Name,
					MessageContents = ex.Message
				};

				this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
				this._Logger.Log(ex.ToString(), "Rates", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 0, TraceEventType.Error);
				this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

			}
		}

		/// <summary>
		/// Starts RateQuickQuote on a new task with an empty replies list and the Package type.
		/// </summary>
		private Task QuickQuote()
		{
			return Task.Factory.StartNew(() =>
			{
				this.RateQuickQuote(new List<ShipmentReply>(), ShipmentType.Package);
			});
		}

		#endregion
	}
}
