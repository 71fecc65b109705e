/*
 * Rates one batch row against each rating engine found in the Unity container and records how the
 * engines' results compare. ProcessItem receives the row from the batch framework and stores the
 * container and logger in instance fields. It then picks the senders to rate for, and for each
 * sender it completes the shipment data through PopulateShipmentLite, converts and validates it,
 * and sends it to each engine it found. Compared results are logged and pushed to status and
 * upload services when they show an error or a difference, then returned in the reply's output
 * list. The helpers that resolve services read the fields ProcessItem sets, so they depend on it
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Profiles;
using PriraVik.Contracts;
using PriraVik.Client.Infrastructure.LocationManager;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Providers;

using Message = PriraVik.BusinessObjects.Shipping.Message;
namespace PriraVik.Desktop.RateValidation.Models
{
	public class BatchProvider : IIntegrationBatchable
	{
		/// <summary>
		/// The container, event aggregator and logger are overwritten from the BatchInformation at
		/// the start of every ProcessItem call, so helpers see the values of the most recent call.
		/// </summary>
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		/// <summary>
		/// Stays null until ProcessItem resolves it; until then, and whenever resolving fails,
		/// LogServiceMessage writes to the console.
		/// </summary>
		private IServiceLogger _ServiceLogger;
		private ProfileParser _Parser = new ProfileParser();
		private ICityService _CityService;
		List<ProfileItem> _RatingProfileItems = new List<ProfileItem>();
		Profile _SelectedRatingProfile = new Profile();
		DefaultProfile _DefaultProfile = new DefaultProfile();
		ShipmentLiteToShipmentConverterModified _Converter = new ShipmentLiteToShipmentConverterModified();
		/// <summary>
		/// Maps each ShipmentLite instance to the package PopulateShipmentLite appended to it, so a
		/// later pass over the same instance updates that package instead of appending another.
		/// Keys are held weakly, so an entry does not keep its shipment alive.
		/// </summary>
		ConditionalWeakTable<ShipmentLite, PackageLite> _AddedPackages = new ConditionalWeakTable<ShipmentLite, PackageLite>();

		/// <summary>
		/// Any exception from the logger is swallowed, so a logging failure never ends a batch row.
		/// </summary>
		private void LogServiceMessage(string m)
		{
			try
			{
				if (_ServiceLogger != null)
				{
					_ServiceLogger.Log(m);
				}
				else
				{
					Console.WriteLine(m);
				}
			}
			catch (Exception e)
			{
				// ignore
			}
		}

		/// <summary>
		/// Builds the FSMS transaction text by calling a static CreateOpenShipmentTransaction
		/// method on a type looked up by name at run time, passing the shipment, null and 0. Only
		/// the string from that call is returned; the field added to the local transaction object
		/// does not appear in the result.
		/// </summary>
		private string GetFSMSTransaction(Shipment s)
		{
			FSMSTransaction transaction = new FSMSTransaction();
			Type STALib = GetTypes.ReturnType("PriraVik.Shipping.LormeVik.ConvertBusinessLayer");
			string ss = (string)STALib.GetMethod("CreateOpenShipmentTransaction").Invoke(null, new object[] { s, null, 0 });

			transaction.FSMSTransacation = ss;
			transaction.Fields.Add(new FSMSField(1234, "3"));
			return transaction.FSMSTransacation;
		}

		/// <summary>
		/// Wraps a text in a ShipmentReply that holds one error message with code "XX" and package
		/// number 0, so a failed engine still yields a reply that RateReply and Compare can handle.
		/// </summary>
		private ShipmentReply GetError(string s)
		{
			return new ShipmentReply()
			{
				Messages = { new Message { Code = "XX", PackageNumber = 0, Text = s, Type = MessageType.Error } }
			};
		}

		/// <summary>
		/// Processes one batch row and returns a reply whose OutputObjects holds one
		/// BatchResultItems, with one BatchResultItem for each sender rated. Failures are recorded
		/// on the reply through Error and Message rather than thrown.
		/// </summary>
		public IntegrationBatchReply ProcessItem(BatchInformation information)
		{
			Console.WriteLine("--- Process Item");

			// The casts of AdditionalSettings and InputObject assume the framework passes these
			// exact types. A wrong type throws before or inside the outer try.
			BatchDetails details = (BatchDetails)information.AdditionalSettings;
			IntegrationBatchReply batchReply = new IntegrationBatchReply();

			_Container = information.Container;
			_EventAggregator = information.EventAggregator;
			_Logger = information.Logger;
			LogServiceMessage("Entering RVA Batch Provider - Process Item");

			// Stays -1 when the row has no index, so log lines then read "Processing Row: -1".
			int rowIndex = -1;

			try
			{
				BatchResultItems results = new BatchResultItems();

				// The results list is attached before any rating, so rows already added stay in
				// the reply even if a later step throws into the outer catch.
				batchReply.OutputObjects = new List<object>() { results };
				if (information.RowIndex != null)
				{
					batchReply.RowIndex = (int)information.RowIndex;
					results.RowID = (int)information.RowIndex;
					rowIndex = results.RowID;
				}
				LogServiceMessage("\n=> Processing Row: " + rowIndex.ToString());


				// This early return builds a new reply, so the row index and output objects set
				// above are not part of it.
				if (information == null ||
					information.Container == null ||
					information.EventAggregator == null ||
					information.Logger == null)
				{
					return new IntegrationBatchReply()
					{
						Message = "Batch information not supplied.",
						Error = true
					};
				}

				batchReply.BatchJobID = information.BatchID;


				IMeterLogger logger = _Container.Resolve<IMeterLogger>();
				IUploadStatusToFactor uploadService = _Container.Resolve<IUploadStatusToFactor>();

				IFSMSRateDownloadNeed fsmsRateDownload = _Container.Resolve<IFSMSRateDownloadNeed>();

				// The service logger is optional. If it can't be resolved, logging stays on the
				// console.
				try
				{
					_ServiceLogger = _Container.Resolve<IServiceLogger>();
				}
				catch (Exception e)
				{
				}

				IIntegrationService integrationService = _Container.Resolve<IIntegrationService>();
				ICurrentSender sender = _Container.Resolve<ICurrentSender>();
				ISenderHelper senderHelper = _Container.Resolve<ISenderHelper>();


				IRate fsmsRateProvider = null;
				IRate wsRateProvider = null;
				IRate fameRateProvider = null;

				// Engines are told apart by substrings of their type's full name. If more than one
				// type matches a category, the last one enumerated wins, and a type matching none
				// is ignored.
				foreach (IRate provider in _Container.ResolveAll<IRate>())
				{
					if (provider.GetType().FullName.Contains("PriraVik.Shipping.LormeVik"))
					{
						fsmsRateProvider = provider;
						LogServiceMessage("Found FSMS Provider");
					}
					else if (provider.GetType().FullName.Contains("WebServices"))
					{
						wsRateProvider = provider;
						LogServiceMessage("Found Web Services Provider");
					}
					else if (provider.GetType().FullName.Contains("FAME"))
					{
						fameRateProvider = provider;
						LogServiceMessage("Found FAME Provider");
					}
				}

				// At least one engine is needed. With only one or two engines present, the missing
				// ones leave their result slots unset.
				if (fsmsRateProvider == null && wsRateProvider == null && fameRateProvider == null)
				{
					return new IntegrationBatchReply()
					{
						Message = "The rating service is missing, please verify the module is in the framework.",
						Error = true
					};
				}

				BatchRateItem item = (BatchRateItem)information.InputObject;

				List<Sender> sendersInUse = new List<Sender>();

				// With AllSenders, duplicate account numbers are collapsed and only the first
				// sender listed for each account is kept. For example, senders A(111), B(222) and
				// C(111) rate as A and B.
				if (item.AllSenders)
				{
					foreach (Sender s in senderHelper.GetSenders())
					{
						if (sendersInUse.Count(k => k.AccountNumber == s.AccountNumber) < 1)
						{
							sendersInUse.Add(s);
						}
					}
				}
				else
				{
					sendersInUse.Add(sender.CurrentSender);
				}
				senderHelper.SetDisplayStatus(false);
				foreach (Sender s in sendersInUse)
				{
					// Each sender gets its own result and status item, and each is added to the
					// output and status services even if its rating fails.
					BatchResultItem result = new BatchResultItem();
					result.RowID = batchReply.RowIndex;
					// The sender is selected by name before the work for this sender starts. The
					// converted shipments still have their sender account and address overwritten
					// from s directly.
					senderHelper.SelectSender(s.Name);


					FSMSRateStatusItem sStatus = new FSMSRateStatusItem();
					sStatus.AccountNumber = s.AccountNumber ?? "";
					sStatus.FSMSMeter = s.FSMSMeter ?? "";
					sStatus.Status = FSMSStatus.Rated;
					sStatus.WebServicesMeter = s.WebServicesMeter.Meter;


					// Stays at this default unless the FSMS branch runs with a configured server.
					// The default then appears in the meter log and notification.
					string meter = "00000";
					string sRequestString = "";
					// Taken from the batch details only when the rating branch runs. Otherwise the
					// upload service is enabled.
					bool uploadToFactor = true;


					IFSMSCurrentBatchStatus currentStatus;



					try
					{
						
						// Rating only happens when the batch matches an integration item with this
						// specific GUID. For any other batch the result stays empty but is still
						// compared and reported below.
						IntegrationServiceItem ii = integrationService.IntegrationItems.FirstOrDefault(k => k.IntegrationGUID == information.BatchID);
						if (ii != null && ii.IntegrationGUID == "BatchRate_RVA_20210318")
						{
							BatchInputLite batchRequest = (BatchInputLite)information.InputObject;
							uploadToFactor = details.UploadToFactor;


							// Fills in packages, LTL data and sender and recipient addresses on
							// the lite shipment before it is converted.
							batchRequest.Shipment = PopulateShipmentLite(batchRequest.Shipment, sender);
							batchRequest.BatchUniqueIDType = BatchUniqueIDType.None;
							batchRequest.Shipment.UniqueBatchID = information.UniqueJobID;

							batchReply.InputObject = information.InputObject;
							result.AccountNumber = sender.CurrentSender.AccountNumber;
							result.SenderName = sender.CurrentSender.Name;

							// The same lite shipment is converted again with the flag set to true
							// for the FSMS request, so each path gets its own Shipment object.
							Shipment shipment = _Converter.ConvertShipmentLiteToShipment(batchRequest.Shipment, false);

							LogServiceMessage("Created Rating Shipment!");

							shipment.Sender.AccountNumber = s.AccountNumber;
							shipment.Sender.Address1 = s.Address1;
							shipment.Sender.City = s.City;
							shipment.Sender.State = s.State;
							shipment.Sender.Zip = s.PostalCode;

							
							result.Service = shipment.Service;
							// A non-null message means at least one check failed. Throwing sends
							// it to the per-sender catch, which flags the whole reply but lets the
							// loop move on to the next sender.
							string message = ValidateBatchRowObject(shipment);
							if(message != null)
							{
								throw new Exception(message);
							}

							// Each engine is wrapped in its own try, so one engine's exception
							// becomes an error reply in its slot and does not stop the other
							// engines.
							if (wsRateProvider != null)
							{
								LogServiceMessage("Starting WS Rate");
								try
								{
									result.WebServices = new RateReply(wsRateProvider.Rate(shipment));
									LogServiceMessage("\t\tWS Rate Returned: " + result.WebServices.Charges.NetCharge.NetCharge.ToString());
								}
								catch (Exception e)
								{
									// The full exception text, including the stack trace, is
									// stored as the error message.
									result.WebServices = new RateReply(GetError("Rate Error: " + e?.ToString()));
								}
								LogServiceMessage("Ending WS Rate");
							}

							if (fameRateProvider != null)
							{
								LogServiceMessage("Starting FAME Rate");
								try
								{
									result.FAME = new RateReply(fameRateProvider.Rate(shipment));
								}
								catch (Exception e)
								{
									result.FAME = new RateReply(GetError("Rate Error: " + e?.ToString()));
								}
								LogServiceMessage("Ending FAME Rate");
							}
							

							if (fsmsRateProvider != null)
							{
								LogServiceMessage("Starting FSMS Rate");
								Shipment ssRequest = _Converter.ConvertShipmentLiteToShipment(batchRequest.Shipment, true);


								ShipmentReply ssReply;

								// A sender without an FSMS server address gets an error reply
								// instead of a rating call. The transaction text below is still
								// built from the request.
								if (sender.CurrentSender.ActiveFSMSServer == null ||
									string.IsNullOrEmpty(sender.CurrentSender.ActiveFSMSServer.Address))
								{
									ssReply = GetError("Sender does not have FSMS server configured.");
								}
								else
								{
									ssRequest.Sender.AccountNumber = s.AccountNumber;
									ssRequest.Sender.Address1 = s.Address1;
									ssRequest.Sender.City = s.City;
									ssRequest.Sender.State = s.State;
									ssRequest.Sender.Zip = s.PostalCode;

									meter = s.FSMSMeter;
									// Builds a compact description of the request for the meter
									// log only. Example:
									// "Cnty=US;Postal=12345;Weight=10;PackageType=YourPackaging;Service=..."
									// (an invented example). It reads the first package, so it
									// needs at least one package in the converted request.
									sRequestString = "Cnty=" + ssRequest.Recipient.Country + ";Postal=" + ssRequest.Recipient.Zip + ";Weight=" + ssRequest.Packages[0].Weight.ToString() + ";PackageType=" + ssRequest.PackageType.ToString() + ";Service=" + ssRequest.Service.ToString();
									ssReply = fsmsRateProvider.Rate(ssRequest);

									LogServiceMessage("\t\tFSMS Rate Returned: " + ssReply.Charges.NetCharge.NetCharge.ToString());
								}


								string fsmsTransactionIN = GetFSMSTransaction(ssRequest);

								result.FSMS = new RateReply(ssReply);
								result.FSMSTransactionIN = fsmsTransactionIN;
								result.FSMSTransactionOUT = ssReply.Transacation;
								LogServiceMessage("Ending FSMS Rate");

							}
							
						}
					}
					catch (Exception e1)
					{
						// Reply-level fields are shared by all senders, so when several senders
						// fail, the message of the last failure is kept.
						batchReply.Error = true;
						batchReply.InputObject = information.InputObject;
						batchReply.Message = e1.Message;
						LogServiceMessage("Exception on row `" + rowIndex.ToString() + "` " + e1.Message);
					}


					// Compare runs even after a failure above, on whatever part of the result was
					// filled, and sets result.Message from the item's discount, surcharge and
					// percentage settings.
					result.Compare(
						item.CompareDiscounts,
						item.CompareSurchargeSubTypes,
						item.PercentageDifference
					);

					currentStatus = _Container.Resolve<IFSMSCurrentBatchStatus>();


					// The match ignores case. For example, a message "Rate Difference on net
					// charge" or "error: ..." marks the status as Error and sends out
					// notifications.
					if (result.Message.ToUpper().Contains("ERROR") || result.Message.ToUpper().Contains("DIFFERENCE"))
					{
						sStatus.Status = FSMSStatus.Error;
						string r = result.Message;
						logger.Log(meter, "ISSUE: " + sRequestString + Environment.NewLine + "\t" + r);


						// Lists the engines that rated, then the compare message. For example,
						// FAME and FSMS with meter 123 give "Engines used: FAME, FSMS=123, "
						// followed by the message line.
						string m = "Rating Error on Service:  " + result.Service.ToString() + Environment.NewLine + "| Engines used: ";
						if (result.RatedFAME)
							m += "FAME, ";
						if (result.RatedFSMS)
							m += "FSMS=" + meter + ", ";
						if (result.RatedWebServices)
							m += "WS";
						m += Environment.NewLine + " | " + result.Message;


						fsmsRateDownload.AddFSMSDownloadNeed(sStatus, item.Shipment.ServiceType.ToString(), s.Name);

						// The upload flag is set before sending, so the row's UploadToFactor
						// choice controls this notification.
						uploadService.UploadEnabled = uploadToFactor;
						uploadService.SendNotificationToFactor(m, "11", meter);
					}

					// The status item is stored for every sender. It stays Rated unless the
					// message check above changed it to Error.
					sStatus.Message = result.Message;
					sStatus.StatusTime = DateTime.Now;
					currentStatus.AddStatus(sStatus);

					LogServiceMessage("Rate Compare: " + result.Message);

					results.Items.Add(result);
				}

				LogServiceMessage("RVA Rate Complete");
			}
			catch (Exception e)
			{

				batchReply.Error = true;
				batchReply.InputObject = information.InputObject;
				batchReply.Message = e.Message;
				LogServiceMessage("Exception on row `" + rowIndex.ToString() + "` " + e.Message);
			}

			return batchReply;
		}

		/// <summary>
		/// Collects every failed check into one newline-separated text rather than stopping at the
		/// first failure. It returns null when all checks pass.
		/// </summary>
		private string ValidateBatchRowObject(Shipment s)
		{
			string message = "";
			int counter = 0;

			// A recipient passes this check if it has either a zip or a city; the error is raised
			// only when both are blank.
			if (string.IsNullOrWhiteSpace(s.Recipient.Zip) &&
				string.IsNullOrWhiteSpace(s.Recipient.City))
			{
				message += "Invalid Recipient Zip" + Environment.NewLine;
				counter++;
			}

			if (string.IsNullOrWhiteSpace(s.Recipient.Country))
			{
				message += "Please map Recipient Country within Batch Profile" + Environment.NewLine;
				counter++;
			}

			if (s.Service == ServiceType.NONE)
			{

				message += "Please map Service Type within Batch Profile" + Environment.NewLine;
				counter++;
			}

			if (s.PackageType == PackageTypes.NONE)
			{
				message += "Please map Package Type within Batch Profile" + Environment.NewLine;
				counter++;
			}

			// Rejects a sender city that still holds the "SELECT CITY" placeholder text, ignoring
			// case. A null city throws here.
			if (s.Sender.City.ToUpper().Contains("SELECT CITY"))
			{
				message += "Please map City within menu option Databases>Sender" + Environment.NewLine;
				counter++;
			}

			// CheckDimensions also writes back the length, width and height it checks, so
			// validation changes the shipment's packages.
			if (CheckDimensions(s))
			{
				message += "Only whole numbers are accepted for dimensions" + Environment.NewLine;
				counter++;
			}

			if (counter > 0)
			{
				return message;
			}
			return null;
		}

		/// <summary>
		/// Returns true when any length, width or height on a package or LTL line item with a
		/// dimension string has a fractional part. For example, 10.5 is cast to 10, and 10 differs
		/// from 10.5, so it is flagged, while 12.0 passes and is written back as 12. The
		/// decimal-to-int cast throws OverflowException for values outside the int range.
		/// </summary>
		private bool CheckDimensions(Shipment s)
		{
			bool dimensionflag = false;
			bool result = false;
			decimal length;
			decimal width;
			decimal height;

			// The LTL line items are checked inside this block, so they are checked only when the
			// shipment has at least one package.
			if (s.Packages.Count > 0)
			{
				for (int i = 0; i < s.Packages.Count; i++)
				{
					if (!string.IsNullOrWhiteSpace(s.Packages[i].Dimensions.DimensionString))
					{
						if ((decimal)(int)s.Packages[i].Dimensions.Length != s.Packages[i].Dimensions.Length)
						{
							dimensionflag = true;
						}
						else
						{
							// A whole value is written back as its int cast, which keeps the same
							// number.
							result = Decimal.TryParse(s.Packages[i].Dimensions.Length.ToString(), out length);
							s.Packages[i].Dimensions.Length = result ? (decimal)(int)s.Packages[i].Dimensions.Length : s.Packages[i].Dimensions.Length;
						}
						if ((decimal)(int)s.Packages[i].Dimensions.Width != s.Packages[i].Dimensions.Width)
						{
							dimensionflag = true;
						}
						else
						{
							result = Decimal.TryParse(s.Packages[i].Dimensions.Width.ToString(), out width);
							s.Packages[i].Dimensions.Width = result ? (decimal)(int)s.Packages[i].Dimensions.Width : s.Packages[i].Dimensions.Width;
						}
						if ((decimal)(int)s.Packages[i].Dimensions.Height != s.Packages[i].Dimensions.Height)
						{
							dimensionflag = true;
						}
						else
						{
							result = Decimal.TryParse(s.Packages[i].Dimensions.Height.ToString(), out height);
							s.Packages[i].Dimensions.Height = result ? (decimal)(int)s.Packages[i].Dimensions.Height : s.Packages[i].Dimensions.Height;
						}
					}
				}

				if (s.LTL.LineItems.Count > 0)
				{
					for (int i = 0; i < s.LTL.LineItems.Count; i++)
					{
						if (!string.IsNullOrWhiteSpace(s.LTL.LineItems[i].Dimensions.DimensionString))
						{
							if ((decimal)(int)s.LTL.LineItems[i].Dimensions.Length != s.LTL.LineItems[i].Dimensions.Length)
							{
								dimensionflag = true;
							}
							else
							{
								result = Decimal.TryParse(s.LTL.LineItems[i].Dimensions.Length.ToString(), out length);
								s.LTL.LineItems[i].Dimensions.Length = result ? (decimal)(int)s.LTL.LineItems[i].Dimensions.Length : s.LTL.LineItems[i].Dimensions.Length;
							}
							if ((decimal)(int)s.LTL.LineItems[i].Dimensions.Width != s.LTL.LineItems[i].Dimensions.Width)
							{
								dimensionflag = true;
							}
							else
							{
								result = Decimal.TryParse(s.LTL.LineItems[i].Dimensions.Width.ToString(), out width);
								s.LTL.LineItems[i].Dimensions.Width = result ? (decimal)(int)s.LTL.LineItems[i].Dimensions.Width : s.LTL.LineItems[i].Dimensions.Width;
							}
							if ((decimal)(int)s.LTL.LineItems[i].Dimensions.Height != s.LTL.LineItems[i].Dimensions.Height)
							{
								dimensionflag = true;
							}
							else
							{
								result = Decimal.TryParse(s.LTL.LineItems[i].Dimensions.Height.ToString(), out height);
								s.LTL.LineItems[i].Dimensions.Height = result ? (decimal)(int)s.LTL.LineItems[i].Dimensions.Height : s.LTL.LineItems[i].Dimensions.Height;
							}
						}
					}
				}
			}
			return dimensionflag;
		}

		/// <summary>
		/// Turns on default display options when the caller chose none. For example, a Rate batch
		/// with neither list nor net charge shown gets both, while RateALLSmallPkgLTL gets only net
		/// charge.
		/// </summary>
		private static void SetBatchDefaults(BatchInputLite input, BatchType batchType)
		{
			// The SmartPost display is turned on whenever a hub ID is present, even if the caller
			// had switched it off.
			if (batchType == BatchType.Rate || batchType == BatchType.RateAll || batchType == BatchType.RateLANNEVELImport)
			{
				if (!string.IsNullOrWhiteSpace(input.Shipment.SmartPost.HubID))
				{
					input.BatchDisplayedServiceTypes.SmartPostVisible = true;
				}

				if (!input.BatchDisplayedCharges.ListChargeVisible &&
					!input.BatchDisplayedCharges.NetChargeVisible)
				{
					input.BatchDisplayedCharges.NetChargeVisible = true;
					input.BatchDisplayedCharges.ListChargeVisible = true;
				}
			}
			else if (batchType == BatchType.TransitTime)
			{
				if (!input.BatchDisplayedCharges.TransitTimeVisible)
				{
					input.BatchDisplayedCharges.TransitTimeVisible = true;
				}
			}

			// The service defaults are applied only when none of the listed services is visible,
			// so any choice the caller made is kept.
			if (batchType == BatchType.RateAll || batchType == BatchType.RateLANNEVELImport)
			{
				if (!input.BatchDisplayedServiceTypes.DomesticExpressFreightVisible && !input.BatchDisplayedServiceTypes.DomesticExpressVisible &&
					!input.BatchDisplayedServiceTypes.GroundVisible && !input.BatchDisplayedServiceTypes.HomeDeliveryVisible &&
					!input.BatchDisplayedServiceTypes.InternationalExpressFreightVisible && !input.BatchDisplayedServiceTypes.InternationalExpressVisible &&
					!input.BatchDisplayedServiceTypes.LTLFreightVisible)
				{
					input.BatchDisplayedServiceTypes.DomesticExpressVisible = true;
					input.BatchDisplayedServiceTypes.GroundVisible = true;
					input.BatchDisplayedServiceTypes.HomeDeliveryVisible = true;
				}
			}
			else if (batchType == BatchType.RateALLSmallPkgLTL)
			{
				if (!input.BatchDisplayedServiceTypes.LTLFreightVisible && !input.BatchDisplayedServiceTypes.GroundVisible &&
						!input.BatchDisplayedServiceTypes.HomeDeliveryVisible && !input.BatchDisplayedServiceTypes.DomesticExpressFreightVisible)
				{
					input.BatchDisplayedServiceTypes.LTLFreightVisible = true;
					input.BatchDisplayedServiceTypes.GroundVisible = true;
					input.BatchDisplayedServiceTypes.HomeDeliveryVisible = true;
					input.BatchDisplayedServiceTypes.DomesticExpressFreightVisible = true;
				}


				if (!input.BatchDisplayedCharges.ListChargeVisible &&
					 !input.BatchDisplayedCharges.NetChargeVisible)
				{
					input.BatchDisplayedCharges.NetChargeVisible = true;
				}
			}
		}

		/// <summary>
		/// Builds the LTL billing address from the given sender, or from the container's current
		/// sender when none is passed. Without additional accounts it uses the sender's own fields
		/// and its LTL account number.
		/// </summary>
		LTLBillingAddressLite LTLBillingAddress(IUnityContainer container, ICurrentSender senderz = null)
		{
			Sender sender = null;

			LTLBillingAddressLite address = new LTLBillingAddressLite();

			if (senderz != null)
			{
				sender = senderz.CurrentSender;
			}
			else
			{
				sender = _Container.Resolve<ICurrentSender>().CurrentSender;
			}

			if (sender.AdditionalAccounts == null || sender.AdditionalAccounts.Count < 1)
			{
				address.AccountNumber = sender.LTLAccountNumber;
				address.CompanyName = sender.Company;
				address.Address1 = sender.Address1;
				address.City = sender.City;
				address.State = sender.State;
				address.Zip = sender.PostalCode;
				address.Country = sender.Country;
			}
			else
			{
				// Only the first additional account is used. Each field prefers the billing
				// address, falls back to the shipping address, and stays unset when neither has a
				// value. State and country are uppercased.
				AdditionalAccount ad = sender.AdditionalAccounts[0];
				address.AccountNumber = ad.AccountNumber;

				if (ad.BillingAddress != null && !string.IsNullOrEmpty(ad.BillingAddress.Company))
				{
					address.CompanyName = ad.BillingAddress.Company.Trim();
				}
				else if (ad.ShippingAddress != null && !string.IsNullOrEmpty(ad.ShippingAddress.Company))
				{
					address.CompanyName = ad.ShippingAddress.Company.Trim();
				}
				if (ad.BillingAddress != null && !string.IsNullOrEmpty(ad.BillingAddress.Address1))
				{
					address.Address1 = ad.BillingAddress.Address1.Trim();
				}
				else if (ad.ShippingAddress != null && !string.IsNullOrEmpty(ad.ShippingAddress.Address1))
				{
					address.Address1 = ad.ShippingAddress.Address1.Trim();
				}
				if (ad.BillingAddress != null && !string.IsNullOrEmpty(ad.BillingAddress.City))
				{
					address.City = ad.BillingAddress.City.Trim();
				}
				else if (ad.ShippingAddress != null && !string.IsNullOrEmpty(ad.ShippingAddress.City))
				{
					address.City = ad.ShippingAddress.City.Trim();
				}
				if (ad.BillingAddress != null && !string.IsNullOrEmpty(ad.BillingAddress.State))
				{
					address.State = ad.BillingAddress.State.Trim().ToUpper();
				}
				else if (ad.ShippingAddress != null && !string.IsNullOrEmpty(ad.ShippingAddress.State))
				{
					address.State = ad.ShippingAddress.State.Trim().ToUpper();
				}
				if (ad.BillingAddress != null && !string.IsNullOrEmpty(ad.BillingAddress.PostalCode))
				{
					address.Zip = ad.BillingAddress.PostalCode.Trim();
				}
				else if (ad.ShippingAddress != null && !string.IsNullOrEmpty(ad.ShippingAddress.PostalCode))
				{
					address.Zip = ad.ShippingAddress.PostalCode.Trim();
				}
				// The country is taken from whichever address supplied the postal code, because
				// this choice tests PostalCode rather than Country.
				if (ad.BillingAddress != null && !string.IsNullOrEmpty(ad.BillingAddress.PostalCode))
				{
					address.Country = ad.BillingAddress.Country.Trim().ToUpper();
				}
				else if (ad.ShippingAddress != null && !string.IsNullOrEmpty(ad.ShippingAddress.PostalCode))
				{
					address.Country = ad.ShippingAddress.Country.Trim().ToUpper();
				}
			}
			return address;
		}

		ShipmentLite PopulateShipmentLite(ShipmentLite input, ICurrentSender sender)
		{
			if (input.PackageType == PackageTypes.NONE)
			{
				// YourPackaging is used when the package type is NONE.
				input.PackageType = PackageTypes.YourPackaging; // Needs to populate value for Conversion to Shipment
			}
			// Totals are spread evenly across packages. For example, 30 weight and 300 declared
			// value over 3 packages gives 10 and 100 per package. The guard prevents division by
			// zero. A first package with dimensions is reused; otherwise a new package is appended
			// next to any existing ones, once per shipment, and reused on later passes.
			if (input.TotalPackages > 0 && input.TotalWeight > 0)
			{
				if (input.Packages.Count > 0 &&
					!string.IsNullOrWhiteSpace(input.Packages[0].Dimensions.DimensionString))
				{
					input.Packages[0].NumberOfPackages = input.TotalPackages;
					input.Packages[0].Weight = input.TotalWeight / input.TotalPackages;
					input.Packages[0].WeightType = input.WeightType;
					input.Packages[0].SpecialServices.DeclaredValueAmount = input.TotalDeclaredValueAmount / input.TotalPackages;
				}
				else
				{
					PackageLite item;
					// A new package is appended when none was recorded for this shipment or when
					// the recorded one is no longer in the list. The old entry is removed first
					// because ConditionalWeakTable.Add throws for a key that is already present.
					if (!_AddedPackages.TryGetValue(input, out item) || !input.Packages.Any(p => ReferenceEquals(p, item)))
					{
						item = new PackageLite();
						input.Packages.Add(item);
						_AddedPackages.Remove(input);
						_AddedPackages.Add(input, item);
					}
					item.NumberOfPackages = input.TotalPackages;
					item.Weight = input.TotalWeight / input.TotalPackages;
					item.WeightType = input.WeightType;
					item.SpecialServices.DeclaredValueAmount = input.TotalDeclaredValueAmount / input.TotalPackages;
				}
			}

			// Makes sure the shipment has at least one package, taken from the first LTL line item
			// or else defaulting to one package weighing 1.
			if (input.Packages.Count == 0)
			{
				if (input.LTLFreight.LTLLineItems.Count > 0)
				{
					PackageLite item = new PackageLite();
					item.NumberOfPackages = input.LTLFreight.LTLLineItems[0].NumberOfPackages;
					item.Weight = input.LTLFreight.LTLLineItems[0].Weight;
					input.Packages.Add(item);
				}
				else
				{
					PackageLite item = new PackageLite() { NumberOfPackages = 1, Weight = 1 };
					input.Packages.Add(item);
				}
			}

			if (input.Packages.Count > 0 && input.LTLFreight.LTLLineItems.Count > 0)
			{
				// Packages and LTL line items are paired by index, and line items beyond the last
				// package are left unmatched.
				for (int i = 0; i < input.LTLFreight.LTLLineItems.Count && i < input.Packages.Count; i++)
				{
					if (!string.IsNullOrWhiteSpace(input.LTLFreight.LTLLineItems[i].Dimensions.DimensionString))
					{
						// A package's dimensions are replaced by the line item's only when the
						// package's dimension string contains "0x0x0".
						if (input.Packages[i].Dimensions.DimensionString.Contains("0x0x0") &&
								!string.IsNullOrWhiteSpace(input.LTLFreight.LTLLineItems[i].Dimensions.DimensionString))
						{
							input.Packages[i].Dimensions = input.LTLFreight.LTLLineItems[i].Dimensions;
						}
						if (input.LTLFreight.LTLLineItems[i].NumberOfPackages != 0 && input.LTLFreight.LTLLineItems[i].NumberOfPackages > 0)
						{
							input.Packages[i].NumberOfPackages = input.LTLFreight.LTLLineItems[i].NumberOfPackages;
						}
					}
				}
			}

			if (input.LTLFreight.LTLLineItems.Count > 0)
			{
				// The billing address is set from the sender through MapLTLBillingAddress. Payment
				// type and payor role default to Prepaid and Shipper only when they are NONE.
				input.LTLFreight.BillingAddress = MapLTLBillingAddress.LTLBillingAddress(sender);
				if (input.LTLFreight.LTLPaymentType == PaymentTypesLTL.NONE)
				{
					input.LTLFreight.LTLPaymentType = PaymentTypesLTL.Prepaid;
				}
				if (input.LTLFreight.LTLFreightPayorRoleType == FreightPayorRoleType.NONE)
				{
					input.LTLFreight.LTLFreightPayorRoleType = FreightPayorRoleType.Shipper;
				}

				// A single line item that covers several packages is expanded into one line item
				// per package. For example, NumberOfPackages 3 runs the loop for j=1 and j=2,
				// adding two copies for three line items in all.
				if (input.LTLFreight.LTLLineItems.Count > 0 && input.LTLFreight.LTLLineItems[0].NumberOfPackages > 1 && input.LTLFreight.LTLLineItems.Count == 1)
				{
					for (int j = 1; j < input.LTLFreight.LTLLineItems[0].NumberOfPackages; j++)
					{
						input.LTLFreight.LTLLineItems.Add(AddLTLLineItems(input.LTLFreight.LTLLineItems));
					}
				}
			}

			// When the lookup finds a city, it replaces the recipient's city and state.
			City city = LookupCityState(input.Recipient.Country, input.Recipient.Zip);
			if (city != null)
			{
				input.Recipient.LTLCityState = city.CityName + ", " + city.StateCode;
				input.Recipient.City = city.CityName;
				input.Recipient.State = city.StateCode;
			}

			// For US, CA and MX senders with LTL line items, the sender address comes from the
			// first additional account and the method returns early. This skips the current-sender
			// defaults at the end, even when there are no additional accounts.
			if (sender.CurrentSender.Country == "US" ||
				sender.CurrentSender.Country == "CA" ||
				sender.CurrentSender.Country == "MX")
			{
				if (input.LTLFreight.LTLLineItems.Count > 0)
				{
					if (sender.CurrentSender.AdditionalAccounts != null && sender.CurrentSender.AdditionalAccounts.Count > 0)
					{
						if (!string.IsNullOrEmpty(sender.CurrentSender.AdditionalAccounts[0].AccountNumber))
						{
							input.LTLFreight.AlternateBillingAddress.AccountNumber = sender.CurrentSender.AdditionalAccounts[0].AccountNumber.Trim();
						}

						if (sender.CurrentSender.AdditionalAccounts[0].ShippingAddress != null
							&& !string.IsNullOrEmpty(sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.PostalCode))
						{
							if (string.IsNullOrWhiteSpace(input.Sender.Country))
							{
								input.Sender.Country = sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.Country;
							}

							if (string.IsNullOrWhiteSpace(input.Sender.Zip))
							{
								// A blank sender zip takes the zip, city and state from the
								// account's shipping address together, overwriting any city or
								// state the input already had.
								input.Sender.Zip = sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.PostalCode;
								input.Sender.City = sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.City;
								input.Sender.State = sender.CurrentSender.AdditionalAccounts[0].ShippingAddress.State;
							}
							else if (string.IsNullOrWhiteSpace(input.Sender.City))
							{
								city = LookupCityState(input.Sender.Country, input.Sender.Zip);
								if (city != null)
								{
									input.Sender.LTLCityState = city.CityName + ", " + city.StateCode;
									input.Sender.City = city.CityName;
									input.Sender.State = city.StateCode;
								}
							}
						}
						else if (sender.CurrentSender.AdditionalAccounts[0].BillingAddress != null
							&& !string.IsNullOrEmpty(sender.CurrentSender.AdditionalAccounts[0].BillingAddress.PostalCode))
						{
							if (string.IsNullOrWhiteSpace(input.Sender.Country))
							{
								input.Sender.Country = sender.CurrentSender.AdditionalAccounts[0].BillingAddress.Country;
							}
							if (string.IsNullOrWhiteSpace(input.Sender.Zip))
							{
								input.Sender.Zip = sender.CurrentSender.AdditionalAccounts[0].BillingAddress.PostalCode;
								input.Sender.City = sender.CurrentSender.AdditionalAccounts[0].BillingAddress.City;
								input.Sender.State = sender.CurrentSender.AdditionalAccounts[0].BillingAddress.State;
							}
							else if (string.IsNullOrWhiteSpace(input.Sender.City))
							{
								city = LookupCityState(input.Sender.Country, input.Sender.Zip);
								if (city != null)
								{
									input.Sender.LTLCityState = city.CityName + ", " + city.StateCode;
									input.Sender.City = city.CityName;
									input.Sender.State = city.StateCode;
								}
							}
						}
					}
					return input;
				}
			}

			// The sender's country, zip and city are filled from the current sender only when
			// blank. The city is filled only when the zip was also blank.
			if (input.Sender.Country == null || input.Sender.Country.Trim() == "")
			{
				input.Sender.Country = sender.CurrentSender.Country;
			}


			if (input.Sender.Zip == null || input.Sender.Zip.Trim() == "")
			{
				input.Sender.Zip = sender.CurrentSender.PostalCode;
				if (input.Sender.City == null || input.Sender.City.Trim() == "")
				{
					input.Sender.City = sender.CurrentSender.City;
				}
			}

			return input;
		}


		/// <summary>
		/// Builds a copy of the first line item's packaging, class, weight, weight type and
		/// dimensions. If the first item has zero handling units it is set to 1, and the copy gets
		/// the same count. NumberOfPackages is not copied.
		/// </summary>
		LTLLineItem AddLTLLineItems(List<LTLLineItem> lTLLineItems)
		{
			LTLLineItem additionalLineItem = new LTLLineItem()
			{
				Packaging = lTLLineItems[0].Packaging,
				NMFCClass = lTLLineItems[0].NMFCClass,
				Weight = lTLLineItems[0].Weight,
				WeightType = lTLLineItems[0].WeightType,
				Dimensions = lTLLineItems[0].Dimensions,
			};

			if (lTLLineItems[0].NumberOfHandlingUnits == 0)
			{
				lTLLineItems[0].NumberOfHandlingUnits = 1;
			}

			additionalLineItem.NumberOfHandlingUnits = lTLLineItems[0].NumberOfHandlingUnits;

			return additionalLineItem;
		}

		/// <summary>
		/// The city service is resolved from _Container on every call, so ProcessItem must have set
		/// the container first. The method returns the first matching city, or null when the
		/// service is missing, finds nothing or throws.
		/// </summary>
		private City LookupCityState(string countryCode, string postalCode)
		{
			City city = null;

            _CityService = _Container.Resolve<ICityService>();
			if(_CityService != null){

				CitySearchCriteria searchCriteria = new CitySearchCriteria();
				// A US postal code longer than five characters is cut to its first five after
				// trimming. For example, "12345-6789" searches as "12345".
				if(countryCode == "US" && !string.IsNullOrEmpty(postalCode) && postalCode.Length > 5)
				{
					string postalcode = postalCode.Trim();
					searchCriteria.PostalCode = postalcode.Substring(0, 5);
				}
				else{
					searchCriteria.PostalCode = postalCode;
				}

				searchCriteria.CountryCode = countryCode;
				List<City> cities = new List<City>();

				try
				{
					cities = _CityService.Get(searchCriteria);
				}
				catch(Exception e)
				{
					// A failed search is logged at high priority and leaves the list empty, so the
					// method returns null instead of throwing.
					_Logger.Log(e.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Information);
				}

				if(cities.Count > 0)
				{
					city = cities[0];
				}
			}
			return city;
		}
	}
}
