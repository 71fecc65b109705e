/*
 * Part of the main view model that converts the GUI shipment to and from the business shipment,
 * decides which shipping documents a shipment requests, and exposes the package, clear, EDI and
 * export commands. It also builds the service, special-service, hazardous and delivery-time lists
 * the user chooses from. The PELVAVIOShipment getter is the single conversion point that the EDI,
 * export and system-ID code read from. When _AvailableService is set, the lists are narrowed by
 * availability requests and blocked entries are removed; without it, the full enum or provider
 * lists are published. The machine's system ID is fetched on a background task and then written
 * into the shipment.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.ServiceAvailability.Models;
using PELVAVIO.Shipping.ServiceAvailability.Services;

using SpecialServiceTypes = PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes;
using PaymentTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes;
using RequestedDocuments = PELVAVIO.Shipping.BusinessObjects.RequestedDocuments;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
    {
        #region Methods
        /// <summary>
        /// Each read converts the current GUI model again, and a write converts back and refreshes
        /// the cached sender and recipient IDs and company names.
        /// </summary>
        public BusinessObjects.Shipment PELVAVIOShipment
        {
            get
            {
                // A null GUI model is first replaced with a new empty one and assigned to
                // Shipment, so a read has a side effect but never converts null.
                if (Shipment == null) Shipment = new Models.Shipment();
                BusinessObjects.Shipment pelvaVioShipment = (BusinessObjects.Shipment)ShipmentConverter.ConvertTo(Shipment, typeof(BusinessObjects.Shipment));
                // Sections that are enabled but empty are switched off on the converted object
                // only, so later code treats them as absent; for example, an enabled pickup with
                // no fields filled ends with Enabled false, and SetDocumentTypes then takes the
                // origin from the sender.
                if (pelvaVioShipment.Pickup != null && pelvaVioShipment.Pickup.Enabled && pelvaVioShipment.Pickup.IsEmpty) pelvaVioShipment.Pickup.Enabled = false;
                if (pelvaVioShipment.Receiver != null && pelvaVioShipment.Receiver.Enabled && pelvaVioShipment.Receiver.IsEmpty) pelvaVioShipment.Receiver.Enabled = false;
                if (pelvaVioShipment.Delivery != null && pelvaVioShipment.Delivery.Enabled && pelvaVioShipment.Delivery.IsEmpty) pelvaVioShipment.Delivery.Enabled = false;
                return pelvaVioShipment;
            }
            set
            {
                // A null value yields an empty model, so the lines below can dereference Sender
                // and Recipient.
                Models.Shipment t = new Models.Shipment();
                if (value != null)
                {
                    t = (Models.Shipment)ShipmentConverter.ConvertFrom(value);
                }
                // The backing fields are assigned directly and each change is raised by name, so
                // the matching property setters and any logic in them do not run here.
                Shipment = t.CloneObject();
                _RecipientID = t.Recipient.ID;
                OnPropertyChanged("RecipientID");
                _SenderID = t.Sender.ID;
                OnPropertyChanged("SenderID");
                _SenderCompany = t.Sender.CompanyName;
                OnPropertyChanged("SenderCompany");
                _RecipientCompany = t.Recipient.CompanyName;
                OnPropertyChanged("RecipientCompany");
                List<string> eucountries = new List<string>();
                if (!string.IsNullOrEmpty(Shipment.Sender.Country)) eucountries.Add(Shipment.Sender.Country);
                if (!string.IsNullOrEmpty(Shipment.Recipient.Country)) eucountries.Add(Shipment.Recipient.Country);
            }
        }
        /// <summary>
        /// Requires Service, Sender and Receiver on the passed shipment. Profile documents are
        /// applied first, so the rules below take precedence over them for the flags they set.
        /// Truck transport means a manifest only. Otherwise the origin and destination countries
        /// are compared with _EUCountries: if both are listed and the shipment is not customs
        /// controlled, only the manifest is forced on and the invoice and note keep their earlier
        /// values; if not, all three are forced on. When _EUCountries is null, nothing beyond the
        /// profile is changed.
        /// </summary>
        public void SetDocumentTypes(ref BusinessObjects.Shipment pelvavio)
        {
            if (pelvavio.Documents == null) pelvavio.Documents = new RequestedDocuments();
            ApplyProfileDocuments();
            if (pelvavio.Service.ContentType == CommodityDocuments.TruckTransportDocument)
            {
                pelvavio.Documents.ShipmentManifest = true;
                pelvavio.Documents.OutboundCommericalInvoice = false;
                pelvavio.Documents.OutboundConsignmentNote = false;
            }
            else
            {
                string sender = pelvavio.Sender.Country;
                // An enabled pickup address replaces the sender as the origin country.
                if (pelvavio.Pickup != null && pelvavio.Pickup.Enabled) sender = pelvavio.Pickup.Country;
                // An enabled delivery address replaces the receiver as the destination country.
                string rec = pelvavio.Receiver.Country;
                if (pelvavio.Delivery != null && pelvavio.Delivery.Enabled) rec = pelvavio.Delivery.Country;
                if (_EUCountries != null)
                {
                    // Membership is tested by matching Code against each listed country. For
                    // example, origin and destination both in the list with CustomsControlled
                    // false gives the manifest-only branch.
                    if (_EUCountries.Countries.Count(k => k.Code == sender) > 0 && _EUCountries.Countries.Count(k => k.Code == rec) > 0 && !pelvavio.CustomsControlled)
                    {
                        pelvavio.Documents.ShipmentManifest = true;
                    }
                    else
                    {
                        pelvavio.Documents.ShipmentManifest = true;
                        pelvavio.Documents.OutboundCommericalInvoice = true;
                        pelvavio.Documents.OutboundConsignmentNote = true;
                    }
                }
            }
        }
        /// <summary>
        /// Created once and then reused; CanExecute always returns true. A GUIPackage parameter is
        /// added directly, and a string is treated as a UniqueID that must match NewPackage.
        /// </summary>
        public ICommand AddPackageCommand
        {
            get
            {
                if (_AddPackageCommand == null)
                {
                    _AddPackageCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is GUIPackage)
                            {
                                GUIPackage pkg = (GUIPackage)param;
                                AddPackage(pkg);
                            }
                            else if (param != null && param is string)
                            {
                                string id = param as string;
                                // A string that does not match NewPackage's UniqueID does nothing
                                // and raises no error.
                                if (NewPackage != null && NewPackage.UniqueID == id)
                                {
                                    AddPackage(NewPackage);
                                }
                            }
                            else
                            {
                                // Reached for null or for any parameter that is neither a package
                                // nor a string.
                                throw new Exception(MethodBase.GetCurrentMethod().Name + " Param is either NULL or not a Package");
                            }
                        },
                        param => true
                        );
                }
                return _AddPackageCommand;
            }
        }
        /// <summary>
        /// Package indexes are refreshed before anything else. A string parameter is a UniqueID
        /// looked up in Shipment.Packages; a string with Packages null falls through to the
        /// exception below.
        /// </summary>
        public ICommand EditCommoditiesCommand
        {
            get
            {
                if (_EditCommoditiesCommand == null)
                {
                    _EditCommoditiesCommand = new RelayCommand(
                        param =>
                        {
                            UpdatePackageIndex();
                            if (param != null && param is GUIPackage)
                            {
                                GUIPackage pkg = param as GUIPackage;
                                EditCommodity(pkg);
                            }
                            else if (param != null && param is string && Shipment.Packages != null)
                            {
                                string id = param as string;
                                if (NewPackage != null)
                                {
                                    // A NewPackage with a description and a weight or volume is
                                    // added first, and its returned ID replaces the parameter, so
                                    // the editor opens the package just added. For example,
                                    // description "Box" with TotalWeight 2 gets added and then
                                    // edited.
                                    if (NewPackage.PackagingDescription != "" && (NewPackage.TotalVolume.HasValue || NewPackage.TotalWeight.HasValue)) id = AddPackage(NewPackage);
                                }
                                if (Shipment.Packages != null)
                                {
                                    // An ID with no matching package leaves the command without
                                    // effect.
                                    if (Shipment.Packages.Count(k => k.UniqueID == id) > 0)
                                    {
                                        GUIPackage pkg = Shipment.Packages.First(k => k.UniqueID == id);
                                        EditCommodity(pkg);
                                    }
                                }
                            }
                            else
                            {
                                throw new Exception(MethodBase.GetCurrentMethod().Name + " Param is either NULL or not a Package");
                            }
                        },
                        param => true
                        );
                }
                return _EditCommoditiesCommand;
            }
        }
        /// <summary>
        /// Created once; every execution calls Clear with no checks.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            Clear();
                        },
                        param => true
                        );
                }
                return _ClearCommand;
            }
        }

        public string SystemID
        {
            get { return _SystemID; }
            set
            {
                _SystemID = value;
                OnPropertyChanged("SystemID");
            }
        }
        /// <summary>
        /// The machine ID lookup runs on the thread pool and blocks that worker with GetResult.
        /// Exceptions are caught inside the task, so the task still ran to completion and the
        /// OnlyOnRanToCompletion continuation always runs. On failure, result keeps its freshly
        /// constructed value and that Result is still written.
        /// </summary>
        private void SetSystemID()
        {
            Exception exOutput = null;
            DatabaseMessage<string> result = new DatabaseMessage<string>();
            Task.Run(() =>
            {
                try
                {
                    ITNTUniqueMachineIDProvider _SystemIDProvider = _Container.Resolve<ITNTUniqueMachineIDProvider>();
                    result = _SystemIDProvider.GetAsync(Environment.MachineName).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }).ContinueWith((antecedent) =>
            {
                if (exOutput != null)
                {
                    string m = MethodBase.GetCurrentMethod().Name;
                    // Failures are only logged at low priority as information and are never shown
                    // to the user.
                    _Logger.Log(m + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 0, TraceEventType.Information);
                }
                Shipment.SystemID = result.Result;
                // This also writes to the object returned by the PELVAVIOShipment getter, which
                // triggers a fresh conversion of the GUI model.
                PELVAVIOShipment.SystemID = result.Result;
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }
        /// <summary>
        /// Uses the same background lookup as SetSystemID but shows the result instead of storing
        /// it; the message goes through _Dispatcher because the continuation is not on the UI
        /// thread.
        /// </summary>
        private void TestUniqueID()
        {
            Exception exOutput = null;
            DatabaseMessage<string> result = new DatabaseMessage<string>();
            Task.Run(() =>
            {
                try
                {
                    ITNTUniqueMachineIDProvider _SystemIDProvider = _Container.Resolve<ITNTUniqueMachineIDProvider>();
                    result = _SystemIDProvider.GetAsync(Environment.MachineName).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }).ContinueWith((antecedent) =>
            {
                _Dispatcher.BeginInvoke((Action)delegate ()
                {
                    // Shown even when the lookup failed, with whatever Result the initial message
                    // holds.
                    _Commands.DisplayMessage("Unique ID", result.Result);
                });
                if (exOutput != null)
                {
                    string m = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(m + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 0, TraceEventType.Information);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }
        /// <summary>
        /// Converts the GUI shipment and fills in missing defaults before validating, so validation
        /// sees a consignment number and a label type.
        /// </summary>
        public ICommand EDICommand
        {
            get
            {
                if (_EDICommand == null)
                {
                    _EDICommand = new RelayCommand(
                        param =>
                        {
                            BusinessObjects.Shipment t = PELVAVIOShipment;
                            if (string.IsNullOrEmpty(t.ConsignmentNumber))
                            {
                                // A fixed consignment number is supplied only when none is set.
                                t.ConsignmentNumber = "123456785";
                            }
                            if (t.LabelType == PELVAVIOLabelType.NONE)
                            {
                                // The special-cased sender account type gets barcode labels, and
                                // every other type gets the document label.
                                if (t.Service.EntityType == PELVAVIOAccountType.DHL)
                                    t.LabelType = PELVAVIOLabelType.RegularBarcode;
                                else
                                    t.LabelType = PELVAVIOLabelType.PELVAVIODocument;
                            }
                            // Any validation message blocks EDI generation; all messages are shown
                            // together as one formatted text.
                            ValidationResponse r = _ShipmentValidation.Validate(t);
                            if (r.Messages != null && r.Messages.Count > 0)
                            {
                                _Commands.DisplayMessage("Shipment Error", r.FormattedMessages);
                            }
                            else
                            {
                                IEDIProvider p = _Container.Resolve<IEDIProvider>();
                                string edi = p.GenerateEDI(t);
                                CreateTNTEDIFiles(edi, t);
                            }
                        },
                        param => true
                        );
                }
                return _EDICommand;
            }
        }
        /// <summary>
        /// Serializes the view model's Shipment property into an in-memory XML string through
        /// XmlSerializer.
        /// </summary>
        private string ShipmentXML(Models.Shipment t)
        {
            StringBuilder sb = new StringBuilder();
            using (StringWriter sww = new StringWriter(sb))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(Models.Shipment));
                serializer.Serialize(sww, Shipment);
            }

            string content = sb.ToString();
            return content;
        }
        /// <summary>
        /// Writes the EDI text to the TNTEDILogging folder under the settings path, using a file
        /// name the shipping provider derives from the sender's country, account number and
        /// converted account type. A folder that cannot be created raises a new exception without
        /// the inner one. The EDI write itself is not caught, so IO errors reach the command. The
        /// XML copy of the GUI model goes next to it with ".xml" appended, and failures there are
        /// only logged.
        /// </summary>
        private void CreateTNTEDIFiles(string edi, BusinessObjects.Shipment pelvavio)
        {
            string filePath = string.Empty;
            string path = Path.Combine(PriraVik.Client.Infrastructure.Paths.SettingsPath, "TNTEDILogging");
            string fn = _ShippingProvider.GetTNTEDIFileName(pelvavio.Sender.Country, pelvavio.Sender.AccountNumber, EnumHelpers.ConvertPELVAVIOAccountType(pelvavio.Sender.AccountType));
            try
            {
                // CreateDirectory does nothing if the folder already exists, so repeated runs are
                // fine.
                Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + " Unable to create TNTEDILogging directory");
            }
            filePath = Path.Combine(path, fn);
            // Any existing file with the same name is overwritten.
            File.WriteAllText(filePath, edi);
            try
            {
                filePath = Path.Combine(path, fn + ".xml");
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(Models.Shipment));
                using (var ms = new MemoryStream())
                {
                    // Serializing into memory first means a serialization error is raised before
                    // the target file is created or truncated.
                    serializer.Serialize(ms, Shipment);
                    using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
                    {
                        ms.WriteTo(fs);
                    }
                }
            }
            catch (Exception ex)
            {
                string s = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref s, ex);
                Log(s);
            }
        }
        /// <summary>
        /// Hands a freshly converted business shipment to the resolved object viewer; the GUI model
        /// is not passed.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(
                        param =>
                        {
                            BusinessObjects.Shipment t = PELVAVIOShipment;
                            IObjectViewer viewer = _Container.Resolve<IObjectViewer>();
                            viewer.ExportObject(t);
                        },
                        param => true
                        );
                }
                return _ExportCommand;
            }
        }
        public Dictionary<string, string> YesNo
        {
            get { return _YesNo; }
            set
            {
                _YesNo = value;
                OnPropertyChanged("YesNo");
            }
        }
        public List<CountryCurrency> CurrencyTypes
        {
            get { return _CurrencyTypes; }
            set
            {
                _CurrencyTypes = value;
                OnPropertyChanged("CurrencyTypes");
            }
        }
        public List<DeliverBySpecialServiceOptions> DeliveryTimes
        {
            get { return _DeliveryTimes; }
            set
            {
                _DeliveryTimes = value;
                OnPropertyChanged("DeliveryTimes");
            }
        }
        /// <summary>
        /// Distinct collapses enum members that share one numeric value, which Enum.GetValues would
        /// otherwise list more than once.
        /// </summary>
        private List<SpecialServiceTypes> AllowedSpecialServiceTypes()
        {
            List<SpecialServiceTypes> sst = new List<SpecialServiceTypes>();
            foreach (var val in Enum.GetValues(typeof(SpecialServiceTypes)).Cast<SpecialServiceTypes>().Distinct())
                sst.Add((SpecialServiceTypes)val);
            return sst;
        }
        /// <summary>
        /// Fills the lookup lists from complete enums before any availability narrowing.
        /// DeliveryTimes and HazTypes are derived from the full special-service list. One exception
        /// stops every later assignment in the sequence, such as YesNo, and is only logged.
        /// </summary>
        private void LoadTranslatedEnums()
        {
            try
            {
                List<SpecialServiceTypes> l = AllowedSpecialServiceTypes();
                DeliveryTimes = GetTimes(l);
                PaymentTypes = GetAllowedEnumList(typeof(PaymentTypes));
                DocumentOrCommodity = GetAllowedEnumList(typeof(CommodityDocuments));
                List<LithiumBatteryCategories> lbc = new List<LithiumBatteryCategories>();
                foreach (var val in Enum.GetValues(typeof(LithiumBatteryCategories)))
                {
                    lbc.Add((LithiumBatteryCategories)val);
                }
                LithiumBatteryTypes = lbc;
                PopulateServiceTypes();
                CustomsControlled = GetAllowedEnumList(typeof(CustomsControlled));
                LoadCurrencies();
                HazTypes = GetHaz(l);
                // The keys are "", "True" and "False", as produced by bool.ToString, so a bound
                // selection can be parsed back with bool.Parse unless it is the empty "please
                // select" entry.
                YesNo = new Dictionary<string, string>();
                YesNo.Add("", Resources.PleaseSelect);
                YesNo.Add(true.ToString(), Resources.Yes);
                YesNo.Add(false.ToString(), Resources.No);
            }
            catch (Exception ex)
            {
                string s = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref s, ex);
                Log(s);
            }
        }
        /// <summary>
        /// Lists every value of T, including any repeated aliases, because no Distinct is applied
        /// here.
        /// </summary>
        private List<T> GetEnums<T>()
        {
            List<T> sst = new List<T>();
            foreach (var val in Enum.GetValues(typeof(T)))
            {
                sst.Add((T)val);
            }
            return sst;
        }
        /// <summary>
        /// Returns at once without a Shipment or Service. With _AvailableService, the offered
        /// special services minus the blocked ones form the allowed list, and the hazardous and
        /// delivery-time lists are derived from it. Without it, all enum members are allowed. The
        /// results are then published to the bound properties.
        /// </summary>
        private void PopulateSpecialServices(AvailabilityRequest request = null)
        {
            if (Shipment == null || Shipment.Service == null) return;
            List<HazardousSpecialServiceTypes> hstl = new List<HazardousSpecialServiceTypes>();
            List<DeliverBySpecialServiceOptions> dstl = new List<DeliverBySpecialServiceOptions>();
            List<SpecialServiceTypes> sstl = GetEnums<SpecialServiceTypes>();
            if (_AvailableService != null)
            {
                AvailabilityRequest rqnew = new AvailabilityRequest();
                // An explicit request takes precedence over the shipment's own availability
                // request.
                if (request != null) rqnew = request;
                else if (Shipment != null) rqnew = Shipment.AvailabilityRequest;
                List<SpecialServiceTypes> bssl = _AvailableService.GetBlockedSpecialServiceTypes(rqnew);
                List<BaseENUM<SpecialServiceTypes>> ssl = _AvailableService.GetSpecialServices(rqnew);
                // The full enum list from above is discarded, so only services the availability
                // service returns can appear.
                sstl = new List<SpecialServiceTypes>(); ;
                foreach (BaseENUM<SpecialServiceTypes> e in ssl)
                {
                    SpecialServiceTypes sst = e.Value;
                    if (!bssl.Contains(sst))
                    {
                        sstl.Add(sst);
                    }
                }
                hstl = GetHaz(sstl);
                dstl = GetTimes(sstl);
                // When dry ice is no longer offered but HazMat exists, dry ice is disabled and the
                // edit command is run for it so dependent state follows.
                if (Shipment != null && Shipment.SpecialServices != null && Shipment.SpecialServices.HazMat != null && !sstl.Contains(SpecialServiceTypes.DryIceHazardous))
                {
                    Shipment.SpecialServices.HazMat.DryIce.Enabled = false;
                    EditSpecialServiceCommand.Execute(SpecialServiceTypes.DryIceHazardous);
                }
                if (Shipment != null && Shipment.SpecialServices != null && Shipment.SpecialServices.DeliveryTime != null && Shipment.SpecialServices.DeliveryTime.Enabled)
                {
                    // Raises a change named "Enabled" on this view model while a delivery time is
                    // enabled.
                    OnPropertyChanged("Enabled");
                }
                // An enabled RalriNia group shipment removes RalriNia from the list of services the
                // user can pick.
                if (Shipment != null && Shipment.SpecialServices != null && Shipment.GroupShipment.RalriNia.Enabled && sstl.Contains(SpecialServiceTypes.RalriNia))
                {
                    sstl.Remove(SpecialServiceTypes.RalriNia);
                }
            }
            // Lets the HazMat object raise its own change notifications after the lists changed.
            if (Shipment != null && Shipment.SpecialServices != null && Shipment.SpecialServices.HazMat != null) Shipment.SpecialServices.HazMat.PropertyNotification();
            AllowedSpecialServices = sstl;
            // With the availability service, the lists computed above are used; otherwise they are
            // rebuilt from the full enum list.
            DeliveryTimes = _AvailableService != null ? dstl : GetTimes(sstl);
            HazTypes = _AvailableService != null ? hstl : GetHaz(sstl);
            // The hazardous section is visible only when at least one hazardous type remains.
            HazMatVisible = HazTypes != null && HazTypes.Count > 0;
        }
        /// <summary>
        /// Matches enums by member name: a HazardousSpecialServiceTypes value is kept only if a
        /// SpecialServiceTypes member of the same name exists and is in l. For example, if l holds
        /// a member named X and the hazardous enum also has X, X is kept, and hazardous members
        /// with no namesake are always dropped.
        /// </summary>
        private List<HazardousSpecialServiceTypes> GetHaz(List<SpecialServiceTypes> l)
        {
            List<HazardousSpecialServiceTypes> hstl = new List<HazardousSpecialServiceTypes>();
            foreach (var val in Enum.GetValues(typeof(HazardousSpecialServiceTypes)))
            {
                string s = val.ToString();
                SpecialServiceTypes sst = 0;
                if (Enum.TryParse(val.ToString(), out sst))
                {
                    if (l.Contains(sst))
                    {
                        hstl.Add((HazardousSpecialServiceTypes)val);
                    }
                }
            }
            return hstl;
        }
        /// <summary>
        /// Uses the same name-matching rule as GetHaz, applied to DeliverBySpecialServiceOptions.
        /// </summary>
        private List<DeliverBySpecialServiceOptions> GetTimes(List<SpecialServiceTypes> l)
        {
            List<DeliverBySpecialServiceOptions> dstl = new List<DeliverBySpecialServiceOptions>();
            var vals = Enum.GetValues(typeof(DeliverBySpecialServiceOptions));
            foreach (var val in vals)
            {
                string s = val.ToString();
                SpecialServiceTypes sst = 0;
                if (Enum.TryParse(val.ToString(), out sst))
                {
                    if (l.Contains(sst))
                    {
                        dstl.Add((DeliverBySpecialServiceOptions)val);
                    }
                }
            }
            return dstl;
        }
        public List<SpecialServiceTypes> AllowedSpecialServices
        {
            get { return _AllowedSpecialServices; }
            set
            {
                _AllowedSpecialServices = value;
                OnPropertyChanged("AllowedSpecialServices");
            }
        }
        private bool _HazMatVisible;
        public bool HazMatVisible
        {
            get { return _HazMatVisible; }
            set
            {
                _HazMatVisible = value;
                OnPropertyChanged("HazMatVisible");
            }
        }
        /// <summary>
        /// Resolves the provider from the container on every read and returns the service type of
        /// each allowed entry in provider order.
        /// </summary>
        private List<PELVAVIOServiceType> FullServiceList
        {
            get
            {
                List<PELVAVIOServiceType> returnValue = new List<PELVAVIOServiceType>();
                IAllowedServiceTypes _ServiceTypesProvider = _Container.Resolve<IAllowedServiceTypes>();
                foreach (var val in _ServiceTypesProvider.AllowedTypes)
                {
                    returnValue.Add(val.ServiceType);
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Falls back to the full list when there is no availability service, in template view, or
        /// before any recipient exists (an empty recipient, or a group shipment with no receivers),
        /// except for the special-cased sender account type. Otherwise offered services whose
        /// ServiceCode appears in the blocked list are dropped. The result is passed through
        /// CloneObject, sorted by Description, stored in ServiceTypes and returned.
        /// </summary>
        private List<PELVAVIOServiceType> PopulateServiceTypes(AvailabilityRequest request = null)
        {
            List<PELVAVIOServiceType> returnValue = new List<PELVAVIOServiceType>();
            if (_AvailableService == null || TemplateView || (Shipment != null && ((!Shipment.GroupShipment.Enabled && Shipment.Recipient.IsEmpty) || (Shipment.GroupShipment.Enabled && Shipment.GroupShipment.ReceiverList.Count == 0)) && Shipment.Sender.AccountType != PELVAVIOAccountType.DHL))
            {
                returnValue = FullServiceList;
            }
            else
            {
                AvailabilityRequest rqnew = new AvailabilityRequest();
                if (request != null) rqnew = request;
                else if (Shipment != null)
                {
                    rqnew = Shipment.AvailabilityRequest;
                    if (Shipment.Sender.AccountType == PELVAVIOAccountType.DHL)
                    {
                        // Only the request built from the shipment gets its destination country
                        // code set to "GB"; an explicit request is used unchanged.
                        rqnew.Destination.CountryCode = "GB";
                    }
                }
                List<PELVAVIOServiceType> stl = _AvailableService.GetBlockedServiceTypes(rqnew);
                List<PELVAVIOServiceType> tsl = _AvailableService.GetServices(rqnew);
                returnValue = new List<PELVAVIOServiceType>();
                foreach (PELVAVIOServiceType t in tsl)
                {
                    // Blocking compares ServiceCode, so a blocked entry removes every offered type
                    // with the same code, even if the two are different objects.
                    if (stl.Count(kj => kj.ServiceCode == t.ServiceCode) < 1) returnValue.Add(t);
                }
            }
            List<PELVAVIOServiceType> result = new List<PELVAVIOServiceType>();
            foreach (PELVAVIOServiceType t in returnValue)
            {
                result.Add(t.CloneObject());
            }
            // Sorting happens after filtering, so the order depends only on Description and not on
            // the order of the provider or the availability service.
            result = result.OrderBy(k => k.Description).ToList();
            ServiceTypes = result;
            return result;
        }
        /// <summary>
        /// Delegates to EnumHelper.GetEnumList for the given enum type and returns its list
        /// unchanged.
        /// </summary>
        private List<EnumListItem> GetAllowedEnumList(Type t)
        {
            List<EnumListItem> returnValue = EnumHelper.GetEnumList(t);
            return returnValue;
        }
        #endregion
    }
}
