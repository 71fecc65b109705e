/*
 * Sends shipments from the GUI through validation, package print selection, the shipping provider
 * and the shipment database, reporting progress through Prism events and the notification area. A
 * single shipment enters through one ProcessShipmentAsync overload and a batch from hold through
 * the other. Both lead into ProcessShipment, which fires an integration "before" event and splits
 * off a return clone. It then runs ProcessOutboundShipment and, if that did not fail,
 * ProcessReturnShipment. Group shipments go through ProcessGroup instead, which runs
 * ProcessShipment once for each receiver. All collaborators come from one Unity container stored
 * by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Services;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using System.Threading.Tasks;
using System.Windows.Threading;

using Address = PELVAVIO.Shipping.BusinessObjects.Address;
namespace PELVAVIO.Shipping.GUI.Services
{
	/// <summary>
	/// Dependencies are resolved once in the constructor, while printers, configuration items and
	/// the current user are resolved from the container again on every use.
	/// </summary>
	public class PELVAVIOShippingServiceAsync : ITNTShippingServiceAsync
	{
		#region Member Variable
		/// <summary>
		/// Resolve sets these fields and nothing else changes them; Log and LogPerformance check
		/// their loggers for null before writing.
		/// </summary>
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private IApplicationCommands _Commands;
		private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
		private IDispatcher _Dispatcher;
		private BusinessObjects.Services.ITNTShipmentProcessLogging _ShippingProcessLogger;
		private IIntegrationHelper _LinkIntegration;
		private ITNTShipmentValidation _ShipmentValidation;
		private PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider _PELVAVIOShippingDatabaseProvider;
		private ITNTShip _ShippingProvider;
		private ITNTConfigurationItems _Configuration;

		#endregion

		/// <summary>
		/// Shows the invoice value mismatch dialog with Save and Cancel buttons on a thread pool
		/// thread; any exception from resolving or showing the dialog is kept in exOutput and
		/// logged at high priority in the continuation.
		/// </summary>
		private async Task<bool> ContinueInvoiceValueEdit()
		{
		  Exception exOutput = null;
		  bool edit = true;
		  DialogBoxStatus status = DialogBoxStatus.Yes;
		  await Task.Run(() =>
		  {
			try
			{
			  DialogBoxService dialogService = _Container.Resolve<DialogBoxService>();
			  var dialogBoxMessage = new DialogBox()
			 {
				Title = Resources.InvoiceValueError,
				Message = Resources.InvoiceValueNotEqual + Environment.NewLine + Resources.InvoiceValueNotEqual2
			 };
			 dialogBoxMessage.Buttons = new DisplayedMessageButtons()
			 {
				Save=true,
				Cancel=true,
			 };
			 status = dialogService.Show(dialogBoxMessage);
			}
			catch (Exception ex)
			{
                exOutput = ex;
			}
		  })
		  .ContinueWith(antecedent =>
		  {
			// Cancel maps to true and every other status to false, including the default Yes that
			// remains when Show throws.
			if (status == DialogBoxStatus.Cancel) edit = true;
			else edit = false;

			if (exOutput != null)
			{
			  var orgMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
			  _Logger.Log(orgMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Error);
			}
		  }, TaskContinuationOptions.OnlyOnRanToCompletion);
		  return edit;
		}

		/// <summary>
		/// Passed as TimeOut to each receiver's ProcessShipment call in ProcessGroup.
		/// </summary>
		public const int GENERAL_TIME_OUT = 20000;

		public PELVAVIOShippingServiceAsync(IUnityContainer container)
		{
		  Resolve(container);
		}

		/// <summary>
		/// _Container is stored first because the properties and several methods below resolve
		/// further services from it later.
		/// </summary>
		private void Resolve(IUnityContainer container)
		{
		  _Container = container;
		  _EventAggregator = container.Resolve<IEventAggregator>();
		  _Commands = container.Resolve<PriraVik.Client.Infrastructure.IApplicationCommands>();
		  _ShippingProcessLogger = container.Resolve<BusinessObjects.Services.ITNTShipmentProcessLogging>();
		  _LinkIntegration = container.Resolve<IIntegrationHelper>();
		  _Logger = container.Resolve<PriraVik.Client.Infrastructure.Adapters.Logging.ILogger>();
		  _Dispatcher = container.Resolve<IDispatcher>();
		  _ShipmentValidation = container.Resolve<ITNTShipmentValidation>();
		  _PELVAVIOShippingDatabaseProvider = container.Resolve<BusinessObjects.DataProviders.ITNTShippingProvider>();
		  _ShippingProvider = container.Resolve<ITNTShip>();
		  _Configuration = container.Resolve<ITNTConfigurationItems>();
		}

		/// <summary>
		/// Runs the validator on the thread pool so the caller is not blocked, then copies the
		/// formatted messages into shipment.ValidationError so the shipment carries the latest
		/// validation text.
		/// </summary>
		private async Task<ValidationResponse> ValidateShipment(ProcessingInformation i)
		{
		  Shipment shipment = i.Shipment;
		  ValidationResponse vr = new ValidationResponse();
		  await Task.Run(() => vr = _ShipmentValidation.Validate(i.Shipment));

		  DatabaseMessage<string> dbResult = new DatabaseMessage<string>();
		dbResult.Status = true;

		  if (!dbResult.Status)
		  {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
			_Logger.Log(methodName + Environment.NewLine + Resources.DatabaseError, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Error);
			vr.Messages.Add(new BusinessObjects.PELVAVIOMessage(dbResult.Message, BusinessObjects.MessageType.Error));
		  }

		  shipment.ValidationError = vr.FormattedMessages;
		  return vr;
		}
		private async Task<ProcessingResults> Reprint(ProcessingInformation i)
		{
		  throw new Exception("Reprint not implemented");
		}
		/// <summary>
		/// Processes held shipments one after another without stopping on failures: invalid ones
		/// are collected into a single combined error result added at the end. For example, with
		/// three shipments where the second fails validation, pr holds results for the first and
		/// third plus one combined error result.
		/// </summary>
		public async Task<List<ProcessingResults>> ProcessShipmentAsync(ProcessingInformation i, List<Shipment> shipments)
		{
		  // Setting PrintAll here carries into every clone made below, so ProcessShipment fires
		  // the print-all integration event for each shipment.
		  i.PrintAll = true;
		  List<ProcessingResults> pr = new List<ProcessingResults>();
		  int j = 0;
		  int remainingCount = shipments.Count;
		  List<string> groupShipmentErrors = new List<string>();
		  foreach (Shipment shipment in shipments)
		  {
			// Counts the current shipment too: with five shipments the first message shows 5 and
			// the last shows 1.
			remainingCount = shipments.Count - j;
			j++;
			// Forces a collection after every tenth shipment (j = 10, 20, …).
			if (j % 10 == 0)
			{
			  GC.Collect();
			}
			string message = Resources.ProcessingShipmentsFromHold + Environment.NewLine + Resources.Remaining + ": " + remainingCount.ToString();
			UpdateNotificationArea(message, true);
			shipment.BatchDatabaseID = 1;
			ProcessingInformation inf = new ProcessingInformation();
			// inf refers to i itself, so i.Shipment is set to the current shipment before
			// validation.
			inf = i;
			inf.Shipment = shipment;
			ValidationResponse vResults = await ValidateShipment(inf);
			// Only Error-type messages skip the shipment; warnings alone let it through.
			if (vResults != null && vResults.Messages.Count(k => k.Type == MessageType.Error) > 0)
			{
			  string msg = shipment.Receiver.CompanyName + ":" + Environment.NewLine + vResults.FormattedMessages;
			  groupShipmentErrors.Add(msg);
			  continue;
			}
			// Each shipment gets its own cloned ProcessingInformation, but info.Shipment is the
			// same object as the list entry, so NormalizePackages changes the caller's shipment.
			ProcessingInformation info = i.CloneObject();
			info.Shipment = shipment;
			info.Shipment.NormalizePackages();
			PrintResults docPrintStatus = await ProcessPrintSelection(shipment, true);
			info.UniquePackageIDsToPrint = docPrintStatus.PackagesToPrint;
			ProcessingResults result = new ProcessingResults();
			// A thrown exception becomes an error result that carries the shipment, so the
			// remaining shipments are still processed.
			try
			{
			  result = await ProcessShipment(info);
			}
			catch (Exception ex)
			{
			  result.Error = true;
			  result.ErrorMesssage = ex.Message;
			  result.Reply = new ShipmentReply();
			  result.Reply.Error = true;
			  result.Reply.Shipment = shipment;
			}
			pr.Add(result);
		  }
		  // The combined validation error result has a Reply but no Reply.Shipment, because it
		  // stands for several shipments.
		  if (groupShipmentErrors.Count > 0)
		  {
			ProcessingResults result = new ProcessingResults();
			result.Error = true;
			result.ErrorMesssage = String.Join(Environment.NewLine, groupShipmentErrors);
			result.Reply = new ShipmentReply();
			result.Reply.Error = true;
			pr.Add(result);
		  }
		  return pr;
		}
		/// <summary>
		/// Handles one shipment: a null check, then reprint, validation, optional consolidation,
		/// printer mapping and print selection, and then either group processing or a single
		/// ProcessShipment call.
		/// </summary>
		public async Task<ProcessingResults> ProcessShipmentAsync(ProcessingInformation i)
		{
		  ProcessingResults results = new ProcessingResults();
		  if (i == null || i.Shipment == null)
		  {
			results.Error = true;
			results.ErrorMesssage = "Shipment Object NULL";
			return results;
		  }

		  var databaseId = i.Shipment.DatabaseID;

		  if (i.ProcessType == ProcessingInformation.ProcessingMethod.Reprint)
		  {
			return await Reprint(i);
		  }
		  else
		  {
			var vr = await ValidateShipment(i);

			// A validation failure returns at once with ValidationFailed set and nothing shipped
			// or saved.
			if (vr != null && vr.Messages.Count(k => k.Type == MessageType.Error) > 0)
			{
			  results.Error = true;
			  results.ErrorMesssage = vr.FormattedMessages;
			  results.ValidationFailed = true;
			  return results;
			}

			Shipment originalShipment = i.Shipment;
			// Consolidation appends the same package objects to ShipmentToConsolidateTo, and from
			// here on that target shipment is the one printed and shipped.
			if (i.ConsolidationShouldOccur)
			{
				Shipment shipmentToCopy = i.Shipment;
				Shipment shipmentToAddCopyTo = i.ShipmentToConsolidateTo;
				originalShipment = shipmentToAddCopyTo;

				foreach (var packageToAdd in shipmentToCopy.Packages)
				{
				  shipmentToAddCopyTo.Packages.Add(packageToAdd);
				}
			}
		    MapPrintersClass.MapPrinters(ref originalShipment, this.Printers);
			// UserSelectedPrintedDocuments is the inverse of PrintAll.
			originalShipment.Documents.UserSelectedPrintedDocuments = i.PrintAll == true ? false : true;
		    
			// Group shipments always select every package and take their inter-receiver delay from
			// configuration; ProcessGroup then ships each receiver separately.
			if ((originalShipment.GroupShipment != null) && (originalShipment.GroupShipment.Enabled == true))
			{
			  PrintResults docPrintStatus = await ProcessPrintSelection(originalShipment, true);
			  List<string> packageIDs = docPrintStatus.PackagesToPrint;
			  ProcessingInformation info = new ProcessingInformation()
			  {
				GroupShipment = true,
				GroupSortOptions = i.GroupSortOptions,
				GroupProcessingDelay = GroupShipmentDelay,
				ProcessType = i.ProcessType,
				Shipment = originalShipment,
				UniquePackageIDsToPrint = packageIDs
			  };
			  results = await ProcessGroup(info);
			}
			else
			{
			  PrintResults docPrintStatus = await ProcessPrintSelection(originalShipment, i.PrintAll);
			  List<string> packageIDs = docPrintStatus.PackagesToPrint;
			  ProcessingInformation info = new ProcessingInformation()
			  {
				PrintAll = i.PrintAll,
				ProcessType = i.ProcessType,
				Shipment = originalShipment,
				UniquePackageIDsToPrint = packageIDs
			  };
			  // When the print selection reports Cancel, nothing is shipped and the result only
			  // carries CanceledByLinkIntegration.
			  if (!docPrintStatus.Cancel)
			  {
				results = await ProcessShipment(info);
			  }
			  else
			  {
				results.CanceledByLinkIntegration = true;
			  }
			}
			return results;
		  }
		}

		/// <summary>
		/// With printall, a consolidated shipment yields only packages whose PrintStatus is
		/// PrintDocument (three packages with two marked PrintDocument give two IDs), and any other
		/// shipment yields all package IDs. Without printall, the user picks packages through
		/// IPrintShipmentSelect.
		/// </summary>
		private async Task<PrintResults> ProcessPrintSelection(Shipment shipment, bool printall)
		{
		  PrintResults results = new PrintResults();
		  results.Shipment = shipment;

		  if (printall == true)
		  {
			if (shipment.Consolidated == true)
			{
			  List<String> pkgIDs = new List<String>();
			  foreach (Package pk in shipment.Packages)
			  {
				if (pk.PrintStatus == PrintStatus.PrintDocument)
				  pkgIDs.Add(pk.UniqueID);
			  }
			  results.PackagesToPrint = pkgIDs;
			}
			else
			  results.PackagesToPrint = shipment.Packages.Select(k => k.UniqueID).ToList<string>();
		  }
		  else
		  {
			// The notification-area status for this shipment is closed while the selection runs
			// and reopened afterwards with the printing message.
			_EventAggregator.GetEvent<ShippingProviderStatusUpdate>().Publish(new ShippingStatusUpdatePayload()
			{
			  Message = "",
			  Title = "",
			  ProcessID = shipment.UniqueID,
			  NotificationArea = true,
			  UpdateStatus = ShippingStatusUpdatePayload.Status.Close
			});
			IPrintShipmentSelect srv = _Container.Resolve<IPrintShipmentSelect>();

			// The selection service's PrintResults replace the ones built above, including their
			// Shipment; shipment is passed by ref, so the service may replace it.
			results = await Task.Factory.StartNew<PrintResults>(() =>
			{
			  return srv.PackagesToPrint(ref shipment, false);
			});
			_EventAggregator.GetEvent<ShippingProviderStatusUpdate>().Publish(new ShippingStatusUpdatePayload()
			{
			  Message = Resources.PrintingShipment,
			  Title = Resources.PrintingShipment,
			  ProcessID = shipment.UniqueID,
			  NotificationArea = true,
			  UpdateStatus = ShippingStatusUpdatePayload.Status.Open
			});
		  }
		  return results;
		}
		/// <summary>
		/// Reads, as a boolean, the configured value of the registered ITNTConfigurationItem whose
		/// Key equals the given string.
		/// </summary>
		private bool EnableACSDocument
		{
		  get
		  {

			var configListItems = _Container.ResolveAll<ITNTConfigurationItem>();
			var enable = configListItems.FirstOrDefault(k => k.Key == "PELVAVIO_20200902_PrintACSDryIceDocumentsOption");
			return Convert.ToBoolean(_Configuration.GetValue(enable.Key));
		  }
		}
		/// <summary>
		/// The pause in milliseconds between the receivers of a group shipment: the setting
		/// registered as "GroupShippingDelay".
		/// </summary>
		private int GroupShipmentDelay
		{
		  get { return _Configuration.GetValue<int>(_Container.Resolve<ITNTConfigurationItem>("GroupShippingDelay").Key); }
		}
		/// <summary>
		/// Ships one copy of the template shipment per receiver, in the chosen sort order and with
		/// a delay between receivers. It gathers every per-receiver failure into one error result;
		/// the result carries no Reply.
		/// </summary>
		private async Task<ProcessingResults> ProcessGroup(ProcessingInformation i)
		{

		  ProcessingResults results = new ProcessingResults();

		  List<Address> addresses = i.Shipment.GroupShipment.ReceiverList;
		  // An empty or missing receiver list throws instead of returning an error result.
		  if (addresses == null || addresses.Count < 1)
			throw new Exception("shipment Receiver List is empty.");


		  // The ID uses month, day, four-digit year, hours, minutes and seconds, so two groups
		  // started within the same second get the same ID.
		  i.Shipment.GroupShipment.GroupID = DateTime.Now.ToString("MMddyyyyHHmmss");

		  Dictionary<string, object> vals = new Dictionary<string, object>();
		  vals.Add("Object", i.Shipment);
		  // A false answer from the integration cancels the whole group before any receiver is
		  // shipped.
		  bool proceed = _LinkIntegration.FireBeforeEvent(vals, "PELVAVIO_BEFORE_GROUP_SHIPMENT");
		  if (!proceed)
		  {
			Log("Group Shipment Cancel");
			results.CanceledByLinkIntegration = true;
			return results;
		  }

		  // Any sort option not listed, such as None, keeps the receiver list in its stored order.
		  switch (i.GroupSortOptions)
		  {
			case GroupShipSortType.Company:
			  addresses = addresses.OrderBy(k => k.CompanyName).ToList();
			  break;
			case GroupShipSortType.City:
			  addresses = addresses.OrderBy(k => k.City).ToList();
			  break;
			case GroupShipSortType.PostalCode:
			  addresses = addresses.OrderBy(k => k.PostalCode).ToList();
			  break;
			case GroupShipSortType.Country:
			  addresses = addresses.OrderBy(k => k.Country).ToList();
			  break;
		  }

		  // Once a receiver times out, every later receiver is only recorded as "not processed due
		  // to timeout": with five addresses and a timeout on the third, addresses 4 and 5 get
		  // that error.
		  bool abortGroupProcessing = false;
		  List<string> groupShipmentErrors = new List<string>();
		  int remainingCount = addresses.Count;
		  for (int index = 0; index < addresses.Count; index++)
		  {
			// Counts the current receiver: with four addresses the first message shows 4.
			remainingCount = addresses.Count - index;
			if (abortGroupProcessing)
			{
			  groupShipmentErrors.Add("Address " + (index + 1) + " not processed due to timeout.");
			  continue;
			}
			// The delay applies between receivers, never before the first.
			if (index > 0 && i.GroupProcessingDelay > 0)
			  await Task.Delay(i.GroupProcessingDelay);
			// Each receiver gets its own clone of the template, and receiver-paid shipments take
			// the account number from that receiver's address.
			Shipment shipment = i.Shipment.CloneObject();
			shipment.Receiver = new Address(addresses[index]);
			if (shipment.PaymentType.PaymentType == PaymentTypes.RECIEVER)
			{
			  shipment.PaymentType.AccountNumber = addresses[index].AccountNumber;
			}
			string message = Resources.ProcessingGroupShipment + Environment.NewLine + Resources.Remaining + ": " + remainingCount.ToString();
			UpdateNotificationArea(message, true);
			// Every receiver uses print-all, the screen processing method, the fixed general
			// timeout and the same package IDs chosen for the template.
			ProcessingInformation processInfo = new ProcessingInformation()
			{
			  Shipment = shipment,
			  GroupShipment = true,
			  PrintAll = true,
			  GroupSortOptions = GroupShipSortType.None,
			  ProcessType = ProcessingInformation.ProcessingMethod.Screen,
			  TimeOut = GENERAL_TIME_OUT,
			  UniquePackageIDsToPrint = i.UniquePackageIDsToPrint
			};
			ProcessingResults resultz = await ProcessShipment(processInfo);
			if (resultz.CanceledBecauseOfTimeOut)
			{
			  abortGroupProcessing = true;
			}
			// Error lines are numbered from 1 in sorted order, not in the order of the original
			// list.
			if (resultz.Error)
			  groupShipmentErrors.Add("Item " + (index + 1) + " " + resultz.ErrorMesssage);
		  }

		  if (groupShipmentErrors.Count > 0)
		  {
			results.Error = true;
			results.ErrorMesssage = String.Join(Environment.NewLine, groupShipmentErrors);
		  }
		  else
		  {
			results.Error = false;
			results.CanceledByLinkIntegration = false;
		  }
		  return results;
		}
		/// <summary>
		/// Maps the current printer, asks the integration whether to proceed, and then ships the
		/// outbound part and, if enabled, a return clone. The result carries a Reply only when the
		/// outbound shipment fails.
		/// </summary>
		private async Task<ProcessingResults> ProcessShipment(ProcessingInformation i)
		{
		  ProcessingResults results = new ProcessingResults();
		  Shipment shipment = i.Shipment;
		  Printer printer = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>().GetPrinter();
		  MapPrintersClass.MapPrinters(ref shipment, printer);

		  // Print-all sends the shipment alone to PELVAVIO_BEFORE_PRINT_ALL, while a partial print
		  // also passes the chosen package IDs under PACKAGES_TO_PRINT.
		  if (i.PrintAll)
		  {
			bool proceed = _LinkIntegration.FireBeforeEvent(shipment, "PELVAVIO_BEFORE_PRINT_ALL");
			if (!proceed)
			{
			  Log("before print all canceled by integration");
			  results.CanceledByLinkIntegration = true;
			  return results;
			}
		  }
		  else
		  {
			Dictionary<string, object> vals = new Dictionary<string, object>();
			vals.Add("Object", shipment);
			vals.Add("PACKAGES_TO_PRINT", i.UniquePackageIDsToPrint);
			bool proceed = _LinkIntegration.FireBeforeEvent(vals, "PELVAVIO_BEFORE_PRINT_SOME");
			if (!proceed)
			{
			  Log("before print some canceled by integration");
			  results.CanceledByLinkIntegration = true;
			  return results;
			}
		  }

		  Shipment returnShipment = null;
		  // The return clone is made before the outbound is shipped: it takes the outbound invoice
		  // and consignment note settings as its return documents and keeps only a clone of the
		  // first package. Returns is then switched off on the outbound shipment.
		  if (shipment.Returns.Enabled)
		  {
			returnShipment = shipment.CloneObject();
			returnShipment.Documents.ReturnCommercialInvoice = returnShipment.Documents.OutboundCommericalInvoice;
			returnShipment.Documents.ReturnConsignmentNote = returnShipment.Documents.OutboundConsignmentNote;
			if (returnShipment.Packages.Count > 0)
			{
			  Package firstPackage = returnShipment.Packages[0].CloneObject("");
			  returnShipment.Packages.Clear();
			  returnShipment.Packages.Add(firstPackage);
			}
			shipment.Returns.Enabled = false;
		  }

		  // ReturnsOnly skips the outbound shipment, so only the return clone is shipped.
		  if (!shipment.Returns.ReturnsOnly)
		  {
			ProcessingInformation outboundInfo = new ProcessingInformation()
			{
			  Shipment = shipment,
			  GroupShipment = i.GroupShipment,
			  ProcessType = i.ProcessType,
			  TimeOut = i.TimeOut,
			  UniquePackageIDsToPrint = i.UniquePackageIDsToPrint
			};
			ProcessingResults outboundResults = await ProcessOutboundShipment(outboundInfo);
			if (outboundResults.Error)
			{
			  results.Error = true;
			  results.AppendError(outboundResults.ErrorMesssage);
			  results.Reply = outboundResults.Reply;
			}
		  }

		  // The return is shipped only if the outbound part did not report an error.
		  if (returnShipment != null && !results.Error)
		  {
			List<string> returnPackageIDs = new List<string>();
			// returnPackageIDs holds the ID of the return clone's only package, or stays empty
			// when the outbound shipment has no packages.
			if (shipment.Packages.Count > 0)
			  returnPackageIDs.Add(returnShipment.Packages[0].UniqueID);
			ProcessingInformation returnInfo = new ProcessingInformation()
			{
			  Shipment = returnShipment,
			  GroupShipment = i.GroupShipment,
			  ProcessType = i.ProcessType,
			  TimeOut = i.TimeOut,
			  UniquePackageIDsToPrint = returnPackageIDs
			};
			ProcessingResults returnResults = await ProcessReturnShipment(returnInfo);
			if (returnResults.Error)
			{
			  results.Error = true;
			  results.AppendError(returnResults.ErrorMesssage);
			}
		  }
		  return results;
		}
		/// <summary>
		/// Calls the shipping provider synchronously and then saves the outcome. On failure it
		/// writes an ERROR record for group shipments or moves a held record back to Hold. On
		/// success it sets the status from the package print states, then updates the existing
		/// record or inserts a new one.
		/// </summary>
		private async Task<ProcessingResults> ProcessOutboundShipment(ProcessingInformation i)
		{
		  _EventAggregator.GetEvent<ShippingProviderStatusUpdate>().Publish(new ShippingStatusUpdatePayload()
		  {
			Message = Resources.PrintingShipment,
			Title = Resources.PrintingShipment,
			ProcessID = i.Shipment.UniqueID,
			NotificationArea = false,
			UpdateStatus = ShippingStatusUpdatePayload.Status.Update
		  });
		  ProcessingResults results = new ProcessingResults();
		  var databaseId = i.Shipment.DatabaseID;
		  ShipmentReply reply = new ShipmentReply();
		  DatabaseMessage<string> result = new DatabaseMessage<string>();

		  UpdateUIStatus(Resources.PrintingPackage, i.Shipment.UniqueID);
		  LogPerformance("Start Ship Shipment - PrintApplyTrackingNumbers");
		  reply = _ShippingProvider.Ship(i.Shipment, i.UniquePackageIDsToPrint);
		  results.Reply = reply;
		  LogPerformance("End Ship Shipment - PrintApplyTrackingNumbers");
		  // From here i.Shipment is a clone of the provider's returned shipment, so later status
		  // changes and saves use the provider's version.
		  i.Shipment = reply.Shipment.CloneObject();

		  if (reply.Error)
		  {
			results.Error = true;
			// An integration cancel is recognised only by this text in the reply messages.
			if (reply.FormattedReplyMessage().Contains("canceled by integration"))
			{
			  results.CanceledByLinkIntegration = true;
			  results.ErrorMesssage = reply.FormattedReplyMessage();
			}
			else
			{
			  i.Shipment.ValidationError = reply.FormattedReplyMessage();
			  if (i.GroupShipment)
			  {
				i.Shipment.Status = ShipmentStatus.ERROR;
				result = await _PELVAVIOShippingDatabaseProvider.InsertAsync(i.Shipment, UserID, GroupID, false);
			  }
			  else if ((i.ProcessType == ProcessingInformation.ProcessingMethod.BatchFromHold) && databaseId != null)
			  {
				i.Shipment.Status = ShipmentStatus.Hold;
				// A failed update throws; in the batch overload the exception is turned into an
				// error result for that shipment.
				result = await _PELVAVIOShippingDatabaseProvider.UpdateAsync(databaseId.Value, i.Shipment, false);
				if (!result.Status)
				  throw new Exception(result.DetailedError);
			  }
			  else
			  {
				// Outside group and held-batch processing a failed shipment is not written to the
				// database.
				result.Status = true;
			  }

			  if (!result.Status)
			  {
				i.Shipment.DatabaseID = result.RecordID;
				reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Error));
			  }
			  results.Error = true;
			  results.ErrorMesssage = reply.FormattedReplyMessage();
			}
		  }
		  else
		  {
			// For a RalriNia group shipment the saved record keeps only its own receiver, not the
			// whole group list, and gets DeliveryNotification status. SetShipmentProcessFlag below
			// may still overwrite this status.
			if (i.Shipment.GroupShipment != null && i.Shipment.GroupShipment.RalriNia != null && i.Shipment.GroupShipment.RalriNia.Enabled)
			{
			  i.Shipment.Status = ShipmentStatus.DeliveryNotification;
			  i.Shipment.GroupShipment.ReceiverList.Clear();
			  i.Shipment.GroupShipment.ReceiverList.Add(i.Shipment.Receiver);
			}

			if (reply.ReplyMessages != null && reply.ReplyMessages.Count > 0)
			{
			  i.Shipment.ValidationError = reply.FormattedReplyMessage();
			}

			// Reprints return before any status change or save.
			if (i.ProcessType == ProcessingInformation.ProcessingMethod.Reprint)
			{
			  results.Reply = reply;
			  return results;
			}


			SetShipmentProcessFlag(i.Shipment);
			// databaseId was read before shipping; when the provider's shipment still has that ID
			// the existing record is updated, otherwise a new outbound record is inserted.
			if (databaseId != null && databaseId == i.Shipment.DatabaseID)
			  result = _PELVAVIOShippingDatabaseProvider.UpdateAsync(databaseId.Value, i.Shipment, false).GetAwaiter().GetResult();
			else
			{
			  i.Shipment.Returns.Enabled = false;
			  i.Shipment.ShipmentType = ShimentType.SHIPMENT;
			  result = await _PELVAVIOShippingDatabaseProvider.InsertAsync(i.Shipment, UserID, GroupID, false);
			}

			// A failed save only adds a DatabaseError message to the reply; results.Error stays
			// false on this path.
			if (!result.Status)
			{
			  i.Shipment.DatabaseID = result.RecordID;
			  reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Error));
			}
		  }
		  results.Reply = reply;
		  return results;
		}

		/// <summary>
		/// Treats a package as finished when its PrintStatus is DoNotPrint. If every package is
		/// finished, which includes an empty package list, the shipment becomes
		/// DeliveryNotification or Shipped; if any package is not, it becomes PrintError.
		/// </summary>
		private void SetShipmentProcessFlag(Shipment shipment)
		{
		  bool allPiecesCompleted = true;
		  foreach (Package pkg in shipment.Packages)
		  {
			if (pkg.PrintStatus != PrintStatus.DoNotPrint)
			  allPiecesCompleted = false;
		  }
		  if (allPiecesCompleted)
		  {
			// A missing GroupShipment or RalriNia counts as RalriNia not enabled.
			if (shipment.Returns.Enabled || (shipment.GroupShipment != null && shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled))
			  shipment.Status = ShipmentStatus.DeliveryNotification;
			else
			  shipment.Status = ShipmentStatus.Shipped;
		  }
		  else
		  {
				shipment.Status = ShipmentStatus.PrintError;
		  }
		}

		/// <summary>
		/// Ships the return clone and judges success from reply.ReturnReply. An integration cancel
		/// sets only CanceledByLinkIntegration and leaves results.Error false.
		/// </summary>
		private async Task<ProcessingResults> ProcessReturnShipment(ProcessingInformation i)
		{
		  _EventAggregator.GetEvent<ShippingProviderStatusUpdate>().Publish(new ShippingStatusUpdatePayload()
		  {
			Message = Resources.PrintingShipment,
			Title = Resources.PrintingShipment,
			ProcessID = i.Shipment.UniqueID,
			NotificationArea = true,
			UpdateStatus = ShippingStatusUpdatePayload.Status.Update
		  });
		  var databaseID = i.Shipment.DatabaseID;
		  Shipment returnShipment = i.Shipment;


		  ProcessingResults results = new ProcessingResults();
		  ShipmentReply reply = new ShipmentReply();
		  DatabaseMessage<string> result = new DatabaseMessage<string>();

		  UpdateUIStatus(Resources.PrintingShipment, i.Shipment.UniqueID);
		  reply = _ShippingProvider.Ship(returnShipment, i.UniquePackageIDsToPrint);
		  results.Reply = reply;

		  if (reply.ReturnReply.Error)
		  {
			if (reply.FormattedReplyMessage().Contains("canceled by integration"))
			{
			  results.CanceledByLinkIntegration = true;
			  results.ErrorMesssage = reply.FormattedReplyMessage();
			}
			else
			{
			  results.Error = true;
			  results.ErrorMesssage = reply.ReturnReply.FormattedReplyMessage();
			  // Only held-batch and group processing write a failed return, as a new ERROR record.
			  if ((i.ProcessType == ProcessingInformation.ProcessingMethod.BatchFromHold || i.GroupShipment) )
			  {
				returnShipment.Status = ShipmentStatus.ERROR;
				result = await _PELVAVIOShippingDatabaseProvider.InsertAsync(returnShipment, UserID, GroupID, false);
			  }
			}
		  }
		  else
		  {
			// The Shipped status is replaced by DeliveryNotification in the loop below whenever
			// the reply has consignment numbers.
			i.Shipment.Status = ShipmentStatus.Shipped;
			i.Shipment.Returns.ReturnsOnly = true;
			if (i.ProcessType == ProcessingInformation.ProcessingMethod.Reprint)
			{
			  return results;
			}

			// Each consignment number is saved in turn; with a known databaseID the same record is
			// updated each time, so it ends with the last number. A failed update there throws.
			foreach (string tkn in reply.ReturnReply.ConsignmentNumbers)
			{
			  returnShipment.ConsignmentNumber = tkn;
			  returnShipment.Status = ShipmentStatus.DeliveryNotification;

			  if (databaseID != null)
			  {
				result = await _PELVAVIOShippingDatabaseProvider.UpdateAsync(databaseID.Value, returnShipment, false);
				if (!result.Status)
				  throw new Exception(result.DetailedError);
			  }
			  else
			  {
				if (returnShipment.DatabaseID != null)
				{
				  result = await _PELVAVIOShippingDatabaseProvider.UpdateAsync(returnShipment.DatabaseID.Value, returnShipment, false);
				}
				else
				{
				  result = await _PELVAVIOShippingDatabaseProvider.InsertAsync(returnShipment, UserID, GroupID, false);
				}
				if (!result.Status)
				{
				  returnShipment.DatabaseID = result.RecordID;
				  reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Error));
				}
			  }
			}
		  }
		  return results;
		}

		#region Helper Methods
		private void UpdateUIStatus(string message, string id)
		{
		  OpenStatus(message, Resources.PrintingShipment, id);
		}
		/// <summary>
		/// Publishes through Application.Current.Dispatcher.Invoke so subscribers run on the UI
		/// thread; the caller waits until the publish has finished.
		/// </summary>
		private void OpenStatus(string message, string title, string processID)
		{
		  Application.Current.Dispatcher.Invoke(new Action(() =>
		  {
			  _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent()
			  {
				JobGUID = processID,
				AllowCancel = false,
				Message = message,
				Title = title
			  });
		  }));
		}
		private void UpdateStatus(string processId, string message)
		{
		  Application.Current.Dispatcher.Invoke(new Action(() =>
		  {
			  _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage()
			  {
				JobGUID = processId,
				Message = message
			  });
		  }));
		}
		private void CloseStatus(string processId)
		{
		  Application.Current.Dispatcher.Invoke(new Action(() =>
		  {
			  _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
			  {
				JobGUID = processId
			  });
		  }));
		}
		/// <summary>
		/// Forwards the message to the application commands' notification area.
		/// </summary>
		private void UpdateNotificationArea(string msg, bool progressBar)
		{
			_Commands.NotificationAreaMessage(msg, true);
		}
		/// <summary>
		/// Resolved on every read, so the printer reflects the current IPrinters selection.
		/// </summary>
		private Printer Printers
		{
		  get { return _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>().GetPrinter(); }
		}
		private void Log(string message, Priority priority = Priority.Normal, TraceEventType trace = TraceEventType.Error, int logNumber = 0)
		{
		  if (_Logger != null)
		  {
			_Logger.Log(message, "PELVAVIO Shipping", priority,logNumber,trace);
		  }
		}
		/// <summary>
		/// Writes under the "AtomicShip" category and ignores null or empty messages.
		/// </summary>
		private void LogPerformance(string msg)
		{
		  if (_ShippingProcessLogger != null && !String.IsNullOrEmpty(msg))
		  {
			_ShippingProcessLogger.LogMessage("AtomicShip", msg);
		  }
		}
		#endregion
		/// <summary>
		/// Null when no user is resolved or the user is not authenticated; the user is resolved on
		/// every read.
		/// </summary>
		public int? UserID
		{
		  get
		  {
			IUser user = _Container.Resolve<IUser>();
			if (user != null)
			{
			  if (user.IsAuthenticated)
			  {
				return user.UserId;
			  }
			}
			return null;
		  }
		}
		/// <summary>
		/// Also null when the user has no parent group.
		/// </summary>
		public int? GroupID
		{
		  get
		  {
			IUser user = _Container.Resolve<IUser>();
			if (user != null && user.ParentGroup != null)
			{
			  if (user.IsAuthenticated)
			  {
				return user.ParentGroup.GroupId;
			  }
			}
			return null;
		  }
		}

	}
}
