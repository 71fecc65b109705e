/*
 * Loads saved templates into the shipping form, clears the form, adds packages to the current
 * shipment, saves the shipment and runs batch printing from hold, mostly working on the form model
 * Shipment and the business copy PELVAVIOShipment. Loading and saving run their database work on a
 * background task and finish in a continuation that closes the progress or status display and
 * reports errors. Each main step fires a named integration before event, which can cancel it, and
 * usually a matching after event. ShipTemplate calls Clear(false, false) before filling the form,
 * and SaveShipment adds any pending package, saves, then calls Clear(true, true). AddPackage
 * renumbers packages through UpdatePackageIndex, so NewPackage always carries the next free index.
 */
#define TRACE
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Exceptions;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using static PELVAVIO.Shipping.BusinessObjects.Rating;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.DataProvider;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Services;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
    {
        #region PROPERTIES
        void ShipTemplate(int id)
        {
            // Fetches template id on a background task and, once it has been fetched, loads it
            // into the form on the continuation. LoadingTemplate stays true from here until the
            // end of the continuation.
            LogPerformance("START SHIPTEMPLATE");
            LoadingTemplate = true;
            // A fresh GUID keys this load's progress bar, so CloseProgressBar closes only the bar
            // opened here.
            var processID = Guid.NewGuid().ToString();
            var caption = PriraVik.Languages.Resources.Resources.TemplateLoading;
            var message = PriraVik.Languages.Resources.Resources.Saving;
            this.TabShipSelected = true;
            OpenProgressBar(processID, caption, message);
            var result = new DatabaseMessage<TemplateItem>();
            Exception exOutput = null;
            System.Threading.Tasks.Task.Run(() => {
                // The fetch starts 900 ms after the progress bar is opened.
                Thread.Sleep(900);
                try
                {
                    // Any exception from the fetch is caught and kept in exOutput rather than
                    // faulting the task, so the OnlyOnRanToCompletion continuation still runs and
                    // reports it.
                    result = TemplateProvider.GetAsync(id).GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    exOutput = e;
                }
            }
            ).ContinueWith(antecedent=>{
                CloseProgressBar(processID);
                // A thrown exception takes priority for the shown text; otherwise a fetch that
                // returned Status false shows result.Message.
                if (exOutput!=null || !result.Status)
                {
                    var errorMessage = "";
                    if (exOutput!=null) {
                        errorMessage=exOutput.Message;
                    } else {
                        errorMessage=result.Message;
                    }
                    var ErrorMethodName = MethodBase.GetCurrentMethod().Name;
                    Logger.Log(ErrorMethodName + Environment.NewLine + errorMessage, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Critical);
                    CloseProgressBar(processID);
                    Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, errorMessage);
                } else {
                    // The same arguments dictionary goes to both the before and after integration
                    // events, so a handler sees one shipment object, name and database id in both.
                    var arguments = new Dictionary<string, object>() { 
                        { "Object", result.Result.Shipment },      
                        { "TEMPLATE_NAME", result.Result.Name },   
                        { "TEMPLATE_ID", result.Result.DatabaseID.Value } 
                    };
                    // A false answer from the integration skips the whole load; the form keeps its
                    // current contents and only the trailing scroll and LoadingTemplate reset run.
                    bool isContinue = _LinkIntegration.FireBeforeEvent(arguments, "PELVAVIO_BEFORE_TEMPLATE_SEND_TO_SCREEN");
                    if (!isContinue) Log("Set template canceled by integration", Priority.High, TraceEventType.Critical, 0);

                    if (isContinue) {
                        TabShipSelected = true;
                        // Clear resets LoadingTemplate to false and, with these arguments, keeps
                        // the existing Shipment object and skips the user profile, so the flag is
                        // raised again on the next line.
                        Clear(false, false);
                        LoadingTemplate = true;
                        var shipDate = DateTime.Now;
                        if (result.Result.Shipment.GroupShipment.Enabled)
                        {
                            // For a group shipment the single Receiver takes its country from the
                            // first group receiver; an empty receiver list leaves the template's
                            // own country.
                            if (result.Result.Shipment.GroupShipment.ReceiverList.Count > 0)
                            {
                                result.Result.Shipment.Receiver.Country = result.Result.Shipment.GroupShipment.ReceiverList[0].Country;
                            }
                        }
                        BusinessObjects.Shipment shipment = result.Result.Shipment;
                        // Templates saved without special services get an empty object so later
                        // code reading shipment.SpecialServices finds one.
                        if(shipment.SpecialServices == null) shipment.SpecialServices = new BusinessObjects.SpecialServices();
                        //preserve scheduled ship date after clear
                        if (Shipment.ShipmentDate > DateTime.Now)
                        {
                            shipDate = Shipment.ShipmentDate;
                        }
                        // Ship date is today unless the form already held a future date. That
                        // check must read the form's Shipment before PELVAVIOShipment is replaced
                        // below.
                        shipment.ShipDate = shipDate;
                        // Each load gets fresh requested documents, the current consolidation
                        // setting and a new unique ID in "D" form (32 hex digits with hyphens), so
                        // two loads of one template yield distinct shipments.
                        shipment.Documents = new RequestedDocuments();
                        shipment.Consolidated = Consolidate;
                        shipment.UniqueID = System.Guid.NewGuid().ToString("D");
                        CheckCIUserProfileItems(shipment.CommercialInvoice);     //Check profile CI settings if blank take system
                        // PELVAVIOShipment receives a clone, while the sender and recipient name
                        // fields below are read from the uncloned template shipment.
                        PELVAVIOShipment = shipment.CloneObject();
                        RecipientCompany = shipment.Receiver.CompanyName;
                        RecipientContact = shipment.Receiver.ContactName;
                        SenderCompany = shipment.Sender.CompanyName;
                        SenderContact = shipment.Sender.ContactName;
                        if (shipment.GroupShipment.Enabled)
                        {
                            // Processing method follows the flags: group enabled with RalriNia
                            // enabled gives RalriNia, group alone gives Group, and no group gives
                            // Single.
                            if (shipment.GroupShipment.RalriNia.Enabled) ProcessingMethod = BusinessObjects.ProcessingMethod.RalriNia;
                            else ProcessingMethod = BusinessObjects.ProcessingMethod.Group;
                        }
                        else ProcessingMethod = BusinessObjects.ProcessingMethod.Single;
                        CalcShipmentTotals("ALL");
                        // The form's invoice currency becomes the first CurrencyTypes entry with
                        // the template's abbreviation, or null when none matches.
                        Shipment.InvoiceValue.Currency = CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev == shipment.Currency.CurrencyAbbrev);
                        if(TemplateViewModel!=null && TemplateViewModel.Templates!=null)
                        {
                            // The backing field is set directly and the change raised by hand;
                            // template is null when the list has no entry with this id.
                            var template = TemplateViewModel.Templates.FirstOrDefault(kw => kw.DatabaseID == id);
                            _SelectedTemplate=template;
                            OnPropertyChanged("SelectedTemplate");
                        }
                        Shipment.ScrollSpecialServicesToTop = true;
                        _LinkIntegration.FireAfterEvent(arguments, "PELVAVIO_AFTER_TEMPLATE_SEND_TO_SCREEN");
                    }
                }
                // These two steps run after both the error and the success branch, so
                // LoadingTemplate is always lowered when the continuation runs.
                Shipment.ScrollSpecialServicesToTop = true;
                LoadingTemplate = false;
                LogPerformance("END SHIPTEMPLATE");
            },TaskContinuationOptions.OnlyOnRanToCompletion
            );
        }
        /// <summary>
        /// The setters of this and the three visibility flags below store the value and raise the
        /// matching change notification; BatchPrintFromHold reads _TemplateView directly.
        /// </summary>
        public bool TemplateView
        {
            get { return _TemplateView; }
            set
            {
                _TemplateView = value;
                OnPropertyChanged("TemplateView");
            }
        }
            public bool TemplatesVisible
            {
                get { return _TemplatesVisible; }
                set
                {
                    _TemplatesVisible = value;
                    OnPropertyChanged("TemplatesVisible");
                }
            }
            public bool BatchVisible
            {
                get { return _BatchVisible; }
                set
                {
                    _BatchVisible = value;
                    OnPropertyChanged("BatchVisible");
                }
            }
            public bool HistoryVisible
            {
                get { return _HistoryVisible; }
                set
                {
                    _HistoryVisible = value;
                    OnPropertyChanged("HistoryVisible");
                }
            }
        #endregion

        private TypeConverter ShipmentConverter
        {
            // Each read asks TypeDescriptor for the converter registered for the form's Shipment
            // model.
            get { return TypeDescriptor.GetConverter(typeof(Models.Shipment)); }
        }

        private void HandleDebugLogging(TransactionEventArgs e)
        {
            // Runs only with advanced debug output enabled; the two debug lists go by ref so the
            // helper can replace them, and Clear resets both to empty lists.
            if(_AdvancedDebugOutput)
                AdvancedDebugHelper.HandleSendRecieve(e, ref  Debug_ShipmentInput, ref Debug_ShipmentOutput);
        }

        /// <summary>
        /// Resets the form to an empty shipment; applyProfile reapplies the user profile and its
        /// documents, and setNewShipment replaces Shipment with a new model that keeps the old ship
        /// date.
        /// </summary>
        private void Clear(bool applyProfile = true, bool setNewShipment = true)
        {
            try
            {
                // These flags and debug lists are reset before the integration check, so even a
                // cancelled clear has already lowered Reprint, DefaultSenderSet and
                // LoadingTemplate.
                Reprint = false;
                DefaultSenderSet = false;
                LoadingTemplate = false;
                Debug_ShipmentOutput = new List<string>();
                Debug_ShipmentInput = new List<string>();
                bool isContinue = _LinkIntegration.FireBeforeEvent("PELVAVIO_Clear", "PELVAVIO_BEFORE_CLEAR_SCREEN");
                if (!isContinue)
                {
                    Log("Clear canceled by integration", Priority.High, TraceEventType.Critical, 0);
                    return;
                }
                IntegrationID = "";
                DeliveryInstructionsCaption = PriraVik.Languages.Resources.Resources.DeliveryInstructions;
                DeliveryInstructionsVisible = true;
                SelectedTemplate = null;
                // dt defaults to now and is replaced by the current shipment date when a Shipment
                // exists, so a new Shipment keeps the date already on the form.
                DateTime dt = DateTime.Now;
                SenderID = "";
                RecipientID = "";
                SenderCompany = "";
                SenderContact = "";
                RecipientCompany = "";
                RecipientContact = "";
                RecipientID2 = "";
                RecipientCompany2 = "";
                RecipientContact2 = "";
                // Delivery instructions are limited to 60 characters after each clear.
                DeliveryInstructionsMaxLength = 60;
                if (Shipment != null)
                {
                    dt = Shipment.ShipmentDate; //preserve shipDate
                }
                FromHistory = false;
                DoClear = true;
                PrintFromShipForm = false;
                TotalGroupReceivers = 0;
                // Processing always returns to Single, and NewPackage starts as an empty package
                // flagged as new.
                ProcessingMethod = BusinessObjects.ProcessingMethod.Single;
                EnablePackageTemplate = true;
                NewPackage = new GUIPackage();
                NewPackage.NewPackage = true;
                if (setNewShipment)
                {
                    Shipment = new Models.Shipment()
                    {
                        ShipmentDate = dt,
                        Service = new PELVAVIOServiceType()  //moot
                    };
                    Shipment.Service = null;   //Moot needs to be null , done to show validation message
                    Shipment.Consolidated = Consolidate;
                    // Package count, volume and weight totals are zeroed only when a new Shipment
                    // is created; with setNewShipment false the old totals stay.
                    TotalShipmentPackages = 0;
                    TotalShipmentVolume = 0;
                    TotalShipmentWeight = 0;
                    SetCursorField();
                }
                if (applyProfile)
                {
                    ApplyProfile("");   //Apply User profile settings
                    ApplyProfileDocuments();    //Apply profile document settings
                }
                SetSystemID();    //Always overwrite value from any profiles (Must fetch from db OR clear)
                // Default currency and the system ID are set after the profile, so their values
                // replace any the profile set.
                SetDefaultCurrency("");
                if (AllowManualConsignmentEntry) EnableDisableShipButtons(true);
                EnableCustomsControlledCheckbox = true;
                // Rating credentials are copied from settings onto whichever Shipment is current,
                // new or kept.
                Shipment.Rating.UserName = Rating_UserNameFromSettings;
                Shipment.Rating.Password = Rating_PasswordFromSettings;
                // This end event goes through FireBeforeEvent and its return value is not read.
                _LinkIntegration.FireBeforeEvent("PELVAVIO_Clear", "PELVAVIO_AFTER_CLEAR_SCREEN");
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining steps and is logged at low priority with the
                // method name; it is not rethrown, so callers carry on.
                String msg = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine
                            + "Error" + Environment.NewLine;
                FormatException(ref msg, ex);
                Log(msg, Priority.Low, TraceEventType.Error, 0);
            }
        }

	    public bool EnableCustomsControlledCheckbox
        {
            get { return _EnableCustomsControlledCheckbox; }
            set
            {
                _EnableCustomsControlledCheckbox = value;
                OnPropertyChanged("EnableCustomsControlledCheckbox");
            }
        }

        public bool AddingPackage
        {
            get { return _AddingPackage; }
            set {
                _AddingPackage = value;
                OnPropertyChanged("AddingPackage");
            }
        }

        /// <summary>
        /// Validates pkg, and when validation reports no errors adds a clone of it to
        /// Shipment.Packages and resets NewPackage. Returns the clone's UniqueID, or "" when
        /// validation fails or the integration cancels. Throws when pkg is null or has no UniqueID.
        /// </summary>
        public string AddPackage(GUIPackage pkg,bool save=false)
        {
            string return_id = "";
            AddingPackage = true;
            if (pkg == null || String.IsNullOrEmpty(pkg.UniqueID))
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + " cannot edit a NULL Package");
            }

            Package pkg_v = pkg as Package;
            // Content type defaults to NONE when there is no shipment or no service, and package
            // validation is run against it.
            var cm = CommodityDocuments.NONE;
            if (Shipment != null && Shipment.Service != null) cm = Shipment.Service.ContentType;
            var validation = _ShipmentValidation.Validate(pkg_v, cm);
            // Only messages of type Error block the add; warnings alone let the package through.
            if (validation != null && validation.Messages != null && validation.Messages.Count(k => k.Type == BusinessObjects.MessageType.Error) > 0)
            {
                _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, validation.FormattedMessages);
            }
            else
            {
                if (Shipment.Packages == null) Shipment.Packages = new ObservableCollection<GUIPackage>();
                // The clone is what gets stored, so the caller's package, often NewPackage itself,
                // stays separate from the shipment's list.
                GUIPackage clonedPackage = pkg.CloneObject();
                clonedPackage.NewPackage = false;
                if (clonedPackage.Box == null) clonedPackage.Box = new PELVAVIOBoxItem();
                // Box ID is copied from the source box on its own, with null becoming "".
                if (pkg != null && pkg.Box != null) clonedPackage.Box.ID = pkg.Box.ID ?? "";    //Set box ID Independent of weight & vol
                return_id = clonedPackage.UniqueID;
                bool isContinue = _LinkIntegration.FireBeforeEvent(clonedPackage, "PELVAVIO_BEFORE_ADD_PACKAGE_SCREEN");
                if (!isContinue)
                {
                    Log("Add package canceled by integration", Priority.High, TraceEventType.Critical, 0);
                    return "";
                }
                // With the new shipping service and save false, the add is queued on the
                // dispatcher and skipped if NewPackage is null by then; save true adds at once,
                // which SaveShipment needs before it saves.
                if (UseNewShippingService && !save)
                {
                    _Dispatcher.BeginInvoke((Action)(() => {
                        if (NewPackage != null)
                        {//if form wasnt closed early
                            Shipment.Packages.Add(clonedPackage);
                        }
                    }), null);
                }
                else Shipment.Packages.Add(clonedPackage);
                _LinkIntegration.FireAfterEvent(clonedPackage, "PELVAVIO_AFTER_ADD_PACKAGE_SCREEN");
                // A fresh NewPackage with no box takes the next index and has focus set on its
                // quantity field.
                NewPackage = new GUIPackage();
                NewPackage.Box = null;
                NewPackage.NewPackage = true;
                NewPackage.Index = Shipment.Packages.Count;
                NewPackage.QtyFocus = true;
                AddingPackage = false;
            }
            // Runs on every path past the null check, including failed validation, so indexes stay
            // in step with the list.
            UpdatePackageIndex();
            return return_id;
        }

        private void UpdatePackageIndex()
        {
            // Packages are numbered from zero in list order, and NewPackage takes the count: with
            // three packages they get 0, 1 and 2 and NewPackage gets 3.
            int i = 0;
            if (Shipment != null && Shipment.Packages != null)
            {
                foreach (GUIPackage packg in Shipment.Packages)
                {
                    packg.Index = i;
                    i++;
                }
            }
            if (NewPackage != null && Shipment != null && Shipment.Packages != null)
            {
                NewPackage.Index = Shipment.Packages.Count;
            }
        }

        /// <summary>
        /// Builds a commodities view model from the container, fills it with this form's shipment
        /// ID, document flags, currency and content settings, gives it pkg, and publishes it to
        /// open as a popup.
        /// </summary>
        private void EditCommodity(GUIPackage pkg)
        {
            if (pkg == null || String.IsNullOrEmpty(pkg.UniqueID))
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + " cannot edit a NULL Package");
            }
            CommoditiesViewModel f = _Container.Resolve<CommoditiesViewModel>();
            f.ShipScreenUniqueID = this.UniqueShippingID;
            f.CertificateOfOrigin = _CertificateOfOrigin;
            f.ExportDeclaration = _ExportDeclaration;
            f.TDocMRN = _TDocMRN;
            f.Currency = Shipment.InvoiceValue.Currency;
            f.CurrencyTypes = CurrencyTypes;
            // Hazmat is set only when special services and their HazMat entry both exist;
            // otherwise the popup keeps its own value.
            if (Shipment.SpecialServices != null && Shipment.SpecialServices.HazMat != null)
                f.Haz = Shipment.SpecialServices.HazMat.Enabled;
            if (Shipment != null && Shipment.Service != null) f.ShipmentContentType = Shipment.Service.ContentType;
            if (Shipment != null) f.CustomsControlled = Shipment.CustomsControlled;
            f.SetPackage(pkg);
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(f);
        }

        public void AddNewPackage(bool save = false)
        {
            if (NewPackage != null)
            {
                // A pending package is added only with a packaging description other than "" and a
                // non-null total volume or weight; otherwise it is left as is.
                if ((NewPackage.PackagingDescription != "") && (NewPackage.TotalVolume != null || NewPackage.TotalWeight != null))
                    AddPackage(NewPackage,save);
            }
        }

        /// <summary>
        /// Saves the current shipment in the background and clears the form when the save succeeds.
        /// </summary>
        private void SaveShipment()
        {
            bool canClear = true;
            // Adds any pending package synchronously first, so it is part of the shipment being
            // saved.
            AddNewPackage(true);
            var savingShipment = PELVAVIOShipment;
            // Status is forced back to Saved before saving, whatever it was before.
            savingShipment.Status = ShipmentStatus.Saved; //Manual force back as if just opening shipment
            var shipmentToSave = new BusinessObjects.Shipment();
            System.Exception exOutput = null;
            var user = _Container.Resolve<IUser>();
            if (user != null)
            {
                if (user.IsAuthenticated)
                {
                    // The user name is stamped only when a user resolves and is authenticated.
                    savingShipment.UserName = user.UserName;
                }
            }
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    if (Consolidate)
                    {
                        // With consolidation on, CheckConsolidation works on a clone and may
                        // return another shipment, whose database ID is compared with this one's
                        // further down.
                        shipmentToSave = CheckConsolidation(PELVAVIOShipment.CloneObject(), false).GetAwaiter().GetResult();
                    }
                    else
                    {
                        shipmentToSave = savingShipment;
                    }
                    var updatedToDBOutput = new DatabaseMessage<string>();
                    OpenStatus(PriraVik.Languages.Resources.Resources.Saving, PriraVik.Languages.Resources.Resources.SavingShipment,savingShipment.UniqueID);
                    bool isContinue = _LinkIntegration.FireBeforeEvent(shipmentToSave, "PELVAVIO_BEFORE_SAVE_SHIPMENT");
                    // Cancellation, a duplicate consignment number or success all leave exOutput
                    // null, so the continuation takes its success branch; canClear false is what
                    // stops the form being cleared.
                    if (!isContinue)
                    {
                        Log("Save shipment canceled by integration", Priority.High, TraceEventType.Critical, 0);
                        canClear = false;
                        return;
                    }
                    // Only shipments not yet in the database are checked for a duplicate
                    // consignment number.
                    if (savingShipment.DatabaseID == null)
                    {
                        var check = _ShipmentValidation.ValidateDuplicateConsignmentNumber(shipmentToSave);
                        if (check != null && check.Messages.Count(k => k.Type == BusinessObjects.MessageType.Error) > 0)
                            {
                                EnableDisableShipButtons(true);
                                _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, check.FormattedMessages);
                                canClear = false;
                                return;
                            }
                    }
                    var validation = _ShipmentValidation.Validate(shipmentToSave);
                    // Validation messages do not stop the save; they are stored as formatted text
                    // on the shipment's ValidationError.
                    if (validation.Messages.Count > 0)
                    {
                        shipmentToSave.ValidationError = validation.FormattedMessages;
                    }
                    // Different IDs mean the shipment is consolidated into another record: this
                    // shipment's packages are appended to it, Exported becomes ManuallyExported,
                    // invoice value and insurance are copied over, and that record is updated.
                    if (shipmentToSave.DatabaseID != savingShipment.DatabaseID)
                    {//shipmentToSave is different!
                        foreach (Package pkg in savingShipment.Packages)
                        {
                            shipmentToSave.Packages.Add(pkg);
                        }
                        if(shipmentToSave.Status == ShipmentStatus.Exported) shipmentToSave.Status = ShipmentStatus.ManuallyExported;
                        shipmentToSave.InvoiceValue=savingShipment.InvoiceValue;
                        shipmentToSave.SpecialServices.Insurance = savingShipment.SpecialServices.Insurance;
                        updatedToDBOutput = _PELVAVIOShippingProvider.UpdateAsync(shipmentToSave.DatabaseID.Value, shipmentToSave).
                            GetAwaiter().GetResult();
                        // A failed database result becomes an exception carrying DetailedError,
                        // which the catch stores for the continuation to report.
                        if (!updatedToDBOutput.Status) throw new Exception(updatedToDBOutput.DetailedError);
                    }
                    else
                    {//shipmentToSave is the same, can just update
                        // Same record: an existing database ID updates it, and none inserts it
                        // under this user and group.
                        if (savingShipment.DatabaseID != null)
                        {
                            updatedToDBOutput = _PELVAVIOShippingProvider.UpdateAsync(savingShipment.DatabaseID.Value, savingShipment).
                                GetAwaiter().GetResult();
                        }
                        else
                        {
                            updatedToDBOutput = _PELVAVIOShippingProvider.InsertAsync(savingShipment, this.UserID, this.GroupID).GetAwaiter().GetResult();
                        }
                        if (!updatedToDBOutput.Status) throw new Exception(updatedToDBOutput.DetailedError);
                        _LinkIntegration.FireAfterEvent(savingShipment, "PELVAVIO_AFTER_SAVE_SHIPMENT");
                    }
                } catch (Exception ex)
                {
                    exOutput = ex;
                }
            }
            ).ContinueWith(antecedent3 => {
                // The status opened under the shipment's UniqueID is closed first, on every path.
                CloseStatus(savingShipment.UniqueID);
                if (exOutput!=null)
                {
                    string ErrorMethodName = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(ErrorMethodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Critical);
                    _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, exOutput.Message);
                } else {
                    _Dispatcher.BeginInvoke((Action)(() =>
                    {
                        // Clearing is queued on the dispatcher, and runs only when no cancel or
                        // duplicate check stopped the save.
                        if (canClear) Clear(true, true);
                    }), null);
                }
                // Ship buttons are re-enabled on every path, after a failure as well as after a
                // save.
                EnableDisableShipButtons(true);
            }
            ,TaskContinuationOptions.OnlyOnRanToCompletion            
            );
        }
        #region GROUP SHIPMENT
        /// <summary>
        /// A non-null selection copies the receiver's ID and company into the second recipient
        /// fields with _LoadingShipment raised only around those two assignments, then writes the
        /// company to Shipment.Recipient; null just clears the selection.
        /// </summary>
        public Address SelectedGroupReceiver
        {
            get { return _SelectedGroupReceiver; }
            set 
            {
                _SelectedGroupReceiver = value;
                if (value != null)
                {
                    _LoadingShipment = true;
                    RecipientID2 = value.ID;
                    RecipientCompany2 = value.CompanyName;
                    _LoadingShipment = false;
                    Shipment.Recipient.CompanyName = value.CompanyName;
                }
                OnPropertyChanged("SelectedGroupReceiver");
            }
        }

        public GroupShipSortType GroupSortType
        {
            get { return _GroupSortType; }
            set
            {
                _GroupSortType = value;
                OnPropertyChanged("GroupSortType");
            }
        }

        public List<string> GroupShipmentErrors
        {
            get { return _GroupShipmentErrors; }
            set
            {
                _GroupShipmentErrors = value;
                OnPropertyChanged("GroupShipmentErrors");
            }
        }

        /// <summary>
        /// Batch prints held shipments on a BackgroundWorker; the call is ignored in template view,
        /// and _IsBatchPrintFromHold stays true until the worker completes.
        /// </summary>
        private void BatchPrintFromHold(PELVAVIOBatchPrintFromHoldPayload payload)
        {
            if (_TemplateView) return;
            _IsBatchPrintFromHold = true;
            LogPerformance("START BatchPrintFromHold");
            // Errors are reset per run, so the summary shows only errors from this batch.
            GroupShipmentErrors = new List<string>();
            try
            {
                var worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += (s, args) =>
                {
                    // The async batch is waited on inside DoWork; if it throws, Clear and the
                    // notification reset are skipped and the exception reaches RunWorkerCompleted
                    // as args.Error.
                    BatchPrintFromHoldAsync(payload).GetAwaiter().GetResult();
                    Clear(true, true);
                    UpdateNotificationArea("", "");
                };
                worker.RunWorkerCompleted += (s, args) =>
                {
                    if (args.Error != null)
                    {
                        _Logger.Log("BatchPrintFromHold" + Environment.NewLine + args.Error.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Critical);
                        _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, args.Error.Message);
                    }
                    // Collected group errors are joined with no separator into one message, shown
                    // after any worker error.
                    if (GroupShipmentErrors.Count > 0)
                    {
                        String msg = "";
                        foreach (string message in GroupShipmentErrors)
                        {
                            msg += message;
                        }
                        _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, msg);
                    }
                    _IsBatchPrintFromHold = false;
                    LogPerformance("END BatchPrintFromHold");
                    // The completion event is published on every run, including runs that ended in
                    // errors.
                    _EventAggregator.GetEvent<BatchPrintFromHoldProcessingCompleteEvent>().Publish("Done");  //For tab changing after batch prints                    
                };
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // This catch only sees errors raised while setting up or starting the worker,
                // since errors thrown inside DoWork arrive as args.Error.
                string ErrorMethodName = MethodBase.GetCurrentMethod().Name;
                _Logger.Log(ErrorMethodName + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Critical);
                _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, ex.Message);
            }
        }
        #endregion
    }
}
