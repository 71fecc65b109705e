/*
 * Sets up shipment printing, builds the provider from a Unity container, deletes shipments and
 * loads single shipments. Label types map to a print format, and a small info block is handed to
 * the print manager. SetDocumentTypes works out which documents and how many copies a shipment
 * prints, using profile settings, configuration items, countries and shipment flags. The
 * constructor resolves all services and resolves them again when the authentication-completed
 * event fires, so services that failed earlier can be picked up later. Each Delete overload
 * funnels into the write-back record overload, which acts on the stored status and publishes the
 * reply as an event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using Logger = PriraVik.Client.Infrastructure.Adapters.Logging.ILogger;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using Unity;
using PriraVik.Languages;
using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Encryption;
using PriraVik.Client.Infrastructure;
using System.Threading.Tasks;
using System.Diagnostics;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using System.Reflection;
using System.Globalization;
using System.Dynamic;
using PELVAVIO.WebServices;
using PELVAVIO.Shipping.ShippingProvider.Utilities;
using System.IO;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Authentication;
using System.Windows;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
	public partial class PELVAVIOShippingProvider : ITNTShip
	{

		#region Document Print Support

		private DocumentFormatType DetermineDocumentFormatType(LabelTypes labelType, bool isManifest = false)
		{
			// Label types not listed in the switch fall through with ZPL as the result.
			DocumentFormatType DocumentType = DocumentFormatType.ZPL;

			switch (labelType)
			{
				case LabelTypes.Zebra188:
				case LabelTypes.Zebra288:
				case LabelTypes.Zebra388:
				case LabelTypes.Zebra488:
					DocumentType = DocumentFormatType.ZPL;
					break;
				case LabelTypes.PDF:
				case LabelTypes.PDF4x6:
				case LabelTypes.PDF4x8:
				case LabelTypes.PDF4x9:
				case LabelTypes.PDF3_5x5:
					DocumentType = DocumentFormatType.PDF;
					// Only PDF label types can become XPS: when the "XPS Printing" configuration
					// item reads true, the PDF choice is replaced.
					if (Convert.ToBoolean(GetConfigurationItemValue("XPS Printing")))
					{
						DocumentType = DocumentFormatType.XPS;
					}
					break;
				case LabelTypes.Eltron199:
				case LabelTypes.Eltron299:
				case LabelTypes.Eltron399:
				case LabelTypes.Eltron499:
					DocumentType = DocumentFormatType.EPL;
					break;
			}
			return DocumentType;
		}

		private void SetPrintDLLCustomOptions(Shipment shipment)
		{
			// Builds the options the print manager stamps on documents: an info line is always
			// added, and a consolidation flag only for consolidated shipments.
			List<CustomOption> list = new List<CustomOption>();
			// The en-US culture keeps the month abbreviation in English whatever the user's
			// culture is. The format gives month, day, a comma, the year, two spaces, then the
			// 24-hour time.
			string timeMark = DateTime.Now.ToString("MMMdd,yyyy  HH:mm", CultureInfo.GetCultureInfo("en-US"));
			ILocationProvider provider = this.Container.Resolve<ILocationProvider>();
			// The location data load date is appended as ", LMF:" plus the same month-day-year
			// format, without a time.
			string lmfInfo = ", LMF:" + provider.DataLoadDate.ToString("MMMdd,yyyy", CultureInfo.GetCultureInfo("en-US"));
			CustomOption option;
			// The version comes from the executing assembly's file version, read in
			// SetToolboxVersion, and the ID comes from the shipment's own SystemID.
			option = new CustomOption() { OptionType = CustomOptionType.InfoToolbox, Value = "ToolboxID:" + shipment.SystemID + ", v" + this._ToolboxVersion + ", Printed:" + timeMark + lmfInfo };
			list.Add(option);
			if (shipment.Consolidated)
			{
				option = new CustomOption() { OptionType = CustomOptionType.Consolidation, Value = "True" };
				list.Add(option);
			}
			_PrintManager.SetCustomOptions(list);
		}

		#endregion Document Print Support

		#region Validation Code

		/// <summary>
		/// Decides which documents a shipment prints. The order of the steps matters: each later
		/// step overrides the earlier ones. Profile copy counts come first. A user's own selection
		/// stops all further changes. Document-only content clears both outbound documents. After
		/// that come, in order, the EU rule, the representative rule and the same-country rule.
		/// Hazmat can switch the consignment note back on. The "Never Print CI" setting is applied
		/// next, and the return and RalriNia overrides come last.
		/// </summary>
		public void SetDocumentTypes(ref Shipment shipment, bool isReturn = false, bool isRalrinia = false)
		{
			// ApplyProfileDocuments writes copy counts into Documents, so Documents has to exist
			// before it runs.
			if (shipment.Documents == null) shipment.Documents = new RequestedDocuments();

			// Copy counts are applied even when the user chose the documents by hand, because this
			// runs before that check.
			ApplyProfileDocuments(ref shipment);

			if (shipment.Documents.UserSelectedPrintedDocuments == true)
			{
				//do nothing
			}
			else
			{
				// Document-only consignments skip every customs and country rule below, including
				// the hazmat, return and RalriNia handling.
				if (shipment.Service.ContentType == CommodityDocuments.Document)
				{
					shipment.Documents.OutboundCommericalInvoice = false;
					shipment.Documents.OutboundConsignmentNote = false;
				}
				else
				{

					// An enabled pickup address takes the sender's place for the EU check, and an
					// enabled delivery address takes the receiver's place. Example: sender in one
					// country but pickup enabled in another, so the pickup country is the one
					// tested.
					string sender = shipment.Sender.Country;
					if (shipment.Pickup != null && shipment.Pickup.Enabled == true)
						sender = shipment.Pickup.Country;

					string rec = shipment.Receiver.Country;
					if (shipment.Delivery != null && shipment.Delivery.Enabled == true)
						rec = shipment.Delivery.Country;

					// When the EU country list was not resolved, this rule is skipped and both
					// flags keep their incoming values.
					if (_EUCountries != null)
					{
						// Both ends in the EU list and not customs controlled leaves the flags as
						// they came in. Any other case, such as an EU sender and a non-EU
						// receiver, turns both documents on.
						if ((_EUCountries.Countries.Count(k => k.Code == sender) > 0) && (_EUCountries.Countries.Count(k => k.Code == rec) > 0) && shipment.CustomsControlled == false)
						{
							//no C.I. or Con Note for EU-EU shipment
						}
						else
						{
							shipment.Documents.OutboundCommericalInvoice = true;
							shipment.Documents.OutboundConsignmentNote = true;
						}
					}

					if (shipment.Sender != null && shipment.Sender.Enabled == true && shipment.Sender.AccountType == PELVAVIOAccountType.ExpressDomesticGL)
					{
						shipment.Documents.OutboundCommericalInvoice = false;
						shipment.Documents.OutboundConsignmentNote = false;
					}

					// This rule compares the sender and receiver countries directly, not the
					// pickup or delivery countries chosen above.
					if (shipment.Sender != null && shipment.Sender.Enabled == true && shipment.Receiver != null && shipment.Receiver.Enabled == true && shipment.Sender.Country == shipment.Receiver.Country)
					{
						shipment.Documents.OutboundCommericalInvoice = false;
						shipment.Documents.OutboundConsignmentNote = false;
					}

					// Runs after the clearing rules, so a hazmat shipment gets its consignment
					// note back even when it is domestic or same-country.
					if (!shipment.Documents.OutboundConsignmentNote && shipment.SpecialServices != null && shipment.SpecialServices.HazMat != null && shipment.SpecialServices.HazMat.Enabled == true)
					{
						shipment.Documents.OutboundConsignmentNote = true;
					}


					// This setting removes only the outbound invoice here. The return invoice is
					// checked again inside the return block, and the RalriNia invoice has its own
					// setting.
					bool neverPrintCI = Convert.ToBoolean(GetConfigurationItemValue("Never Print CI"));

					if (neverPrintCI && shipment.Documents.OutboundCommericalInvoice)
					{
						shipment.Documents.OutboundCommericalInvoice = false;
					}

					if (isReturn)
					{
						shipment.Documents.OutboundCommericalInvoice = false;
						shipment.Documents.OutboundConsignmentNote = false;
						shipment.Documents.ReturnConsignmentNote = true;
						// The return invoice is only switched on here, never off, so a shipment
						// that is not customs controlled keeps whatever return invoice flag it
						// already had.
						if (shipment.CustomsControlled)
						{
							shipment.Documents.ReturnCommercialInvoice = true;
						}
						if (neverPrintCI && shipment.Documents.ReturnCommercialInvoice)
						{
							shipment.Documents.ReturnCommercialInvoice = false;
						}
					}

					// RalriNia also clears the outbound documents. It adds its own note and invoice
					// only when the shipment is customs controlled. These checks run after the
					// return block, so a shipment that is both a return and RalriNia keeps its
					// return flags.
					if (isRalrinia)
					{
						shipment.Documents.OutboundCommericalInvoice = false;
						shipment.Documents.OutboundConsignmentNote = false;

						if (shipment.CustomsControlled)
						{
							shipment.Documents.RalriNiaConsignmentNote = true;
							shipment.Documents.RalriNiaCommercialInvoice = true;
						}

						string doNotPrintRalriniaCIValue = GetConfigurationItemValue("Do Not Print Ralrinia CI");
						// The empty check keeps an empty configuration value from reaching
						// Convert.ToBoolean, which accepts only text that reads as true or false.
						// A missing or empty value means the invoice is printed.
						bool doNotPrintRalriniaCI = !string.IsNullOrEmpty(doNotPrintRalriniaCIValue) && Convert.ToBoolean(doNotPrintRalriniaCIValue);
						if (doNotPrintRalriniaCI && shipment.Documents.RalriNiaCommercialInvoice)
						{
							shipment.Documents.RalriNiaCommercialInvoice = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Each copy count is written only when its profile item is enabled. Otherwise the count
		/// already on the shipment stays. No print flags are changed here, only counts.
		/// </summary>
		private void ApplyProfileDocuments(ref Shipment shipment)
		{
			// outbound consignment note
			if (_ProfileService.ProfileItemEnabled("OutConNoteCopies-73E6-4B14-816-6A3B7"))
			{
				int outConNoteCopies = _ProfileService.ProfileGetInt("OutConNoteCopies-73E6-4B14-816-6A3B7");
				shipment.Documents.OutboundConsignmentNoteCopies = outConNoteCopies;
			}

			// commercial invoice
			if (_ProfileService.ProfileItemEnabled("CICopies-73E6-4B14-816-6A3B7"))
			{
				int cICopies = _ProfileService.ProfileGetInt("CICopies-73E6-4B14-816-6A3B7");
				shipment.Documents.OutboundCommercialInvoiceCopies = cICopies;
			}
			// ralrinia consignment note
			if (_ProfileService.ProfileItemEnabled("RalriNiaConNoteCopies-73E6-4B14-816-6A3B7"))
			{
				int ralriniaConNoteCopies = _ProfileService.ProfileGetInt("RalriNiaConNoteCopies-73E6-4B14-816-6A3B7");
				shipment.Documents.RalriNiaConsignmentNoteCopies = ralriniaConNoteCopies;
			}
			// ralrinia commercial invoice
			if (_ProfileService.ProfileItemEnabled("RalriNiaCICopies-73E6-4B14-816-6A3B7"))
			{
				int ralriniaCiCopies = _ProfileService.ProfileGetInt("RalriNiaCICopies-73E6-4B14-816-6A3B7");
				shipment.Documents.RalriNiaCommercialInvoiceCopies = ralriniaCiCopies;
			}

			// return consignment note
			if (_ProfileService.ProfileItemEnabled("ReturnConNoteCopies-73E6-4B14-816-6A3B7"))
			{
				int returnConNoteCopies = _ProfileService.ProfileGetInt("ReturnConNoteCopies-73E6-4B14-816-6A3B7");
				shipment.Documents.ReturnConsignmentNoteCopies = returnConNoteCopies;
			}

			// return commercial invoice
			if (_ProfileService.ProfileItemEnabled("ReturnCICopies-73E6-4B14-816-6A3B7"))
			{
				int returnCICopies = _ProfileService.ProfileGetInt("ReturnCICopies-73E6-4B14-816-6A3B7");
				shipment.Documents.ReturnCommercialInvoiceCopies = returnCICopies;
			}
			// The manifest and ACS copy counts follow the same rule as the document counts above.
			if (_ProfileService.ProfileItemEnabled("SummaryManifestCopies-73E6-4B14-816-6A3B7"))
			{
				int summaryManifestCopies = _ProfileService.ProfileGetInt("SummaryManifestCopies-73E6-4B14-816-6A3B7");
				shipment.Documents.SummaryManifestCopies = summaryManifestCopies;
			}

			if (_ProfileService.ProfileItemEnabled("DetailedManifestCopies-73E6-4B14-816-6A3B7"))
			{
				int detailedManifestCopies = _ProfileService.ProfileGetInt("DetailedManifestCopies-73E6-4B14-816-6A3B7");
				shipment.Documents.DetailedManifestCopies = detailedManifestCopies;
			}
			if (_ProfileService.ProfileItemEnabled("PDFManifestCopies-73E6-4B14-816-6A3B7"))
			{
				int pdfManifestCopies = _ProfileService.ProfileGetInt("PDFManifestCopies-73E6-4B14-816-6A3B7");
				shipment.Documents.PDFManifestCopies = pdfManifestCopies;
			}
			if (_ProfileService.ProfileItemEnabled("ACSDocumentCopies-73E6-4B14-816-6A3B7"))
			{
				int aCSDocumentCopies = _ProfileService.ProfileGetInt("ACSDocumentCopies-73E6-4B14-816-6A3B7");
				shipment.Documents.ACSDocumentCopies = aCSDocumentCopies;
			}
		}

		private static void BuildEncryptionForExpressLabelCredentials()
		{
			EncryptionManager encryption = new PriraVik.Encryption.EncryptionManager();
			string encodedUN = encryption.EncryptTextRijndael("EXPRESSLABEL_USERNAME", "<EXPRESSLABEL_USERNAME_PLACEHOLDER>");
			string encodedPW = encryption.EncryptTextRijndael("EXPRESSLABEL_PASSWORD", "<EXPRESSLABEL_PASSWORD_PLACEHOLDER>");
			string testContent = "EXPRESSLABEL_USERNAME : " + encodedUN + Environment.NewLine;
			testContent += "EXPRESSLABEL_PASSWORD : " + encodedPW;
			// encrypted
			using (StreamWriter writer = new StreamWriter(@"C:\1PriraVik\ExpressLabelCredentials-Encrypted.txt"))
			{
				writer.Write(testContent);
			}

			// decrypted
			string decodedUN = encryption.DecryptTextRijndael("EXPRESSLABEL_USERNAME", encodedUN);
			string decodedPW = encryption.DecryptTextRijndael("EXPRESSLABEL_PASSWORD", encodedPW);
			testContent = "EXPRESSLABEL_USERNAME : " + decodedUN + Environment.NewLine;
			testContent += "EXPRESSLABEL_PASSWORD : " + decodedPW;
			using (StreamWriter writer = new StreamWriter(@"C:\1PriraVik\ExpressLabelCredentials-Decrypted.txt"))
			{
				writer.Write(testContent);
			}
		}

		#endregion

		#region Construction

		/// <summary>
		/// Set once in the constructor. Every resolve below goes through it.
		/// </summary>
		public IUnityContainer Container { get; private set; }

		/// <summary>
		/// The helper is resolved from the container on every access, never stored in a field.
		/// </summary>
		private BusinessObjects.Integration.IIntegrationHelper _LinkIntegration { get { return Container.Resolve<BusinessObjects.Integration.IIntegrationHelper>(); } }

		public BusinessObjects.Integration.IIntegrationHelper LinkIntegration { get { return _LinkIntegration; } }

		/// <summary>
		/// Nothing is written when the process logger could not be resolved or the message is null
		/// or empty.
		/// </summary>
		public void LogPerformance(string msg)
		{
			if (_PELVAVIOServiceLogger != null && !string.IsNullOrEmpty(msg))
			{
				_PELVAVIOServiceLogger.LogMessage("ShippingProvider.PELVAVIOShippingProvider", msg);
			}
		}

		/// <summary>
		/// Resolve runs once here and again on every AuthenticationCompletedAndDatabasesLoaded
		/// event. This lets services registered only after login become available without building
		/// a new provider.
		/// </summary>
		public PELVAVIOShippingProvider(IUnityContainer container, IEventAggregator EA)
		{
			Container = container;
			_EventAggregator = EA;

			// Resolve replaces the event aggregator with the container's instance, so the
			// subscription below uses whatever Resolve produced.
			Resolve();
			_EventAggregator
				.GetEvent<AuthenticationCompletedAndDatabasesLoaded>()
				.Subscribe(AuthenticationCompleted);
		}

		private void AuthenticationCompleted(string s)
		{
			Resolve();
		}

		private void Resolve()
		{
			// Most services go through TryResolve and end up null when resolution fails. The user,
			// configuration items and profile service use Container.Resolve directly, so a failure
			// there throws out of the constructor or event handler.
			this._EventAggregator = this.TryResolve<IEventAggregator>();
			this._Logger = this.TryResolve<Logger>();
			this._Commands = this.TryResolve<IApplicationCommands>();
			this._Dispatcher = this.TryResolve<IDispatcher>();
			this._ConsignmentProvider = this.TryResolve<ITNTConsignmentNumbersProvider>();
			this._ShipmentValidation = this.TryResolve<ITNTShipmentValidation>();
			this._ShipmentDatabase = this.TryResolve<ITNTShippingProvider>();
			this._EDI = this.TryResolve<IEDIProvider>();
			// Must run after the logger and event aggregator are resolved, because it hands both
			// to the web services object.
			ResolveShippingProvider();
			this._CurrentUser = this.Container.Resolve<IUser>();
			this._TNTAPIManager = this.TryResolve<ITNTExpressAPIManager>();
			this._ELBuilder = this.TryResolve<IExpressLabelBuilder>();
			this._ELBuilder = this.TryResolve<IExpressLabelBuilder>();
			this._ECBuilder = this.TryResolve<IExpressConnectBuilder>();
			this._PrintManager = this.TryResolve<IPrintManager>();
			this._Configuration = this.Container.Resolve<ITNTConfigurationItems>();
			this._PELVAVIOServiceLogger = this.TryResolve<ITNTShipmentProcessLogging>();
			this._ProfileService = this.Container.Resolve<IProfileSettingsService>();
			this._EUCountries = this.TryResolve<IEUCountries>();
			// SetSystemID starts background work and returns at once, so _SystemID is filled some
			// time after Resolve finishes.
			this.SetSystemID();
			this.SetToolboxVersion();
		}

		/// <summary>
		/// Does nothing when the logger could not be resolved. The source name is always "PELVAVIO
		/// Shipping Provider".
		/// </summary>
		public void Log(string message, Priority priority = Priority.Medium, TraceEventType trace = TraceEventType.Information, int logNumber = 0)
		{
			if (this._Logger != null)
			{
				this._Logger.Log(message, "PELVAVIO Shipping Provider", priority, logNumber, trace);
			}
		}

		private void SetToolboxVersion()
		{
			// Reads the file version of the assembly that contains this code. It is shown in the
			// print info line.
			Assembly assem = Assembly.GetExecutingAssembly();
			FileVersionInfo fileVer = FileVersionInfo.GetVersionInfo(assem.Location);
			_ToolboxVersion = fileVer.FileVersion;
		}

		private void SetSystemID()
		{
			Exception exOutput = null;
			var result = new DatabaseMessage<string>();
			// The try/catch keeps the task from faulting, so the OnlyOnRanToCompletion
			// continuation still runs. The error is logged there, and the result is then the fresh
			// DatabaseMessage's Result.
			Task.Run(() =>
					 {
						 try
						 {
							 //I use the Machine Name to generate an ID for this Toolbox
							 var machineproc = this.Container.Resolve<ITNTUniqueMachineIDProvider>();

							 result = machineproc.GetAsync(Environment.MachineName).GetAwaiter().GetResult();
						 }
						 catch (Exception ex)
						 {
							 exOutput = ex;
						 }
					 }).ContinueWith((antecedent) =>
					 {
						 if (exOutput != null)
						 {
							 var msg = MethodBase.GetCurrentMethod().Name;
							 this.Log(msg + Environment.NewLine + exOutput.Message, Priority.Medium, TraceEventType.Information, 0);
						 }

						 // Assigned on a pool thread after the lookup, not on the caller's thread.
						 this._SystemID = result.Result;

					 }, TaskContinuationOptions.OnlyOnRanToCompletion);
		}

		private string CreateManifestID()
		{
			// Local time down to ten-thousandths of a second, giving 18 digits: four for the year,
			// then two each for month, day, hour, minute and second, then four fractional digits.
			return DateTime.Now.ToString("yyyyMMddHHmmssffff");
		}

		/// <summary>
		/// Null when the current user has no parent group.
		/// </summary>
		private int? GroupID
		{
			get
			{
				if (_CurrentUser.ParentGroup != null)
					return _CurrentUser.ParentGroup.GroupId;
				else
					return null;
			}
		}

		private int? UserID
		{
			get
			{

				// No user, no user ID or a negative ID all give null, so an ID of -1 reads as no
				// user.
				if (_CurrentUser != null && _CurrentUser.UserId != null && _CurrentUser.UserId > -1)
					return _CurrentUser.UserId;
				else
					return null;
			}
		}
		#endregion Construction

		#region PELVAVIOServices

		public CloseReply Close(CloseRequest request)
		{
			return close(request);
		}

		public void ChangeShipmentState(string ConsignmentNumber, ShipmentStatus status)
		{
			changeShipmentState(ConsignmentNumber, status);
		}

		public void ChangeShipmentState(List<string> ConsignmentNumbers, ShipmentStatus status)
		{
			changeShipmentState(ConsignmentNumbers, status);
		}

		public void ChangeShipmentState(int ID, ShipmentStatus status)
		{
			changeShipmentState(ID, status);
		}

		#endregion

		#region Initialization

		private void ResolveShippingProvider()
		{
			// Only the first provider in the resolved list is used. When none are found,
			// _PELVAVIOWebServices keeps its earlier value.
			var ProviderTypes = Container.ResolveAll<ITNTOnlineShipping>().ToList();
			if (ProviderTypes != null && ProviderTypes.Count > 0)
			{
				_PELVAVIOWebServices = ProviderTypes[0];
				_PELVAVIOWebServices.Container = this.Container;
				_PELVAVIOWebServices.Logger = _Logger;
				_PELVAVIOWebServices.EventAggregator = _EventAggregator;
			}
		}

        private T TryResolve<T>()
        {
            // Any resolution exception is swallowed, and the caller gets default(T), which is null
            // for the interfaces used here.
            try
            {
                return this.Container.Resolve<T>();
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        #endregion                

        #region Delete Methods
        /// <summary>
        /// Subscribers to DeleteShipmentCompleted get every reply passed here.
        /// </summary>
        private void PublishDeleteReply(DeleteReply r)
		{
			_EventAggregator
				.GetEvent<BusinessObjects.Events.DeleteShipmentCompleted>()
				.Publish(r);
		}

		/// <summary>
		/// A negative ID is refused at once and published. A record that cannot be found throws
		/// instead of returning a reply, unlike the string overload.
		/// </summary>
		public DeleteReply Delete(int DatabaseID)
		{


			if (DatabaseID < 0)
			{
				var reply1 = new DeleteReply();
				reply1.Deleted = false;
				reply1.Message = Resources.ERROR_TrackingNumberNotFound;
				PublishDeleteReply(reply1);
				return reply1;
			}

			var tskDatabase = _ShipmentDatabase.GetAsync(DatabaseID).GetAwaiter().GetResult();

			// Here a false Status is the case that carries a record to delete. A true Status ends
			// in an exception carrying the lookup's message.
			if (!tskDatabase.Status)
			{
				var result = tskDatabase.Result;
				if (result.DatabaseID > -1)
				{
					return Delete(result);
				}
				else
				{
					throw new Exception(Resources.ERROR_TrackingNumberNotFound + "`" + DatabaseID + "`");
				}
			}
			else
			{
				throw new Exception(Resources.ERROR_TrackingNumberNotFound + "`" + DatabaseID + "`" + Environment.NewLine + tskDatabase.Message);
			}
		}

		/// <summary>
		/// The database ID is used when the shipment has one. Otherwise it falls back to the
		/// consignment number, whose overload catches its own errors.
		/// </summary>
		public DeleteReply Delete(Shipment shipment)
		{
			if (shipment.DatabaseID.HasValue)
				return Delete(shipment.DatabaseID.Value);
			else
				return Delete(shipment.ConsignmentNumber);
		}

		/// <summary>
		/// The stored status decides the action. Closed and EDIXFer are refused with the same
		/// closed-shipment message. Already-deleted counts as success without any change. Shipped
		/// and PartPrinted are marked Deleted but kept. Hold records are removed. Statuses not
		/// listed leave the reply at its defaults.
		/// </summary>
		private DeleteReply Delete(ShipmentWriteBackInformation info)
		{
			var reply = new DeleteReply();
			try
			{
				PriraVik.Client.Infrastructure.Events.ReportingServiceData data = null;

				switch (info.ShipmentStatus)
				{
					case ShipmentStatus.Closed:
						reply.Deleted = false;
						reply.Message = Resources.ERROR_DELETE_CanNotDeleteClosedShipment;
						break;
					case ShipmentStatus.Deleted:
						reply.Deleted = true;
						break;
					case ShipmentStatus.EDIXFer:
						reply.Deleted = false;
						reply.Message = Resources.ERROR_DELETE_CanNotDeleteClosedShipment;
						break;
					case ShipmentStatus.None:
						reply.Deleted = false;
						reply.Message = PriraVik.Languages.Resources.PELVAVIOShippingProvider.DELETE_SHIPMENTSTATUS_NONE_ERROR_MESSAGE;
						break;
					case ShipmentStatus.Shipped:
					case ShipmentStatus.PartPrinted:
						//Publish transaction to trans edit to say it was deleted
						data = PopulateReportData(info.Shipment, "DeleteShipped", info.Shipment.Packages.Count);
						_TNTAPIManager.SendTransactionToTransEdit("Delete Transaction - Shipped", TransacationType.Consignment, data);
						
						// Only the status changes, so the shipped record stays in the database
						// marked Deleted. The reply copies the update's Status and Message.
						var ret = _ShipmentDatabase.UpdateStatus(new List<string>() { info.ConsignmentNumber }, ShipmentStatus.Deleted).GetAwaiter().GetResult();
						reply.Deleted = ret.Status;
						reply.Message = ret.Message;
						break;
					case ShipmentStatus.Hold:
						//Publish transaction to trans edit to say it was deleted
						data = PopulateReportData(info.Shipment, "DeleteHold", info.Shipment.Packages.Count);
						_TNTAPIManager.SendTransactionToTransEdit("Delete Transaction - Hold", TransacationType.Consignment, data);

						// Hold shipments are removed outright by database ID instead of being
						// marked.
						var ret2 = _ShipmentDatabase.DeleteAsync(info.DatabaseID).GetAwaiter().GetResult();
						reply.Deleted = ret2.Status;
						reply.Message = ret2.Message;


						break;
				}
			}
			catch (Exception)
			{
			}
			// Reached on every path, including after a swallowed exception, so the reply is always
			// published with whatever fields were set before the failure.
			PublishDeleteReply(reply);
			return reply;
		}

		public DeleteReply Delete(string ConsignmentNumber)
		{
			// Null becomes empty so the not-found message and the reply's ConsignmentNumber can
			// use it.
			if (ConsignmentNumber == null)
				ConsignmentNumber = "";

			var reply = new DeleteReply();
			try
			{
				if (!string.IsNullOrEmpty(ConsignmentNumber))
				{
					var tskDatabase = _ShipmentDatabase.GetAsync(ConsignmentNumber).GetAwaiter().GetResult();
					if (!tskDatabase.Status)
					{
						var info = tskDatabase.Result;
						if (info.DatabaseID > -1)
						{
							// Success and status refusals return the reply published by the record
							// overload. The not-found paths below are caught here and returned
							// without being published.
							return Delete(info);
						}
						else
						{
							throw new Exception(Resources.ERROR_TrackingNumberNotFound + "`" + ConsignmentNumber + "`");
						}
					}
					else
					{
						throw new Exception(Resources.ERROR_TrackingNumberNotFound + "`" + ConsignmentNumber + "`" + Environment.NewLine + tskDatabase.Message);
					}
				}
				else
					throw new Exception(Resources.ERROR_TrackingNumberNotFound + "`" + ConsignmentNumber + "`");
			}
			catch (Exception e)
			{
				reply.Deleted = false;
				reply.ConsignmentNumber = ConsignmentNumber;
				reply.Message = e.Message;
			}
			return reply;
		}

		/// <summary>
		/// A null list gives an empty result. Otherwise each entry, duplicates included, gets one
		/// reply in list order, and an exception from one entry does not stop the rest.
		/// </summary>
		public List<DeleteReply> Delete(List<string> ConsignmentNumber)
		{
			var reply = new List<DeleteReply>();
			if (ConsignmentNumber != null)
			{
				foreach (var num in ConsignmentNumber)
				{
					var r = new DeleteReply();
					try
					{
						r = Delete(num);
					}
					catch (Exception e)
					{
						r.Deleted = false;
						r.Message = e.Message;
						r.ConsignmentNumber = num;
					}
					reply.Add(r);
				}
			}
			return reply;
		}
		#endregion

		#region UIDataMethods

		
		/// <summary>
		/// Waits for the background task that loads the clone and returns it. Errors are only
		/// logged, and a new Shipment is returned then.
		/// </summary>
		public Shipment GetShipment(string ConsignmentNumber)
		{

			// Stays the new Shipment when the lookup or clone throws, so callers get an empty
			// object instead of an exception.
			Shipment shipment = new Shipment();
			Exception exOutput = null;

			// The inner try/catch keeps this task from faulting, so the continuation always runs
			// and the Wait below returns instead of throwing.
			Task.Run(() =>
			{
				try
				{
					var tsk = _ShipmentDatabase.GetAsync(ConsignmentNumber).GetAwaiter().GetResult();
					shipment = tsk.Result.Shipment.CloneObject();
				}
				catch (Exception ex)
				{
					exOutput = ex;
				}
			}).ContinueWith((antecedent) =>
			{
				this._Dispatcher.BeginInvoke(new Action(() =>
				{
				}));

				if (exOutput != null)
				{
					var msg = MethodBase.GetCurrentMethod().Name;
					this.Log(msg + Environment.NewLine + exOutput.Message, Priority.Medium, TraceEventType.Information, 0);
				}

			}, TaskContinuationOptions.OnlyOnRanToCompletion).Wait();

			return shipment;
		}

		
		/// <summary>
		/// Same blocking load and error handling as the consignment number overload, with the
		/// lookup done by database ID.
		/// </summary>
		public Shipment GetShipment(int id)
		{

			Shipment shipment = new Shipment();
			Exception exOutput = null;

			Task.Run(() =>
			{
				try
				{
					var tsk = _ShipmentDatabase.GetAsync(id).GetAwaiter().GetResult();
					shipment = tsk.Result.Shipment.CloneObject();
				}
				catch (Exception ex)
				{
					exOutput = ex;
				}
			}).ContinueWith((antecedent) =>
			{
				this._Dispatcher.BeginInvoke(new Action(() =>
				{
				}));

				if (exOutput != null)
				{
					var msg = MethodBase.GetCurrentMethod().Name;
					this.Log(msg + Environment.NewLine + exOutput.Message, Priority.Medium, TraceEventType.Information, 0);
				}

			}, TaskContinuationOptions.OnlyOnRanToCompletion).Wait();

			return shipment;
		}
		#endregion
	}


}
