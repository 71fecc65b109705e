/*
 * Decides whether a shipment being processed should be merged into one already stored, and if so
 * returns the stored shipment updated with the new one's invoice totals and output settings.
 * CheckConsolidationAsync asks the database provider for candidate shipments sharing sender ID,
 * receiver, ship date and service description, then tests each candidate with
 * ValidateConsolidation. ValidateConsolidation compares status, addresses, payment, currency and
 * customs flags, and uses SpecialServicesEqual and ObjectIsEnabled to compare special-service
 * Enabled flags by reflection. A match can be confirmed by the user through a Yes/No dialog,
 * depending on configuration and the batch flag. Every dependency is resolved from the Unity
 * container in the constructor, and the two configuration properties query the container again on
 * each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;

using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;


using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.ViewModels;

using Microsoft.Practices.Prism.Events;
using Unity;


using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;
using Package = PELVAVIO.Shipping.BusinessObjects.Package;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// The container given to the constructor must resolve every interface listed in Resolve, since
    /// each is resolved eagerly there.
    /// </summary>
    public class ShipmentConsolidationService: IShipmentConsolidationService
    {
        /// <summary>
        /// All fields are set once by Resolve and are not reassigned afterwards.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private IApplicationCommands _Commands;
        private ILogger _Logger;

        private ITNTShipmentProcessLogging _ShippingProcessLogger;
        private ITNTShipmentValidation _ShipmentValidation;
        /// <summary>
        /// Source of the candidate shipments that CheckConsolidationAsync tests.
        /// </summary>
        private ITNTShippingProvider _PELVAVIOShippingDatabaseProvider;
        /// <summary>
        /// Key-value configuration store that both configuration properties read their flag values
        /// from.
        /// </summary>
        private ITNTConfigurationItems _Configuration;

        public const int GENERAL_TIME_OUT = 20000;


        /// <summary>
        /// Check Consolidation with Prompt
        /// </summary>
        /// <param name="pelvavio"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<Tuple<Boolean, Shipment>> CheckConsolidationAsync(Shipment pelvavio)
        {
            // Passes batch as false, so the confirmation dialog can appear when
            // ConsolidationPrompt is true.
            return await CheckConsolidationAsync(pelvavio, false);
        }

        /// <summary>
        /// Returns consolidation prompt configuration status 
        /// </summary>
        public Boolean ConsolidationPrompt
        {
            get
            {
                // Configuration items are resolved from the container on every read, so
                // registrations made after construction are seen here.
                var configs = _Container.ResolveAll<ITNTConfigurationItem>();
                if (configs != null && configs.Count() > 0)
                {
                    // A registered list that lacks this key makes config null, and the user is then
                    // prompted by default.
                    var config = configs.FirstOrDefault(x => x.Key == "PELVAVIO_20190710_Consolidation_Prompt");
                    // Prompting is the default: only a registered key whose stored value converts
                    // to false turns the prompt off.
                    return config == null || Convert.ToBoolean(_Configuration.GetValue(config.Key));
                }
                else return true;
            }  
        }


        /// <summary>
        /// Returns consolidation configuration status 
        /// </summary>
        public Boolean ConsolidationEnabled
        {
            get
            {
                var configs = _Container.ResolveAll<ITNTConfigurationItem>();
                var configItem = _Container.Resolve<ITNTConfigurationItem>();
                if (configs != null && configs.Count() > 0)
                {
                    // Unlike ConsolidationPrompt, the default here is off: no items, or no item
                    // with this key, gives false.
                    var config = configs.FirstOrDefault(x => x.Key == "PELVAVIO_20190710_Consolidation_Enabled");
                    return config != null && Convert.ToBoolean(_Configuration.GetValue(config.Key));
                }
                else return false;
            }
        }

        /// <summary>
        /// Check Consolidation
        /// </summary>
        /// <param name="pelvavio"></param>
        /// <param name="batch"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<Tuple<Boolean, Shipment>> CheckConsolidationAsync(Shipment pelvavio, Boolean batch)
        {
            // consolidate ends the search loop as true only when the loop broke on a match.
            Boolean consolidate = false;
            Exception exOutput = null;
            // Starts as Cancel, so any outcome other than an explicit Yes from the dialog counts
            // as a refusal.
            var status = DialogBoxStatus.Cancel;

            // Pre-initialised so the loop below still has an object to read when the provider call
            // throws.
            var getResult = new DatabaseMessage<List<Shipment>>();
            // Position of the chosen candidate in getResult.Result, read after the loop and only
            // when consolidate is true.
            int Index = 0;
            try
            {               
                // Only the receiver is cloned before the provider call; the other arguments are
                // plain values taken from the shipment.
                getResult = await _PELVAVIOShippingDatabaseProvider.GetConsolidateAsync(pelvavio.Sender.ID, pelvavio.Receiver.CloneObject(), pelvavio.ShipDate, pelvavio.Service.Description);
            }
            catch (Exception ex)
            {
                // The failure is kept and logged after the search rather than rethrown, so the
                // method falls through to returning the shipment unconsolidated.
                exOutput = ex;
            }

            // A missing result list is treated as empty. Example: candidates A (invalid), B
            // (valid, consignment X), C (valid, consignment Y) and a new consignment Y: A and B
            // each leave consolidate false, then C matches and Index becomes 2.
            foreach (Shipment s in getResult.Result ?? new List<Shipment>())
            {

                // Each candidate overwrites consolidate, so a failed check on a later candidate
                // clears an earlier success that was not followed by a break.
                consolidate = ValidateConsolidation(pelvavio.CloneObject(), s.CloneObject());
                
                if (consolidate)
                {
                    // With a consignment number, a valid candidate is accepted only if its
                    // consignment number matches; otherwise the first valid candidate wins.
                    if (!String.IsNullOrEmpty(pelvavio.ConsignmentNumber))
                    {
                        if (pelvavio.ConsignmentNumber == s.ConsignmentNumber)
                        {
                            consolidate = true;
                            Index = getResult.Result.IndexOf(s);
                            break;
                        }
                        else
                        {
                            consolidate = false;
                        }
                    } 
                    else
                    {
                        Index = getResult.Result.IndexOf(s);
                        break;
                    }
                }
            }

            if (exOutput != null)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Highest, 0, TraceEventType.Error);
            }

            // Short-circuiting means Result[Index] is read only after a match. The DatabaseID test
            // stops a shipment that is already stored from consolidating with its own record.
            if (consolidate && pelvavio.DatabaseID != getResult.Result[Index].DatabaseID)
            {
                // Batch calls and a disabled prompt both keep the match without asking the user.
                if (ConsolidationPrompt && !batch)
                {
                    // The dialog runs on a worker task and the continuation runs only if that task
                    // completed. Only an explicit Yes keeps consolidate, so No, Cancel, or a dialog
                    // that threw, clears it.
                    await
                    System.Threading.Tasks.Task.Run(() =>
                        {
                            try
                            {
                                // The dialog service is resolved per call rather than held in a
                                // field.
                                var dialog = _Container.Resolve<DialogBoxService>();
                                var confirm = new DialogBox
                                {
                                    Title = Resources.ClickYesToConfirm,
                                    Message = Resources.DoYouWishToConsolidate + "?"
                                };
                                // Only Yes and No are offered, so status becomes Yes only if the
                                // user confirms.
                                confirm.Buttons = new DisplayedMessageButtons();
                                confirm.Buttons.Yes = true;
                                confirm.Buttons.No = true;
                                // status and exOutput are captured variables written on the worker
                                // task and read by the continuation.
                                status = dialog.Show(confirm);
                            }
                            catch (Exception ex)
                            {
                                exOutput = ex;
                            }

                        })
                    .ContinueWith(antecedent =>
                    {
                        if (status != DialogBoxStatus.Yes)
                            consolidate = false;
                        if (exOutput != null)
                        {
                            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.Highest, 0, TraceEventType.Error);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }

            }
            else
            {
                // Reached when nothing matched or the match is the same database record, so no
                // consolidation takes place.
                consolidate = false;
            }


            if (consolidate)
            {
                // The stored candidate itself is modified and returned, not a copy of it.
                Shipment pelvavioRetVal = getResult.Result[Index];
                // Invoice figures are merged only when the new shipment carries a positive invoice
                // subtotal.
                if (pelvavio.CommercialInvoice.InvoiceSubtotal.Amount > 0)
                {
                    //check if the non consolidated shipment had commecial invioce to continue processing the same way 
                    //if it was with commercial invoce then retVal should have it also 
                    decimal totalCustomsValue = default(Decimal);
                    // Sums the customs value of every article in every package of the stored
                    // shipment.
                    foreach (Package pkg in pelvavioRetVal.Packages)
                    {
                        foreach (PELVAVIOArticle item in pkg.Articles)
                        {
                            totalCustomsValue += item.CustomsValue.Amount;
                        }
                    }
                    // Example: stored articles 40 and 60, new TotalCustomsValue 50 and discount 10
                    // give a subtotal of 100 + 50 - 10 = 140.
                    pelvavioRetVal.CommercialInvoice.InvoiceSubtotal.Amount = (totalCustomsValue + pelvavio.TotalCustomsValue) - pelvavio.CommercialInvoice.Discount.Amount ;
                    // The discount and charges are taken from the new shipment and replace the
                    // stored values; they are not added to them.
                    pelvavioRetVal.CommercialInvoice.Discount.Amount = pelvavio.CommercialInvoice.Discount.Amount;
                    pelvavioRetVal.CommercialInvoice.FreightCharges = pelvavio.CommercialInvoice.FreightCharges;
                    pelvavioRetVal.CommercialInvoice.InsuranceCharges = pelvavio.CommercialInvoice.InsuranceCharges;
                    pelvavioRetVal.CommercialInvoice.OtherCharges = pelvavio.CommercialInvoice.OtherCharges;                    
                }
                // Printers and documents are taken through CloneObject, while ExtendedItems is
                // assigned as it is.
                pelvavioRetVal.Printers = pelvavio.Printers.CloneObject();
                pelvavioRetVal.ExtendedItems = pelvavio.ExtendedItems;
                pelvavioRetVal.Documents = pelvavio.Documents.CloneObject();

                return new Tuple<bool, Shipment>(consolidate, pelvavioRetVal);
            }
            else
            {
                // On any non-consolidation path the caller gets false and its own shipment object
                // back.
                return new Tuple<bool, Shipment>(false, pelvavio);
            }
        }


        /// <summary>
        /// Validate Consolidation
        /// </summary>
        /// <param name="currentShipment"></param>
        /// <param name="existingShipment"></param>
        /// <returns></returns>
        internal static Boolean ValidateConsolidation(Shipment currentShipment, Shipment existingShipment)
        {
            // Only stored shipments in one of these three statuses can receive more packages.
            if (existingShipment.Status != ShipmentStatus.PendingDocumentUpload && existingShipment.Status != ShipmentStatus.Other && existingShipment.Status != ShipmentStatus.Printed)
                return false;
            
            // Text fields are compared after trimming and upper-casing, so " acme " and "ACME"
            // count as equal.
            if (currentShipment.Sender.AccountNumber.Trim().ToUpper() != existingShipment.Sender.AccountNumber.Trim().ToUpper())
                return false;
            
            if (currentShipment.Sender.Address1.Trim().ToUpper() != existingShipment.Sender.Address1.Trim().ToUpper())
                return false;
            
            if (currentShipment.Sender.CompanyName.Trim().ToUpper() != existingShipment.Sender.CompanyName.Trim().ToUpper())
                return false;
            
            if (currentShipment.Sender.City.Trim().ToUpper() != existingShipment.Sender.City.Trim().ToUpper())
                return false;
            
            if (currentShipment.Sender.Country.Trim().ToUpper() != existingShipment.Sender.Country.Trim().ToUpper())
                return false;
            
            if (currentShipment.Pickup.Address1.Trim().ToUpper() != existingShipment.Pickup.Address1.Trim().ToUpper())
                return false;
            
            if (currentShipment.Pickup.CompanyName.Trim().ToUpper() != existingShipment.Pickup.CompanyName.Trim().ToUpper())
                return false;
            
            if (currentShipment.Pickup.City.Trim().ToUpper() != existingShipment.Pickup.City.Trim().ToUpper())
                return false;
            
            // Pickup country is compared only when both pickup addresses are non-empty, whereas
            // address line, company and city are always compared.
            if (!currentShipment.Pickup.IsEmpty && !existingShipment.Pickup.IsEmpty)
            {
                if (currentShipment.Pickup.Country.Trim().ToUpper() != existingShipment.Pickup.Country.Trim().ToUpper())
                    return false;
            }

            
            if (currentShipment.Delivery.Address1.Trim().ToUpper() != existingShipment.Delivery.Address1.Trim().ToUpper())
                return false;
            
            if (currentShipment.Delivery.CompanyName.Trim().ToUpper() != existingShipment.Delivery.CompanyName.Trim().ToUpper())
                return false;
            
            if (currentShipment.Delivery.City.Trim().ToUpper() != existingShipment.Delivery.City.Trim().ToUpper())
                return false;

            // Delivery country follows the same rule as pickup country: it is checked only when
            // both delivery addresses are non-empty.
            if (!currentShipment.Delivery.IsEmpty && !existingShipment.Delivery.IsEmpty)
            {
                if (currentShipment.Delivery.Country.Trim().ToUpper() != existingShipment.Delivery.Country.Trim().ToUpper())
                    return false;
            }


            // Every special service must be enabled on both shipments or on neither.
            if (!SpecialServicesEqual(currentShipment.SpecialServices, existingShipment.SpecialServices))
                return false;
            
            //Independent Dry ice
            if (currentShipment.SpecialServices.HazMat.DryIce.Enabled != existingShipment.SpecialServices.HazMat.DryIce.Enabled)
                return false;

            // Currency, payment account type and payment type, and the customs-controlled flag
            // must all agree.
            if (currentShipment.InvoiceValue.Currency.CurrencyAbbrev != existingShipment.InvoiceValue.Currency.CurrencyAbbrev)
                return false;
            
            if (currentShipment.PaymentType.AccountType != existingShipment.PaymentType.AccountType || currentShipment.PaymentType.PaymentType != existingShipment.PaymentType.PaymentType)
                return false;

            if (currentShipment.CustomsControlled != existingShipment.CustomsControlled)
                return false;


            return true;
        }


        /// <summary>
        /// Compares the enabled state of every special service in ss1 and ss2;
        /// returns true when each special service is enabled in both or in neither
        /// </summary>
        public static bool SpecialServicesEqual(PELVAVIO.Shipping.BusinessObjects.SpecialServices ss1, PELVAVIO.Shipping.BusinessObjects.SpecialServices ss2)
        {
            // A null on either side, even both sides null, counts as not equal.
            if (ss1 == null || ss2 == null)
                return false;

            // Properties are listed from ss1's runtime type and read from both objects through
            // that same list.
            var t = ss1.GetType();
            bool response = true;

            foreach (PropertyInfo p in t.GetProperties())
            {
                var el1 = t.GetProperty(p.Name).GetValue(ss1, null);
                var el2 = t.GetProperty(p.Name).GetValue(ss2, null);

                // Stops at the first property whose enabled state differs. Example: HazMat enabled
                // in ss1 and not in ss2 gives false.
                if (ObjectIsEnabled(el1) != ObjectIsEnabled(el2))
                {
                    response = false;
                    break;
                }
            }

            return response;
        }

        public static Boolean ObjectIsEnabled(object obj)
        {
            // Returns the value of a property named enabled in any letter case when that value is
            // a Boolean.
            var objPropertyInfo = obj.GetType().GetProperties();
            if (objPropertyInfo.Length == 0)
            {
                // An object with no public properties counts as disabled.
                return false;
            }
            else
            {

                // If the values share a type and have no Boolean Enabled property, this method
                // gives the same answer for both, so only real Enabled flags can make
                // SpecialServicesEqual return false.
                if (objPropertyInfo.Count(k => k.Name.ToLower() == "enabled") > 0)
                {
                    var enabled = objPropertyInfo.First(k => k.Name.ToLower() == "enabled");
                    object objEnable = enabled.GetValue(obj, null);
                    if (objEnable is Boolean)
                    {
                        return (Boolean)objEnable;
                    }
                }
               
                // Properties present but no Boolean Enabled value means the object counts as
                // enabled.
                return true;

            }
        }

        /// <summary>
        /// All dependencies are resolved here, before any method or property of the instance can be
        /// used.
        /// </summary>
        public ShipmentConsolidationService(IUnityContainer container)
        {
            this.Resolve(container);
        }


        private void Resolve(IUnityContainer container)
        {
            // The container itself is kept because the configuration properties and the
            // confirmation dialog resolve from it later.
            _Container = container;
            _EventAggregator = container.Resolve<IEventAggregator>();
            _Commands = container.Resolve<IApplicationCommands>();
            _ShippingProcessLogger = container.Resolve<ITNTShipmentProcessLogging>();
            _Configuration = container.Resolve<ITNTConfigurationItems>();
            _Logger = container.Resolve<ILogger>();
            _ShipmentValidation = container.Resolve<ITNTShipmentValidation>();
            _PELVAVIOShippingDatabaseProvider = container.Resolve<ITNTShippingProvider>();
        }
    }


}
