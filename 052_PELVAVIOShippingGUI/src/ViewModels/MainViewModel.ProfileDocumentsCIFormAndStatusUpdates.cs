using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Languages.Resources;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.BusinessObjects.Enums;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.ServiceAvailability;
using PELVAVIO.Shipping.BusinessObjects.Services;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Timer = System.Timers.Timer;
using System.Dynamic;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Services;
using PELVAVIO.Shipping.GUI.Views;
using System.Threading;
using System.Windows.Interop;

using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
	public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
	{
		private void ApplyProfileAddresses()
		{
			//Sender
			if (this.Shipment.Sender.IsEmpty && !this.TemplateView)
			{
				// The profile's default sender is used only when the sender is empty, the screen
				// is not a template, and no sender ID has been chosen. Otherwise the first sender
				// ID in the list is used, and if there is none, the ID is cleared.
				if (_ProfileService.ProfileItemEnabled("DefaultSenderID_22F3-4511-A779-07A51F4FB6E8") && this.SenderID == "")
				{
					string Ref = this._ProfileService.ProfileGetString("DefaultSenderID_22F3-4511-A779-07A51F4FB6E8");
					this.LoadAddress(Ref, PELVAVIOAddressTypes.Sender, "ID");
                    // The flag is set only if the load actually filled the sender.
                    if (!this.Shipment.Sender.IsEmpty) DefaultSenderSet = true;
				}
				else
					if (this.SenderIDs != null && this.SenderIDs.Count > 0 && this.SenderID == "")
					{
						this.LoadAddress(this.SenderIDs[0], PELVAVIOAddressTypes.Sender, "ID");
                        if (!this.Shipment.Sender.IsEmpty) DefaultSenderSet = true;
                    }
                else
                {
                    this.SenderID = "";
                }
			}			
			// Pickup
			if (this.Shipment.Pickup.IsEmpty)
			{
                // The default pickup is loaded only into an empty pickup.
                if (_ProfileService.ProfileItemEnabled("DefaultPickupID_22F3-4511-A779-07A51F4FB6E8"))
                {
                    string Ref = this._ProfileService.ProfileGetString("DefaultPickupID_22F3-4511-A779-07A51F4FB6E8");
                    this.LoadAddress(Ref, PELVAVIOAddressTypes.Pickup, "ID");
                }
           }
		}

		private void ApplyProfileDocuments()
		{
			#region Documents
			// Each document copy count is taken from the profile only when its item is enabled.
			// Counts that are not enabled keep their current value.
			if (_ProfileService.ProfileItemEnabled("OutConNoteCopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("OutConNoteCopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.OutboundConsignmentNoteCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("CICopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("CICopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.OutboundCommercialInvoiceCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("RalriNiaConNoteCopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("RalriNiaConNoteCopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.RalriNiaConsignmentNoteCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("RalriNiaCICopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("RalriNiaCICopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.RalriNiaCommercialInvoiceCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("ReturnConNoteCopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("ReturnConNoteCopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.ReturnConsignmentNoteCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("ReturnCICopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("ReturnCICopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.ReturnCommercialInvoiceCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("SummaryManifestCopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("SummaryManifestCopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.SummaryManifestCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("DetailedManifestCopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("DetailedManifestCopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.DetailedManifestCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("PDFManifestCopies-73E6-4B14-816-6A3B7"))
			{
				int intTemp = _ProfileService.ProfileGetInt("PDFManifestCopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.PDFManifestCopies = intTemp;
			}
			if (_ProfileService.ProfileItemEnabled("ACSDocumentCopies-73E6-4B14-816-6A3B7"))
			{				
				int intTemp = _ProfileService.ProfileGetInt("ACSDocumentCopies-73E6-4B14-816-6A3B7");
				this.Shipment.Documents.ACSDocumentCopies = intTemp;
			}
			#endregion
		}

		#region C.I. View Related Methods
		public bool CIView
		{
			get { return _CIView; }
			set
			{
				_CIView = value;
				// Setting this to true opens the popup, and setting it to false only clears the
				// flag.
				if (value)
					ShowCIForm();
				OnPropertyChanged("CIView");
			}
		}
		
		private void ShowCIForm()
		{
			// A package is added first, so that the popup gets the current package list.
			AddNewPackage(false);

			if (PELVAVIOShipment != null && PELVAVIOShipment.Packages != null)
			{
				var vm = _Container.Resolve<CIPopupViewModel>();
				vm.Packages = this.PELVAVIOShipment.Packages;
				vm.ShipDate = this.Shipment.ShipmentDate.Date.ToShortDateString();

				// Charges are copied only when they are above zero, and text fields only when they
				// are not empty, so the popup keeps its own defaults otherwise.
				if (this.Shipment.CommercialInvoice.Discount.Amount > 0)
					vm.Discount = this.Shipment.CommercialInvoice.Discount;
				if (this.Shipment.CommercialInvoice.FreightCharges.Amount > 0)
					vm.FreightCharges = this.Shipment.CommercialInvoice.FreightCharges;
				if (this.Shipment.CommercialInvoice.OtherCharges.Amount > 0)
					vm.OtherCharges = this.Shipment.CommercialInvoice.OtherCharges;
				if (this.Shipment.CommercialInvoice.InsuranceCharges.Amount > 0)
					vm.Insurance = this.Shipment.CommercialInvoice.InsuranceCharges;

				if (this.Shipment.CommercialInvoice.Heading != "")
					vm.Heading = this.Shipment.CommercialInvoice.Heading;
				if (this.Shipment.CommercialInvoice.Title != "")
					vm.Title = this.Shipment.CommercialInvoice.Title;
				if (this.Shipment.CommercialInvoice.Signed != "")
					vm.Signed = this.Shipment.CommercialInvoice.Signed;
				if (this.Shipment.CommercialInvoice.IncoTerms != "")
					vm.INCOTerms = this.Shipment.CommercialInvoice.IncoTerms;
				if (this.Shipment.CommercialInvoice.InvoiceNumber != "")
					vm.InvoiceNumber = this.Shipment.CommercialInvoice.InvoiceNumber;
				if (this.Shipment.CommercialInvoice.PONumber != "")
					vm.PONumber = this.Shipment.CommercialInvoice.PONumber;
				if (this.Shipment.CommercialInvoice.InvoiceTextCode != "")
					vm.InvoiceText = this.Shipment.CommercialInvoice.InvoiceTextCode;
				if (this.Shipment.CommercialInvoice.ReasonForExport != "")
					vm.ReasonForExport = this.Shipment.CommercialInvoice.ReasonForExport;

				// The totals are worked out after all the charges have been set.
				vm.CalcTotalCharges();

				_EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
			}
		}
		#endregion

		#region Time Buttons Methods
		private void StartTimer()
		{
			// This ticks once a second on a pool thread. Each tick re-checks the ship date and the
			// EU country switch date.
			_timer = new Timer(1000);
			_timer.Elapsed += new System.Timers.ElapsedEventHandler(_timer_Elapsed);
			_timer.Enabled = true;
		}

		private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
					SetShipDate();
			}
			catch (Exception)
			{
			}
		}
        private void SetShipDate()
        {
            try
            {
                if (this.Shipment != null)
                {
                    // The ship date only moves forward. A date in the past becomes today, and a
                    // future date is left unchanged.
                    if(DateTime.Compare(this.Shipment.ShipmentDate.Date.Date, DateTime.Now.Date) < 0)
                    {
                        this.Shipment.ShipmentDate = DateTime.Now.Date;
                    }
                }
                // The first line of the file must read year-month-day separated by dashes, for
                // example "2021-1-1". Parts that are missing or not numbers throw, and the catch
                // below logs the error. Because this runs every second, that error is logged again
                // each tick.
                if (File.Exists(@"C:\ProgramData\PriraVik Client\PELVAVIO\BrexitDate.txt"))
                {
                    string strBrexitDate;
                    using (StreamReader reader = new StreamReader(@"C:\ProgramData\PriraVik Client\PELVAVIO\BrexitDate.txt"))
                    {
                        strBrexitDate = reader.ReadLine();
                    }
                    string[] brxDateSplit = strBrexitDate.Split('-');
                    DateTime brexitDate = new DateTime(Convert.ToInt32(brxDateSplit[0]), Convert.ToInt32(brxDateSplit[1]), Convert.ToInt32(brxDateSplit[2]));

                    // Once the date is reached, this runs on every tick. SetNewEUCountriesXML only
                    // acts while both source files exist, so the rename happens just once.
                    if(DateTime.Now >= brexitDate)
                    {
                        // 1. Rename the EUContries.XML to EUContries pre-Brexit.XML
                        // 2. Rename the EUContries-Brexit.XML to EUContries.XML
                        SetNewEUCountriesXML();
                    }
                }
            }
            catch(Exception ex)
            {
                string lMsg = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref lMsg, ex);
                Log(lMsg, Priority.High, TraceEventType.Error);
            }
        }

        private void SetNewEUCountriesXML()
        {
            try
            {
                string rootPath = @"C:\ProgramData\PriraVik Client\PELVAVIO\";
                string preBrexitXML = rootPath + "EUContries.XML";
                string postBrexitXML = rootPath + "EUContries-Brexit.XML";

                FileInfo pre = new FileInfo(preBrexitXML);
                FileInfo post = new FileInfo(postBrexitXML);

                //check if both files exist
                if (pre.Exists && post.Exists)
                {
                    // The old list is moved aside before the new one takes its name. Doing it in
                    // the other order would fail, because the target name would still be taken.
                    pre.MoveTo(rootPath + "EUContries pre-Brexit.XML");
                    post.MoveTo(rootPath + "EUContries.XML");

                    bool restart = false;
                    Exception exOutput = null;
                    // The dialog is shown from a pool thread and not from the timer thread. The
                    // restart event is published back on the dispatcher.
                    Task task = Task.Run(() =>
                    {
                        try
                        {
                            //Show a pop-up box to autorestart or manually restart toolbox
                            IDialogBoxService dBox = _Container.Resolve<IDialogBoxService>();
                            DisplayedMessageButtons buttons = new DisplayedMessageButtons();
                            buttons.Ok = true;
                            DialogBoxStatus returnValue = dBox.Show(new DialogBox()
                            {
                                Title = "Toolbox requires a restart",
                                Message = "You must restart Toolbox to complete the Brexit update.",
                                Buttons = buttons
                            });

                            if (returnValue == DialogBoxStatus.Ok)
                            {
                                restart = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            exOutput = ex;
                        }
                    }).ContinueWith((antecedent) =>
                    {
                        _Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (restart)
                            {
                                _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Brexit Change");
                            }
                        }));

                        if (exOutput != null)
                        {
                            string methodname = MethodBase.GetCurrentMethod().Name;
                            _Logger.Log($"{methodname}{Environment.NewLine}{exOutput.Message}", "PELVAVIO Shipping",
                                Priority.None, 0, TraceEventType.Critical);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }
            catch (Exception ex)
            {
                string lMsg = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref lMsg, ex);
                Log(lMsg, Priority.High, TraceEventType.Error);
            }
        }

        #endregion

        #region Process Shipment
#if OTHER_VERSION_NOT_BUILT
        // Another version of NewShipmentProcess (MainViewModel.Shipping.cs), written against a shipping API that
        // no folder of this program has (connote provider, DPD validation, SubmitShipment, e-labels); the
        // ship commands call NewShipmentProcess. Kept, not built.
        private async Task<bool> NewShipmentProcessAsync(bool printAll = true, GUI.Services.ProcessingInformation.ProcessingMethod processType = GUI.Services.ProcessingInformation.ProcessingMethod.Screen, BusinessObjects.Shipment existingShipment = null)
        {
            try
            {

                LogPerformance("Start Create shipment TASK");
                BusinessObjects.Shipment pelvavio = existingShipment ?? Shipment.ToPELVAVIOShipment();

                var canContinue = true;
                // For commodity shipments under customs control, the invoice value must equal the
                // total customs value. If the user chooses to edit it, focus moves to the invoice
                // value field and the shipment is not processed.
                if (pelvavio.DocumentCommodityType == BusinessObjects.Enums.CommodityDocuments.Commodities && this.Shipment.CustomsControlled && pelvavio.InvoiceValue.Amount != pelvavio.TotalCustomsValue)
                {
                    if (await ContinueInvoiceValueEdit())
                    {
                        canContinue = false;
                        this.ShipScreenFocusManager.InvoiceValue = true;
                        return false;
                    }
                }

                #region Printer Mapping
                if (printAll)
                {
                    var p = GetDefaultValueForPageSize();
                    BusinessObjects.Integration.MapPrintersClass.MapPrinters(ref pelvavio, p);
                }
                else if (SelectedPrintFormat.IsNotNull())
                {
                    BusinessObjects.Integration.MapPrintersClass.SetPrinter(ref pelvavio, SelectedPrintFormat.DocType, SelectedPrintFormat.HardwareSettingEntity.PrinterName);
                }
                #endregion
                BusinessObjects.Shipment shipment;
                // Consolidation is skipped for shipments reopened from history and for group
                // shipments. A consolidated shipment keeps the invoice value and insurance of the
                // new shipment.
                if (Consolidate && !FromHistory && !Shipment.GroupShipment.Enabled)
                {
                    shipment = await CheckConsolidation(pelvavio);
                    shipment.Consolidated = true;
                    shipment.InvoiceValue = pelvavio.InvoiceValue;
                    shipment.SpecialServices.Insurance = pelvavio.SpecialServices.Insurance;
                }
                else
                {
                    shipment = pelvavio;
                }

                LogPerformance("Start GUI Shipment Validation");

                ValidationResponse pelvavioValidation = _ShipmentValidation.Validate(shipment);

                ValidationResponse guiValidation = new ValidationResponse();
                // The duplicate consignment number check is skipped for shipments from history,
                // because they already hold their number.
                if (!FromHistory)
                {
                    guiValidation = _ShipmentValidation.ValidateDuplicateConsignmentNumber(shipment);
                    pelvavioValidation.Messages.AddRange(guiValidation.Messages);
                }

                LogPerformance("End GUI Shipment Validation");

                if (pelvavioValidation != null && pelvavioValidation.Messages.Count(k => k.Type == MessageType.Error) > 0)
                {
                    // On a normal screen ship, errors are shown to the user. In batch-from-hold or
                    // group mode, errors are collected into GroupShipmentErrors and the shipment
                    // is stored: a group shipment as Deleted, and a held shipment back as
                    // UnprintedOnHold.
                    if (!_IsBatchPrintFromHold && !Shipment.GroupShipment.Enabled)
                    {
                        EnableDisableShipButtons(true);
                        _Commands.DisplayMessage(Resources.Error, pelvavioValidation.FormattedMessages);
                    }
                    else
                    {
                        var dbMsg = new DatabaseMessage<string>();
                        var errorMsg = string.Concat(Shipment.Recipient.CompanyName, ":", Environment.NewLine);
                        errorMsg = string.Concat(errorMsg, pelvavioValidation.FormattedMessages, Environment.NewLine);
                        GroupShipmentErrors.Add(errorMsg + Environment.NewLine);
                        _GroupShipmentComplete = true;
                        shipment.ValidationError = pelvavioValidation.FormattedMessages;

                        if (Shipment.GroupShipment.Enabled)
                        {
                            shipment.Status = ShipmentStatus.Deleted;
                            dbMsg = await _PELVAVIOShippingProvider.InsertAsync(shipment, UserID, GroupID);
                        }
                        else if (_IsBatchPrintFromHold)
                        {
                            shipment.Status = ShipmentStatus.UnprintedOnHold;

                            dbMsg = await _PELVAVIOShippingProvider.UpdateAsync(shipment.DatabaseID.Value, shipment);
                            if (!dbMsg.Status)
                                throw new Exception(dbMsg.DetailedError);
                        }

                        if (!dbMsg.Status)
                        {
                            string methodname = System.Reflection.MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(string.Concat(methodname, Environment.NewLine, Resources.DatabaseError), "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Critical);
                            _Commands.DisplayMessage(Resources.DatabaseError, Resources.DatabaseError);
                        }
                    }
                    canContinue = false;
                }
                else
                {
                    // A different database ID means consolidation returned an existing shipment.
                    // The new packages are appended to it.
                    if (!shipment.DatabaseID.Equals(pelvavio.DatabaseID))
                    {
                        if (!shipment.GroupShipment.Enabled) OpenStatus(Resources.PrintingShipment, Resources.PrintingShipment, pelvavio.UniqueID);
                        foreach (var pack in pelvavio.Packages)
                        {
                            shipment.Packages.Add(pack);
                        }
                    }
                }

                // First phase on Group Shipments
                if ((_IsBatchPrintFromHold || Shipment.GroupShipment.Enabled) && !_GroupShipmentComplete)
                {
                    return true;
                }

                // Christmas ban check
                var validationResult = await _serviceAvailabilty.CheckAvailability(shipment);

                foreach (var pelvavioPackages in shipment.Packages)
                {
                    // The shipment counts as pan-American only when the destination code is not
                    // one of the six listed here.
                    bool panAmericanResponse = 
						shipment.DestinationAddress.Country.Code != "RE" && 
						shipment.DestinationAddress.Country.Code != "GU" && 
						shipment.DestinationAddress.Country.Code != "SM" &&
						shipment.DestinationAddress.Country.Code != "MQ" &&
						shipment.DestinationAddress.Country.Code != "VA" &&
						shipment.DestinationAddress.Country.Code != "GP";

                    if (panAmericanResponse)
                    {
                        // Only the first envelope or "Other" package with all three dimensions
                        // set, and over the size limits, gets an e-label with new consignment and
                        // FF numbers. The break stops after that one package.
                        if ((pelvavioPackages.PackageType == PELVAVIO.Shipping.BusinessObjects.PackageDocumentType.ExpressEnvelope ||
                            pelvavioPackages.PackageType == PELVAVIO.Shipping.BusinessObjects.PackageDocumentType.Other) &&
                            (pelvavioPackages.Dimensions.Height != 0 && pelvavioPackages.Dimensions.Width != 0 && pelvavioPackages.Dimensions.Length != 0) &&
                            (pelvavioPackages.Dimensions.Height.Value > 5 || pelvavioPackages.Dimensions.Width.Value > 1 || pelvavioPackages.Dimensions.Length.Value > 5))
                        {
                            _ProfileService.ServiceName = _WebServiceSelection;
                            var applicationID = _ProfileService.DevelopIDLookup(_ConnoteProfileDevelopID);
                            var newConnote = await _ConnoteProvider.GetNextConnoteNumberAsync(_DBName, false, (int)applicationID.Value);

                            applicationID = _ProfileService.DevelopIDLookup(_FFProfileDevelopID);
                            var newFF = await _ConnoteProvider.GetNextConnoteNumberAsync(_DBName, false, (int)applicationID.Value);

                            var eLabelResult = await _ShipmentValidation.GetELabelAndBarcode(pelvavioPackages, shipment.DestinationAddress, newConnote, newFF, shipment.ServiceType);

                            pelvavio.ServiceType = shipment.ServiceType;
                            shipment.ServiceType = eLabelResult.ServiceType;
                            pelvavioPackages.Label = eLabelResult;
                            // The label numbers are rebuilt only for senders in NL.
                            pelvavioPackages.Label.ReBuildNumbers = shipment.SenderAddress.Country.Code == "NL" ? true : false;

                            break;
                        }
                    }
                }

                LogPerformance("START ServiceAvailability and Surcharge validation");
                BusinessObjects.ValidationResponse serviceAvailabilityResponse = await _surchargeValidation.ValidateSurcharge(shipment, ConnoteUsingSingles);
                LogPerformance("END ServiceAvailability and Surcharge Validation");

                // A failed invoice check, a blocked service, a declined Christmas ban prompt, or a
                // failed surcharge validation each stop the shipment before it is submitted.
                if (!canContinue || !validationResult.CanShip || (validationResult.VM != null && !await ContinueAfterChristmasBan(validationResult.VM)) || !serviceAvailabilityResponse.IsValid)
                {
                    if (!serviceAvailabilityResponse.IsValid)
                    {
                        _Commands.DisplayMessage("Service Validation Error", serviceAvailabilityResponse.FormattedMessages);
                    }
                    if (_GroupShipmentComplete)
                    {
                        OnGroupShipmentComplete();
                    }
                    return false;
                }


                // Duplicate AHC check
                if (shipment != null && shipment.PELVAVIOMessages != null)
                {
                    var ahcMessage = shipment.PELVAVIOMessages.FirstOrDefault(k => k.Code == PELVAVIO.Shipping.BusinessObjects.Services.BusinessConstants.Codes.DpdValidationService.AddressHasCommas);
                    if (ahcMessage != null)
                    {
                        ahcMessage.Type = PELVAVIO.Shipping.BusinessObjects.MessageType.Error;
                        if (shipment.DestinationAddress.HasDuplicateAHC)
                        {
                            ahcMessage.Message = "Duplicate case R4.";
                        }
                    }

                    var cfMessage = shipment.PELVAVIOMessages.FirstOrDefault(k => k.Code == PELVAVIO.Shipping.BusinessObjects.Services.BusinessConstants.Codes.DpdValidationService.CityFilled);
                    if (cfMessage != null)
                    {
                        cfMessage.Type = PELVAVIO.Shipping.BusinessObjects.MessageType.Error;
                        if (shipment.DestinationAddress.HasDuplicateCF)
                        {
                            cfMessage.Message = "Duplicate case R6.";
                        }
                    }

                    // Only the country message carrying the invalid-country text is handled. The
                    // country is then checked again to fill in the preferred city and country.
                    var countryMessage = shipment.PELVAVIOMessages.FirstOrDefault(k => k.Code == PELVAVIO.Shipping.BusinessObjects.Services.BusinessConstants.Codes.DpdValidationService.CountryCheck &&
                                                                                                        k.Message == BusinessMessages.DPD.InvalidCountry);
                    if (countryMessage != null)
                    {
                        countryMessage.Type = PELVAVIO.Shipping.BusinessObjects.MessageType.Error;
                        if (shipment.DestinationAddress.HasCountryError)
                        {
                            if (shipment.DestinationAddress.HasDuplicateInvalidCountry)
                            {
                                countryMessage.Message = "Country format invalid.  Duplicate case R14.";
                            }
                            else
                            {
                                countryMessage.Message = BusinessMessages.DPD.InvalidCountry;
                            }
                        }

                        PELVAVIO.Shipping.BusinessObjects.ISystemDataProvider sysData = _Container.Resolve<ISystemDataProvider>();
                        US_CandidateAdd cataddr = new PELVAVIO.Shipping.BusinessObjects.US_CandidateAdd(shipment.DestinationAddress);

                        bool canSubmit = true;
                        var x = sysData.ValidateInternationalCountry("input", cataddr, ref canSubmit);

                        shipment.DestinationAddress.CountryValidationDPD = canSubmit;
                        shipment.DestinationAddress.PreferredCityDPD = cataddr.cty_usecity;
                        shipment.DestinationAddress.PreferredCountryDPD = cataddr.ctr_name;
                    }
                }


                // Write to the database and get the consignment number for printing
                var response = await _PELVAVIOShippingProvider.SubmitShipment(Helper.GetConnectionString(shipment.Testing), shipment, this._Commands);

                foreach (var message in response.StatusUpdates)
                {
                    _Commands.DisplayMessage(message.Title, message.MessageString);
                    ((PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOStatusUpdatePayload)message).ProcessID = shipment.UniqueID;
                    _EventAggregator.GetEvent<PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOShippingStatusUpdated>().Publish((PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOStatusUpdatePayload)message);
                }

                // Set the copies of all the documents to print
                SetDocumentCopies(shipment);

                shipment.TrackingConsignment = response.BarCode;
                shipment.ConnoteNumber = response.Consignment;

                // Status update on group shipments
                if (Shipment.GroupShipment.Enabled)
                {
                    OnGroupShipmentPrinted();
                }

                bool printIt = false;
                bool continueToPrint = true;

                // The master of a group waits up to 30 minutes, polling without any delay, until
                // every consignment in the group reaches Manifest. When the time runs out,
                // printing is skipped.
                if (Shipment.GroupShipment.Enabled && Shipment.GroupShipment.IsMaster &&
                    !string.IsNullOrEmpty(response.Consignment))
                {
                    var currentDateTime = DateTime.Now;
                    var timeOut = DateTime.Now;
                    timeOut = timeOut.AddMinutes(30);
                    while (currentDateTime <= timeOut)
                    {
                        bool status = true;

                        foreach (var consignment in this.Shipment.GroupShipment.Consignments)
                        {
                            var shipmentMsg = await _PELVAVIOShippingProvider.GetShipmentAsync(Helper.GetConnectionString(shipment.Testing), consignment.Consignment, AppSettings.UserID);
                            // A consignment whose lookup fails does not block the wait.
                            if (shipmentMsg.Status)
                                status &= shipmentMsg.Value.Status == PELVAVIO.Shipping.BusinessObjects.ShipmentStatus.Manifest;
                        }


                        if (status)
                        {
                            break;
                        }
                        else
                        {
                            currentDateTime = DateTime.Now;
                        }
                    }

                    continueToPrint = true;
                    if (currentDateTime > timeOut)
                    {
                        continueToPrint = false;
                    }
                }


                if (processType != GUI.Services.ProcessingInformation.ProcessingMethod.BatchToFile)
                {
                    printIt = _Docs.InitialPrint(pelvavio, (int)pelvavio.ServiceType, Shipment.IsFuture(), pelvavio.Packages.Count);

                    // Open common invoice log and write
                    if (Shipment.GroupShipment.Enabled == false)
                    {
                        // An empty tracking list gets one blank entry, so index 0 below always
                        // exists.
                        if (response.PELVAVIOShipmentMsgTrackings.Count().Equals(0))
                            response.PELVAVIOShipmentMsgTrackings.Add(new PELVAVIO.Shipping.GUI.ReportingService.PELVAVIOShipmentMsgTracking { messageDescription = "" });

                        _SwitchFormatCommonFormat.FormatSwitch(pelvavio, shipment, response.PELVAVIOShipmentMsgTrackings[0].messageDescription);
                    }
                }

                if (processType != GUI.Services.ProcessingInformation.ProcessingMethod.BatchToFile)
                {
                    // Only update the shipping status if we are able to print
                    if (continueToPrint && printIt)
                    {
                        if (shipment.Status != ShipmentStatus.Deleted)
                        {
                            EnableDisableShipButtons(true);
                            await ResetAndReset(_ShipmentType, _PrevIsETD, !FromHistory, processType == GUI.Services.ProcessingInformation.ProcessingMethod.Screen);

                            await _PELVAVIOShippingProvider.UpdateShipmentStatus(Helper.GetConnectionString(shipment.Testing), response.BarCode, response.Consignment,
                                PELVAVIO.Shipping.BusinessObjects.ShipmentStatus.Printed);

                            await _PELVAVIOShippingProvider.UpdateShipmentPackageWeights(Helper.GetConnectionString(shipment.Testing), response.BarCode, response.Consignment, Shipment.GroupShipment.Consignments);
                        }
                        OnGroupShipmentPrinted();
                    }
                    else
                    {
                        OnGroupShipmentComplete();
                    }
                }
            }
            catch (Exception ex)
            {
                _Commands.DatabaseMessageClose();

                // If the retry does not take the request, the error is shown and logged. The
                // method still returns true.
                if (!await RetryRequest(ex, "shipment"))
                {
                    System.Diagnostics.Debug.WriteLine(ex);
                    _Commands.DisplayMessage(Resources.Error, ex.Message);

                    string methodname = System.Reflection.MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(methodname + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Critical);
                }
            }

            LogPerformance("END Create shipment TASK");
            return true;
        }
#endif

        private void ShippingStatusUpdate(String msg, string title, string processID = "", bool notificationArea = true, ShippingStatusUpdatePayload.Status status = ShippingStatusUpdatePayload.Status.Open)
        {
            var p = new ShippingStatusUpdatePayload()
            {
                Message = msg,
                Title = title,
                ProcessID = processID,
                NotificationArea = notificationArea,
                UpdateStatus = status
            };
            ShippingStatusUpdateEventHandler(p);
        }

        private void ShippingStatusUpdateEventHandler(ShippingStatusUpdatePayload p)
        {
            if(p == null)
                return;
            // This may be called from an out of UI context (IE - through the IShippingUpdate interface from the messaging queue)
            Application.Current.Dispatcher.Invoke(() =>
            {
                switch(p.UpdateStatus)
                {
                    case ShippingStatusUpdatePayload.Status.Open:
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent()
                        {
                            JobGUID = p.ProcessID, AllowCancel = false, Message = p.Message, Title = p.Title
                        });
                        if(p.NotificationArea)
                        {
                            _Commands.NotificationAreaMessage(p.Message, true);
                        }
                        break;
                    case ShippingStatusUpdatePayload.Status.Update:
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage()
                        {
                            JobGUID = p.ProcessID, Message = p.Message
                        });
                        if(p.NotificationArea)
                        {
                            _Commands.NotificationAreaMessage(p.Message, true);
                        }
                        break;
                    case ShippingStatusUpdatePayload.Status.Close:
                        _Commands.StatusDialogClose();
                        _Commands.NotificationAreaMessage("");
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() {JobGUID = p.ProcessID});
                        break;
                }
            });
        }
        #endregion

        private async Task<bool> BatchPrintFromHoldAsync(PELVAVIOBatchPrintFromHoldPayload payload)
        {
            // A payload that is null or empty returns false. The first item's UniqueID is used as
            // the job id for the status dialog.
            if (payload == null || payload.Items == null || payload.Items.Count < 1)
                return false;

            ShippingStatusUpdate(Resources.ProcessingShipmentsFromHold,
                Resources.ProcessingShipmentsFromHold, payload.Items[0].UniqueID, false,ShippingStatusUpdatePayload.Status.Open);

            // Setup a service to call the ProcessShipment Method
            ITNTShippingServiceAsync srv = new PELVAVIOShippingServiceAsync(_Container);

            IShipmentConsolidationService consolidation = new ShipmentConsolidationService(_Container);

            // Used to track any errors returns back
            var info = new GUI.Services.ProcessingInformation
            {
                PrintAll = true,
                GroupShipment = false,
                ProcessType = GUI.Services.ProcessingInformation.ProcessingMethod.BatchFromHold,
                TimeOut = 20000
            };
            var results  = await srv.ProcessShipmentAsync(info, payload.Items);
            ShippingStatusUpdate("", "" , payload.Items[0].UniqueID, false, ShippingStatusUpdatePayload.Status.Close);
            string msg = "";
            // Each failed item adds a line of its own to one combined error message.
            foreach (var r in results)
                if (r.Error)
                    msg += Environment.NewLine + r.ErrorMesssage;
            if (!string.IsNullOrEmpty(msg))
            {
                _Commands.DisplayMessage(Resources.Error, msg);
            }
            return true;
        }

        #region Address Book Migration

#if OTHER_VERSION_NOT_BUILT
        // An address book migration from a data set that nothing calls, written against members that no
        // folder has (address families, country details, UpdateAddressAsync). Kept, not built.
        private BackgroundWorker _adBookMigrationTask;
        private async Task MigrateDbAsync(DataSet ds)
        {
            var tntprovider = _Container.Resolve<ITNTAddressesProvider>();
            var count = 0;
            var sqlProvider = _Container.Resolve<IDatabaseSQLProvider>();
			var errorItems = new List<PELVAVIOAddressItem>();
			var errors = new List<string>();
            Exception ex = null;
            bool wait = true;
            var guid = "ADDRESSBOOKMIGRATION";
            _adBookMigrationTask = new BackgroundWorker();
            ((BackgroundWorker)_adBookMigrationTask).DoWork += (s, args) =>
            { 
                try
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var item = new PELVAVIOAddressItem();
                        item.CountryAbbreviation = row["country"].ToString();
                        item.Country = sqlProvider.GetCountryDetails("", item.CountryAbbreviation).Catalog_Item_Name;
                        item.CompanyName = row["coyName"].ToString();
						item.Address1 = row["aLine1"].ToString().Trim();
						item.Address2 = row["aLine2"].ToString().Trim();
						item.Address3 = row["aLine3"].ToString().Trim();
                        item.City = row["city"].ToString();
                        // US rows are written with an empty state. Every other country keeps its
                        // State column.
                        item.State = row["country"].ToString().ToUpper().Equals("US") ? "" : row["State"].ToString();
                        item.PostalCode = row["pcode"].ToString();
                        item.Email = row["email"].ToString();
                        item.ContactName = row["cname"].ToString();
                        item.Telephone = row["tel"].ToString();
                        item.SenderClientName = row["senderClientName"].ToString();
                        // Only letters and digits are kept in the sender client name. For example,
                        // "AB-12 x" becomes "AB12x".
                        item.SenderClientName = new string((from c in item.SenderClientName where char.IsDigit(c) || char.IsLetter(c) select c).ToArray());

                        // An empty tax id is stored as null, and an empty tax id type is stored as
                        // "None".
                        item.TaxId = string.IsNullOrEmpty(row["tax_id"].ToString()) ? null : row["tax_id"].ToString();
                        item.TaxEntityType = string.IsNullOrEmpty(row["tax_id_type"].ToString()) ? "None" : row["tax_id_type"].ToString();
						item.AddressType = PELVAVIOAddressTypes.Receiver;
                        item.ID = row["refNumber"].ToString();

                        var addressBook = AddressBook.DefaultView.Cast<PriraVik.BusinessObjects.AdressBookLookupItem>().
                            FirstOrDefault(k => k.Code == item.ID);

                        // When the reference number is already a code in the address book, a new
                        // GUID replaces it so the migrated entry does not overwrite that address.
                        if (addressBook != null)
                        {
                            item.ID = Guid.NewGuid().ToString();
                        }

                        var result = tntprovider.UpdateAddressAsync(item.ID, "Receivers Addresses", item).GetAwaiter().GetResult();
                        if (!result.Status)
                        {
                            errorItems.Add(item);
                            errors.Add($"{item.ID} - {item.CompanyName}| {result.Error}");
                            _Logger.Log("Error updating address | " + errors.Last(), "PELVAVIO Address Selection Address Book", Priority.Medium, 9001, TraceEventType.Error);
                            string message = string.Concat("There was an error updating ", item.ID, " check the log file for details.");
                            _Commands.NotificationAreaMessage(message);
                        }
                        count++;
                        // This sets wait back to true after every row, so a RunWorkerCompleted
                        // that fires early does not leave the wait loop below for good while rows
                        // are still being written.
                        wait = true;
                        // The percentage is rounded to the nearest ten. For example, 47 of 100
                        // rows gives 47, and 47 % 10 = 7 > 4, so it becomes 40 + 10 = 50. 43 would
                        // become 40. After rounding, perc % 10 is always 0, so the check below
                        // passes on every row.
                        var perc = (int)(100 * count / ds.Tables[0].Rows.Count);
                        int placeAway = (perc % 10 > 4 ? 10 : 0);
                        perc = (perc - perc % 10) + placeAway;

                        if (perc % 10 == 0)
                        {
                            _Dispatcher.BeginInvoke(new Action(() =>
                            {
                                UpdateNotificationArea($"MIGRATION {perc}%", "");
                                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() {JobGUID = guid,
                                    Message = $"Address Book Migration {perc}% completed."}); }));
                        }
                    }
                }
				catch (Exception err)
				{
					ex = err;
                    _Dispatcher.BeginInvoke(new Action(() =>
                    {
                        UpdateNotificationArea("", ""); 
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() {JobGUID = guid}); }));
                    _Logger.Log("Address Book Migration | " + err.Message, "PELVAVIO Address Selection Address Book", Priority.High, 9001, TraceEventType.Error);
                    _Commands.NotificationAreaMessage("There was an error with the migration check the log.", true);
				}
			};
            ((BackgroundWorker)_adBookMigrationTask).RunWorkerCompleted += (s, args) =>
            {
                wait = false;
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateNotificationArea("", "");
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = guid }); }));
                // An exception that stopped the loop is added to the per-row errors, so the error
                // report also shows a run that was cut short.
                if (ex != null) errors.Add(ex.Message);
                if (errors.Count > 0)
                {
                    // The "mmss" format holds only minutes and seconds after the date, so two
                    // error logs written on the same day in the same minute and second get the
                    // same name.
                    var tempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"AddressImportError_{DateTime.Now.ToString("yyyyMMdd_mmss")}.csv");
                    var results = WriteErrorLog(errorItems, errors, tempFile) ;
                    if (System.IO.File.Exists(tempFile))
                    {
                        System.Diagnostics.Process.Start(tempFile);
                        _Commands.DisplayMessage("Address Book Update Errors", 
                            $"There were {errors.Count} errors updating addresses saved to file:{Environment.NewLine}{tempFile}");
                    }
					else
					{
						_Dispatcher.BeginInvoke(new Action(() =>
						{
							_EventAggregator.GetEvent<DisplayTextString>().Publish(new ViewTextItem() { TitleName = "Migration Error", Text = results });
						}));						
					}
                }
                LoadDatabase_AddressBooks("");
            };

            ((BackgroundWorker) _adBookMigrationTask).RunWorkerAsync();

            // The loop waits on IsBusy and also on the wait flag, which only RunWorkerCompleted
            // clears. It pushes a progress message to the status dialog once a second until both
            // conditions end.
            while (wait || _adBookMigrationTask.IsBusy)
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage()
                    {
                        JobGUID = guid,
                        Message = count > 0 ? Resources.MigrationOf.Replace("$X", count.ToString()).Replace("$Y", ds.Tables[0].Rows.Count.ToString()) : Resources.MigratingAddressBooksToPELVAVIOCache
                        });
                }));
                await Task.Delay(1000);
            }

			//Appears to finish faster than actual saving of the records
			int consoleCount;
			// This polls the address books once a second until they hold at least as many
			// addresses as rows were saved without error.
			do
			{
				ReadAddressBooks();
				consoleCount = _ProfileService.AddressesBooks.Families.SelectMany(k => k.Addresses).Count();
				await Task.Delay(1000);
			}
			while (consoleCount < count - errorItems.Count);
		}
#endif
        #endregion
    }
}
