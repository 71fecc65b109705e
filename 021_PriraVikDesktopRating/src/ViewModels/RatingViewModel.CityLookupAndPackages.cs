/*
 * Keeps the rating screen's dependent choices in step with the user's selections: whether the
 * customs-value and box-dimension fields show, which service types the list offers for the
 * sender/recipient country pair and shipment type, and the city lists for the sender and recipient
 * addresses. LookupCityState runs for US, CA, MX and BR only: it queries the city service by
 * postal code, then on the dispatcher fills "City, ST" collections and picks a default entry. It
 * reads the address-book or integration values that LookupCityNames can also set. Each package
 * added to the collection gets a property-change handler, and edits to weight, count, declared
 * value, box or dangerous goods trigger the matching recalculation. Most UI updates are queued
 * with IDispatcher.BeginInvoke, so they run after the calling method has returned.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.Desktop.Rating.AsyncOperations;
using PriraVik.Desktop.Rating.Enums;
using PriraVik.Desktop.Rating.Helpers;
using PriraVik.Desktop.Rating.Interfaces;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Controls;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Message = PriraVik.Client.Infrastructure.Message;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
using BusinessLogic = PriraVik.BusinessObjects.Shipping.BusinessLogic;
using Commodity = PriraVik.BusinessObjects.Shipping.Commodity;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public partial class RatingViewModel : ViewModelBase, IRatingViewModel
    {
        #region "Properties"

        /// <summary>
        /// Decides whether the customs value field shows. Freight rating always hides it. Without
        /// the commodities tab, the customs value and the requested commodities are reset.
        /// Otherwise the country pair decides: US→US hides it, GB→GB shows it, and US→CA shows it.
        /// </summary>
        private void SetCustomValueVisibility()
        {

            // Freight rating never shows a customs value, and this branch leaves the shipment's
            // customs amount and commodities as they are.
            if (ScreenInformation.SelectedRatingType == RatingType.FREIGHT)
            {
                CustomValueVisible = false;
            }
            else if (!ScreenInformation.IsCommoditiesTabVisible)
            {
                // Clearing both the amount and the commodity list stops customs data left from an
                // earlier selection from going out with a rate request once the tab is hidden.
                Shipment.CustomsValue = decimal.Zero;
                ScreenInformation.Items.CommoditiesInRequest = new ObservableCollection<Commodity>();
                CustomValueVisible = false;
            }
            else
            {
                // Sender and recipient country objects are dereferenced without a check here, so
                // both selections must be set before this branch is reached.
                if (ScreenInformation.SelectedRecipientCountry.Code == ScreenInformation.SelectedSenderCountry.Code)
                {
                    CustomValueVisible = false;
                    // A domestic lane inside any country other than US or CA still shows the
                    // customs value. The same rule decides the special service list in
                    // SetAllowedServiceTypes.
                    if (ScreenInformation.SelectedSenderCountry.Code != "US" && ScreenInformation.SelectedSenderCountry.Code != "CA")
                    {
                        CustomValueVisible = true;
                    }
                }
                else
                {
                    CustomValueVisible = true;
                }
            }

           
        }
        /// <summary>
        /// Box dimensions show only for the customer's own packaging, and never for international
        /// pound shipments, even with that packaging type.
        /// </summary>
        private void SetBoxDimsVisibility()
        {
            // SetPackages ends up holding the same reference as Packages, so the empty collection
            // made here is discarded at once.
            ObservableCollection<RatingPackage> SetPackages = new ObservableCollection<RatingPackage>();
            SetPackages = Packages;
            if ((ScreenInformation.SelectedPackageType == PackageTypes.YourPackaging) &&
                (ScreenInformation.SelectedShipmentType != ShipmentType.INTERNATIONAL_POUND))
            {

                YourPackagingVisible = true;
            }
            else
            {
                YourPackagingVisible = false;
            }
            // Packages is set to an empty collection and then back to the original instance held
            // in SetPackages. Its contents do not change.
            Packages = new ObservableCollection<RatingPackage>();
            Packages = SetPackages;
        }
        /// <summary>
        /// Rebuilds ScreenCollections.ServiceTypes from the lane list that
        /// BusinessLogic.GetServices returns. The list is then narrowed by fixed per-country lists,
        /// the TwoDayAM rule and the shipment type. The earlier selection is restored if it is
        /// still offered.
        /// </summary>
        private void SetAllowedServiceTypes()
        {
            string SenderCountry = "US";
            string RecipientCountry = "US";
            ServiceType serviceToKeep;

            // When no service is selected on screen, the shipment's existing service is the one to
            // keep. This keeps the shipment and the selection from drifting apart while the list
            // is rebuilt.
            if (ScreenInformation.SelectedServiceType == ServiceType.NONE)
            { 
                serviceToKeep = Shipment.ServiceType;
            }
            else 
            {
                serviceToKeep = ScreenInformation.SelectedServiceType;
            }
            Shipment.ServiceType = serviceToKeep;
        
            // Country precedence rises step by step: the default "US", then the logged-in sender's
            // country, then the countries picked on screen. The last one set wins.
            ICurrentSender _SenderService = _Container.Resolve<ICurrentSender>();

            if (_SenderService != null && _SenderService.CurrentSender != null)
            {
                if (_SenderService.CurrentSender.Country != string.Empty)
                {

                    SenderCountry = _SenderService.CurrentSender.Country;
                }
            }
            // Blank or whitespace codes are ignored, so an empty selection falls back to the
            // earlier value rather than blanking the country.
            if (ScreenInformation.SelectedRecipientCountry != null && !string.IsNullOrWhiteSpace(ScreenInformation.SelectedRecipientCountry.Code))
            {
                RecipientCountry = ScreenInformation.SelectedRecipientCountry.Code;
            }
            if (ScreenInformation.SelectedSenderCountry != null && !string.IsNullOrWhiteSpace(ScreenInformation.SelectedSenderCountry.Code))
            {
                SenderCountry = ScreenInformation.SelectedSenderCountry.Code;
            }

            // This is the lane's full list. Everything below only removes entries from it or
            // replaces it.
            List<ServiceType> services = BusinessLogic.GetServices(SenderCountry, RecipientCountry, true, true, true);
            if (ScreenCollections.ServiceTypes != null)
            {
                ScreenCollections.ServiceTypes.Clear();


                // For a same-country lane outside US and CA, the GetServices result is replaced
                // with this fixed international list. For example, DE→DE yields these six entries.
                if (SenderCountry == RecipientCountry && SenderCountry != "US" && SenderCountry != "CA")
                {
                    services.Clear();
                    services.Add(ServiceType.NONE);
                    services.Add(ServiceType.InternationalEconomy);
                    services.Add(ServiceType.PriraVikInternationalPriority);
                    services.Add(ServiceType.InternationalFirst);
                    services.Add(ServiceType.FirstOvernightFreight);
                    services.Add(ServiceType.OneDayFreight);


                }

                // GB→GB first matches the block above and is then overwritten here. A GB domestic
                // lane therefore ends with these seven next-day entries.
                if (SenderCountry == RecipientCountry && SenderCountry == "GB")
                {
                    services.Clear();
                    services.Add(ServiceType.NONE);
                    services.Add(ServiceType.NextDayEarlyMorning);
                    services.Add(ServiceType.PRIRAVIK_NEXT_DAY_MORNING);
                    services.Add(ServiceType.NextDayAfternoon);
                    services.Add(ServiceType.NextDayMidMorning);
                    services.Add(ServiceType.NextDayEndOfDay);
                    services.Add(ServiceType.PriraVikNextDayFreight);


                }
                // PRIRAVIK_2_DAY_AM is kept only when both countries are US.
                if (!(SenderCountry == "US" && RecipientCountry == "US"))
                {
                    // Applies to every lane except US→US, including the fixed lists built above.
                    // Remove is only attempted when the entry is present.
                    if (services.Contains(ServiceType.TwoDayAM))
                    {
                        services.Remove(ServiceType.TwoDayAM);
                    }
                }

                foreach (ServiceType service in services)
                {

                    // DOMESTIC_WEIGHT keeps the services whose enum name has no "FREIGHT".
                    // MULTI_WEIGHT keeps only FREIGHT names plus NONE. None and Unknown (a lane
                    // outside US, CA, MX and BR) keep the lane's whole list. Any other shipment
                    // type adds nothing in this loop.
                    if (ScreenInformation.SelectedShipmentType == ShipmentType.DOMESTIC_WEIGHT)
                    {
                        // The match is on the upper-cased enum name. On the GB list, for example,
                        // PriraVikNextDayFreight is dropped for DOMESTIC_WEIGHT and kept for
                        // MULTI_WEIGHT.
                        if (!service.ToString().ToUpper().Contains("FREIGHT"))
                        {
                            ScreenCollections.ServiceTypes.Add(service);
                        }
                    }
                    else if (ScreenInformation.SelectedShipmentType == ShipmentType.MULTI_WEIGHT)
                    {
                        if (service.ToString().ToUpper().Contains("FREIGHT") || service == ServiceType.NONE)
                        {
                            ScreenCollections.ServiceTypes.Add(service);
                        }
                    }
                    else if (ScreenInformation.SelectedShipmentType == ShipmentType.None || ScreenInformation.SelectedShipmentType == ShipmentType.Unknown)
                    {
                        ScreenCollections.ServiceTypes.Add(service);
                    }
                  
                    
                }

                // The pound shipment types (LTL freight) and the freight box, which is rated as LTL
                // line items, throw away the loop's result and always get these three entries.
                if (ScreenInformation.SelectedShipmentType == ShipmentType.DOMESTIC_POUND ||
                    ScreenInformation.SelectedShipmentType == ShipmentType.INTERNATIONAL_POUND ||
                    ScreenInformation.SelectedShipmentType == ShipmentType.Freight_Box)
                {
                    ScreenCollections.ServiceTypes.Clear();
                    ScreenCollections.ServiceTypes.Add(ServiceType.NONE);
                    ScreenCollections.ServiceTypes.Add(ServiceType.PriraVikFreightPriority);
                    ScreenCollections.ServiceTypes.Add(ServiceType.PriraVikFreightEconomy);
                }
               
                // The previous choice is reselected only if the new list still contains it.
                // Otherwise SelectedServiceType is not assigned here.
                if (ScreenCollections.ServiceTypes.Contains(serviceToKeep))
                {
                    this.ScreenInformation.SelectedServiceType = serviceToKeep;
                }
                // An empty result still gets NONE, so the drop-down is never left with no entry.
                // This happens, for example, with MULTI_WEIGHT on a lane with no freight services.
                if (ScreenCollections.ServiceTypes.Count < 1)
                {
                    ScreenCollections.ServiceTypes.Add(ServiceType.NONE);
                }
            }
        }

        /// <summary>
        /// Fills SenderCityState or RecipientCityState with "City, ST" strings for a postal code
        /// and sets the matching LTLCityState on the shipment and screen. Nothing happens unless
        /// the city provider is available and the country is US, CA, MX or BR. The collection work
        /// runs later on the dispatcher.
        /// </summary>
        public void LookupCityState(string countryCode, string postalCode, bool IsSender)
        {
            List<City> dbCities;
            try
            {
                if (_CityProviderAvailable == true)
                {
                    // Other countries are handled by LookupCityNames, which fills plain city-name
                    // lists instead of "City, ST" pairs.
                    if (countryCode == "US" || countryCode == "CA" || countryCode == "MX" || countryCode == "BR")
                    {
                        CitySearchCriteria CriteriaCity = new CitySearchCriteria();
                        // A US ZIP+4 is cut to its first five characters after trimming and
                        // upper-casing. For example, "12345-6789" becomes "12345". The length test
                        // is on the untrimmed input.
                        if (countryCode == "US" && postalCode != string.Empty && postalCode.Length > 5)
                        {
                            string TempPostalCode = postalCode.Trim().ToUpper();
                            CriteriaCity.PostalCode = TempPostalCode.Substring(0, 5);
                        }
                        else
                        {
                            // Other postal codes lose all spaces and are upper-cased. For example,
                            // "k1a 0b1" becomes "K1A0B1".
                            postalCode = postalCode.Replace(" ", "");
                            CriteriaCity.PostalCode = postalCode.Trim().ToUpper();
                        }
                        CriteriaCity.CountryCode = countryCode;
                        dbCities = new List<City>();
                        // A service failure is shown to the user but does not stop the method.
                        // dbCities stays the empty list, so the dispatcher step runs with no
                        // cities.
                        try
                        {
                            dbCities = _CityService.Get(CriteriaCity);
                        }
                        catch (Exception ex)
                        {
                            Message Message = new Message
                            {
                                Title = "City/State Lookup Error",
                                MessageContents = ex.Message.ToString()
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                        }

                        // With several matches and no address-book city/state to use, a "[Select
                        // City]" entry is inserted. It carries the first city's state code, so the
                        // user has to choose.
                        if (dbCities.Count > 1)
                        {
                            if (AddressBookORIntegrationCityState == null || AddressBookORIntegrationCityState.Trim() == string.Empty)
                            {
                                City city = new City();
                                if (dbCities[0].StateCode != null)
                                {
                                    city.StateCode = dbCities[0].StateCode;
                                }
                                city.CityName = "[Select City]";
                                dbCities.Insert(0, city);
                            }

                        }

                        // Queuing on the dispatcher makes the collection and shipment updates run
                        // on the UI thread after this method returns. Exceptions thrown inside the
                        // queued delegate are not caught by the surrounding try.
                        IDispatcher dispatcher = _Container.Resolve<IDispatcher>();
                        dispatcher.BeginInvoke(() =>
                        {
                            if (IsSender)
                            {
                                // A fresh sorted collection replaces the old one for every lookup,
                                // so entries from an earlier postal code never mix with the new
                                // ones.
                                ScreenCollections.SenderCityState = new SortedObservableCollection<string>();
                                if (dbCities.Count > 0)
                                {
                                    foreach (City city in dbCities)
                                    {
                                        if (city.CityName == "[Select City]")
                                        {

                                            ScreenCollections.SenderCityState.Add(city.CityName);
                                        }
                                        else
                                        {
                                            ScreenCollections.SenderCityState.Add(city.CityName + ", " +
                                                                                  city.StateCode);
                                        }
                                    }

                                    // When the current sender is known, the default comes from the
                                    // sender's addresses, but only while a sender ZIP is entered.
                                    // Otherwise the first entry of the list is used.
                                    ICurrentSender cs = _Container.Resolve<ICurrentSender>();
                                    if (cs != null && cs.CurrentSender != null)
                                    {
                                        if (ScreenCollections.SenderCityState != null && ScreenCollections.SenderCityState.Count > 0)
                                        {
                                            // Check for zip input
                                            if (!string.IsNullOrWhiteSpace(ScreenInformation.SenderZip))
                                            {
                                                // Only the first additional account is consulted.
                                                // Its shipping address takes priority, and the
                                                // billing address is used only when no shipping
                                                // postal code exists.
                                                bool hasShippingZipCode = false;
                                                bool hasContactZipCode = false;
                                                if (cs.CurrentSender.AdditionalAccounts != null && cs.CurrentSender.AdditionalAccounts.Count > 0)
                                                {
                                                    if (cs.CurrentSender.AdditionalAccounts[0].ShippingAddress != null && !string.IsNullOrEmpty(cs.CurrentSender.AdditionalAccounts[0].ShippingAddress.PostalCode))
                                                    {
                                                        hasShippingZipCode = true;
                                                    }
                                                    else if (cs.CurrentSender.AdditionalAccounts[0].BillingAddress != null && !string.IsNullOrEmpty(cs.CurrentSender.AdditionalAccounts[0].BillingAddress.PostalCode))
                                                    {
                                                        hasContactZipCode = true;
                                                    }
                                                }

                                                // Matching is case-insensitive on the whole "CITY,
                                                // STATE" string. For example, City "Memphis" and
                                                // State "tn" build "MEMPHIS, TN", which matches the
                                                // entry "Memphis, TN".
                                                string foundCityState = string.Empty;
                                                if (hasShippingZipCode)
                                                {
                                                    foundCityState = ScreenCollections.SenderCityState.FirstOrDefault(x => x.ToUpper().Equals(
                                                        $"{cs.CurrentSender.AdditionalAccounts[0].ShippingAddress.City.ToUpper()}, {cs.CurrentSender.AdditionalAccounts[0].ShippingAddress.State.ToUpper()}"));
                                                }
                                                else if(hasContactZipCode)
                                                {
                                                    foundCityState = ScreenCollections.SenderCityState.FirstOrDefault(x => x.ToUpper().Equals(
                                                        $"{cs.CurrentSender.AdditionalAccounts[0].BillingAddress.City.ToUpper()}, {cs.CurrentSender.AdditionalAccounts[0].BillingAddress.State.ToUpper()}"));
                                                }
                                                else
                                                {
                                                    foundCityState = ScreenCollections.SenderCityState.FirstOrDefault(x => x.ToUpper().Equals($"{cs.CurrentSender.City.ToUpper()}, {cs.CurrentSender.State.ToUpper()}"));
                                                }
                                                if (!string.IsNullOrWhiteSpace(foundCityState))
                                                {
                                                    Shipment.Sender.LTLCityState = foundCityState;
                                                    ScreenInformation.SenderLTLCityState = foundCityState;
                                                }
                                                else
                                                {
                                                    // This fallback compares only the city part of each
                                                    // entry with the sender's own city. Every match
                                                    // overwrites the last, so the last matching entry
                                                    // wins. Only Shipment.Sender.LTLCityState is set in
                                                    // this loop.
                                                    bool foundSender = false;
                                                    foreach (string citystate in ScreenCollections.SenderCityState)
                                                    {
                                                        string[] cityandstatearray =
                                                            citystate.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                                                        // Split on ", " with empty entries removed leaves
                                                        // "[Select City]" as a single part, so the
                                                        // placeholder can never match here.
                                                        if (cityandstatearray.Length == 2 &&
                                                            cityandstatearray[0].ToUpper().Trim() ==
                                                            cs.CurrentSender.City.ToUpper())
                                                        {
                                                            Shipment.Sender.LTLCityState = citystate;
                                                            foundSender = true;
                                                        }
                                                    }

                                                    // With no city match, an address-book or integration
                                                    // value is preferred. Failing that, the first entry
                                                    // of the sorted collection is used.
                                                    if (!foundSender)
                                                    {
                                                        if (AddressBookORIntegrationCityState_Sender == null ||
                                                            AddressBookORIntegrationCityState_Sender.Trim() == string.Empty)
                                                        {
                                                            Shipment.Sender.LTLCityState =
                                                                ScreenCollections.SenderCityState[0];
                                                            ScreenInformation.SenderLTLCityState =
                                                                ScreenCollections.SenderCityState[0];
                                                        }
                                                        else
                                                        {
                                                            Shipment.Sender.LTLCityState =
                                                                AddressBookORIntegrationCityState_Sender;
                                                            ScreenInformation.SenderLTLCityState =
                                                                AddressBookORIntegrationCityState_Sender;
                                                        }



                                                        // The chosen value is split on the comma into city
                                                        // and state. A blank half on a pound shipment raises
                                                        // CityStatePairNotFound. For example, "Memphis, TN"
                                                        // gives "Memphis" and "TN", which pass.
                                                        if (Shipment.Sender.LTLCityState != "[Select City]" &&
                                                        !string.IsNullOrWhiteSpace(Shipment.Sender.LTLCityState))
                                                        {
                                                            string city = Shipment.Sender.LTLCityState.Split(Convert.ToChar(","))[0]
                                                                .Trim();
                                                            string state = Shipment.Sender.LTLCityState.Split(Convert.ToChar(","))[1]
                                                                .Trim();
                                                            if ((city == string.Empty || state == string.Empty) &&
                                                                (ScreenInformation.SelectedShipmentType ==
                                                                 ShipmentType.DOMESTIC_POUND ||
                                                                 ScreenInformation.SelectedShipmentType ==
                                                                 ShipmentType.INTERNATIONAL_POUND))
                                                                CityStatePairNotFound(IsSender);
                                                        }
                                                    }
                                                }
                                               
                                            }
                                            else
                                            {
                                                // Without a sender ZIP on screen, the shipment's
                                                // sender city/state is cleared rather than guessed.
                                                Shipment.Sender.LTLCityState = string.Empty;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // With no current sender, the first entry is taken as is
                                        // and then checked the same way as the other branches.
                                        Shipment.Sender.LTLCityState = ScreenCollections.SenderCityState[0];
                                        ScreenInformation.SenderLTLCityState = ScreenCollections.SenderCityState[0];
                                        if (Shipment.Sender.LTLCityState != "[Select City]")
                                        {
                                            string city = Shipment.Sender.LTLCityState.Split(Convert.ToChar(","))[0]
                                                .Trim();
                                            string state = Shipment.Sender.LTLCityState.Split(Convert.ToChar(","))[1]
                                                .Trim();
                                            if ((city == string.Empty || state == string.Empty) &&
                                                (ScreenInformation.SelectedShipmentType == ShipmentType.DOMESTIC_POUND ||
                                                 ScreenInformation.SelectedShipmentType == ShipmentType.INTERNATIONAL_POUND))
                                                CityStatePairNotFound(IsSender);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The recipient path skips the account-address matching. If no
                                // cities came back and the shipment is a pound type,
                                // CityStatePairNotFound is raised at once.
                                ScreenCollections.RecipientCityState = new SortedObservableCollection<string>();
                                if (dbCities.Count > 0)
                                {
                                    foreach (City city in dbCities)
                                    {
                                        if (city.CityName == "[Select City]")
                                        {
                                            ScreenCollections.RecipientCityState.Add(city.CityName);
                                        }
                                        else
                                        {
                                            ScreenCollections.RecipientCityState.Add(city.CityName + ", " +
                                                                                     city.StateCode);
                                        }
                                    }
                                    // Under the FSMS rate engine, the address-book value is used
                                    // only when the list has more than one entry. It also skips
                                    // the city/state split check done on the other path.
                                    if(IsFSMSRateEngine)
                                    {
                                        if (ScreenCollections.RecipientCityState.Count > 1 && AddressBookORIntegrationCityState != null && AddressBookORIntegrationCityState.Trim() != string.Empty)
                                        {
                                            Shipment.Recipient.LTLCityState = AddressBookORIntegrationCityState;
                                            ScreenInformation.RecipientLTLCityState = AddressBookORIntegrationCityState;
                                        }
                                        else
                                        {
                                            Shipment.Recipient.LTLCityState = ScreenCollections.RecipientCityState[0];
                                            ScreenInformation.RecipientLTLCityState = ScreenCollections.RecipientCityState[0];
                                        }
                                    }
                                    else
                                    {
                                        // On the non-FSMS path, any non-blank address-book value
                                        // wins, even when it is not one of the listed entries.
                                        if (AddressBookORIntegrationCityState == null ||
                                        AddressBookORIntegrationCityState.Trim() == string.Empty)
                                        {
                                            Shipment.Recipient.LTLCityState = ScreenCollections.RecipientCityState[0];
                                            ScreenInformation.RecipientLTLCityState = ScreenCollections.RecipientCityState[0];
                                        }
                                        else
                                        {
                                            Shipment.Recipient.LTLCityState = AddressBookORIntegrationCityState;
                                            ScreenInformation.RecipientLTLCityState = AddressBookORIntegrationCityState;
                                        }

                                        // Same comma split and pound-type check as the sender
                                        // side. The placeholder entry is excluded because it has
                                        // no comma.
                                        if (Shipment.Recipient.LTLCityState != "[Select City]")
                                        {
                                            string city = Shipment.Recipient.LTLCityState.Split(Convert.ToChar(","))[0]
                                                .Trim();
                                            string state = Shipment.Recipient.LTLCityState.Split(Convert.ToChar(","))[1]
                                                .Trim();
                                            if ((city == string.Empty || state == string.Empty) &&
                                                (ScreenInformation.SelectedShipmentType == ShipmentType.DOMESTIC_POUND ||
                                                 ScreenInformation.SelectedShipmentType == ShipmentType.INTERNATIONAL_POUND))
                                                CityStatePairNotFound(IsSender);
                                        }
                                    }
                                    
                                }
                                else if (ScreenInformation.SelectedShipmentType == ShipmentType.DOMESTIC_POUND ||
                                         ScreenInformation.SelectedShipmentType == ShipmentType.INTERNATIONAL_POUND)
                                    CityStatePairNotFound(IsSender);
                            }

                        });
                    }
                }
            }
            catch (Exception objEx)
            {
                // Any failure before the dispatcher step is both published to the user, titled
                // with this method's name, and logged at high priority.
                Message Message = new Message
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = objEx.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                _Logger.Log(objEx.ToString(), "Rates", Priority.High, 0,
                    TraceEventType.Error);
            }
        }

        /// <summary>
        /// Fills SenderCityNames or RecipientCityNames from an async city lookup and sets the
        /// shipment's CityName and the international city field's visibility. Only this method's
        /// own awaited steps are covered by its try.
        /// </summary>
        private async Task LookupCityNames(string countryCode, bool IsSender)
        {
            try
            {

                // The lookup object is configured through properties before the call, so the call
                // reads countryCode and IsSender from those fields.
                var lookupcitynames = _Container.Resolve<IAsyncLookupCityNames>();
                lookupcitynames.countryCode = countryCode;
                lookupcitynames.IsSender = IsSender;

                await lookupcitynames.LookupCityNames();
                var ctynames = new List<string>();
                var cities = new List<CityStateCountryPair>();
                // Null results become empty lists. When cityList is not null, ctynames is the same
                // list instance, so the inserts below change the lookup's list too.
                cities = lookupcitynames.cities == null ?
                    new List<CityStateCountryPair>() : lookupcitynames.cities;
                ctynames = lookupcitynames.cityList == null ?
                    new List<string>() : lookupcitynames.cityList;

                //Handle scenario when there is no related data in the DB
                if (cities.Count == 0)
                {
                    // With no city data, the address-book and integration values are taken from
                    // the lookup object. LookupCityState also reads these view-model fields.
                    this.AddressBookORIntegrationCityState_Sender = lookupcitynames.AddressBookORIntegrationCityState_Sender;
                    this.AddressBookORIntegrationCityState = lookupcitynames.AddressBookORIntegrationCityState;

                }

                //Handle the logic to add [Select City] in the drop down
                if (cities.Count > 1)
                {
                    // The placeholder is added only when more than one city came back, and it goes
                    // to index 0 before any names are appended.
                    string str = "[Select City]";
                    ctynames.Insert(0, str);
                }


                // Populate respective combo boxes.
                if (IsSender)
                {
                    // The list is reset first, so a lookup with no cities and no names leaves the
                    // sender drop-down empty.
                    ScreenCollections.SenderCityNames = new List<string>();
                    if (cities.Count > 0)
                    {
                        // City names are appended in alphabetical order after whatever the lookup
                        // already put in the list, and duplicates are skipped. Existing entries
                        // keep their positions.
                        foreach (CityStateCountryPair city in cities.OrderBy(k => k.CityName))
                        {
                            if (!ctynames.Contains(city.CityName))
                            {
                                ctynames.Add(city.CityName);
                            }
                        }

                        ScreenCollections.SenderCityNames = ctynames;
                        if (this.AddressBookORIntegrationCityState_Sender != null && this.AddressBookORIntegrationCityState_Sender.Trim() != string.Empty)
                        {
                            Shipment.Sender.CityName = this.AddressBookORIntegrationCityState_Sender;
                        }
                        this.IntlSenderCityVisible = true;

                    }
                    else if (ctynames.Count > 0)
                    {

                        // With no city pairs but some names, the address-book value is assigned
                        // even if it is null or blank.
                        ScreenCollections.SenderCityNames = ctynames;
                        Shipment.Sender.CityName = this.AddressBookORIntegrationCityState_Sender;
                        this.IntlSenderCityVisible = true;

                    }
                    // A pending switched city overrides the default, but only if the new list
                    // contains it.
                    if (!string.IsNullOrWhiteSpace(SwitchSenderCity))
                    {
                        if(ScreenCollections.SenderCityNames.Contains(SwitchSenderCity))
                        Shipment.Sender.CityName = SwitchSenderCity;
                    }
                }
                else
                {
                    ScreenCollections.RecipientCityNames = new List<string>();
                    if (cities.Count > 0)
                    {
                        foreach (CityStateCountryPair city in cities.OrderBy(k => k.CityName))
                        {
                            if (!ctynames.Contains(city.CityName))
                            {
                                ctynames.Add(city.CityName);
                            }
                        }

                        ScreenCollections.RecipientCityNames = ctynames;
                        // Without an address-book value, the first name is chosen. When more than
                        // one city came back, this is "[Select City]".
                        if (this.AddressBookORIntegrationCityState == null || this.AddressBookORIntegrationCityState.Trim() == string.Empty)
                        {
                            Shipment.Recipient.CityName = this.ScreenCollections.RecipientCityNames[0];
                        }
                        else
                        {
                            Shipment.Recipient.CityName = this.AddressBookORIntegrationCityState;
                        }
                        this.IntlRecipientCityVisible = true;

                    }
                    else if (ctynames.Count > 0)
                    {

                        ScreenCollections.RecipientCityNames = ctynames;
                        Shipment.Recipient.CityName = this.AddressBookORIntegrationCityState;
                        this.IntlRecipientCityVisible = true;

                    }

                    if (!string.IsNullOrWhiteSpace(SwitchRecipientCity))
                    {
                        if (ScreenCollections.RecipientCityNames.Contains(SwitchRecipientCity))
                        Shipment.Recipient.CityName = SwitchRecipientCity;
                    }


                }






            }
            catch (Exception e)
            {
                // Errors here only set the view model's Message. Nothing is published through the
                // event aggregator or logged in this method.
                this.Message = new Message() { MessageContents = e.Message };
            }


        }

        #endregion
        #region "Private Methods"

        /// <summary>
        /// Keeps p_PropertyChanged attached to exactly the packages in the collection, so package
        /// edits trigger recalculation and removed packages stop calling back.
        /// </summary>
        private void _Packages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        // Non-RatingPackage items are ignored, so only packages get the handler.
                        if (item is RatingPackage)
                            ((RatingPackage)item).PropertyChanged += new PropertyChangedEventHandler(p_PropertyChanged);
                    }
                }

                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        // A new delegate for the same instance method compares equal, so this
                        // removes the earlier subscription. A Reset, as from Clear, carries no
                        // OldItems, so nothing is detached then.
                        if (item is RatingPackage)
                            ((RatingPackage)item).PropertyChanged -= new PropertyChangedEventHandler(p_PropertyChanged);
                    }

                }
            }
            catch (Exception objEx)
            {
                Message Message = new Message
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = objEx.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                _Logger.Log(objEx.ToString(), "Rates", Priority.High, 0,
                    TraceEventType.Error);
            }
        }
        /// <summary>
        /// Recalculates the package count on the UI thread. The background worker only queues the
        /// work and does none itself.
        /// </summary>
        private void CalculateTotals()
        {
            try
            {
                var backgroundWorker = new BackgroundWorker();
                // DoWork runs on a thread-pool thread and immediately hands
                // CalculateTotalNumberOfPackages back to the dispatcher. The catch below only
                // covers creating and starting the worker.
                backgroundWorker.DoWork += (s, args) =>
                {
                    IDispatcher dispatcher = _Container.Resolve<IDispatcher>();
                    dispatcher.BeginInvoke(() =>
                    {
                        CalculateTotalNumberOfPackages();
                    });
                };
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception objEx)
            {
                Message Message = new Message
                {
                    Title = "Error- CalculateTotals",
                    MessageContents = objEx.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                _Logger.Log(objEx.ToString(), "Rates", Priority.High, 0,
                    TraceEventType.Error);
            }
        }

        /// <summary>
        /// Upper-casing the name lets the switch in OnPackagePropertyChanged match regardless of
        /// casing. For example, "Weight" becomes "WEIGHT".
        /// </summary>
        private void p_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPackagePropertyChanged(e.PropertyName.ToUpper());
        }

        /// <summary>
        /// async void, so callers cannot await it. The awaited task finishes once the work is
        /// queued, not when the recalculation has run.
        /// </summary>
        private async void OnPackagePropertyChanged(string propertyName)
        {
            try
            {
                await Task.Factory.StartNew(() =>
                {
                    IDispatcher dispatcher = _Container.Resolve<IDispatcher>();
                    dispatcher.BeginInvoke(() =>
                    {
                        // Names not listed here are ignored. Each case recalculates only the total
                        // or value tied to that package property.
                        switch (propertyName)
                        {
                            case "WEIGHT":
                                CalculateTotalWeight();
                                break;

                            case "NUMBEROFPACKAGES":
                                CalculateTotalNumberOfPackages();
                                break;

                            case "DECLAREDVALUEAMOUNT":
                                CalculateTotaDeclaredValue();
                                break;

                            case "SELECTEDBOXITEM":
                                PopulateWeightType();
                                break;

                            case "SELECTEDDANGEROUSGOODS":
                                SwitchServiceType();
                                break;

                        }
                    });
                });
            }
            catch (Exception objEx)
            {
                Message Message = new Message
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = objEx.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                _Logger.Log(objEx.ToString(), "Rates", Priority.High, 0,
                    TraceEventType.Error);
            }
        }
        /// <summary>
        /// Moves an account-rated DOMESTIC_WEIGHT shipment with no service chosen to Ground when
        /// the first package is marked "HAZMAT". The comparison ignores case. Other packages are
        /// not checked.
        /// </summary>
        private void SwitchServiceType()
        {
            if (Packages.Count > 0)
            {
                if ((ScreenInformation.SelectedServiceType == ServiceType.NONE) &&
                     (ScreenInformation.SelectedRatingType == RatingType.ACCOUNT) &&
                     (ScreenInformation.SelectedShipmentType == ShipmentType.DOMESTIC_WEIGHT) &&
                     (Packages[0].SelectedDangerousGoods != null) && (Packages[0].SelectedDangerousGoods.ToUpper() == "HAZMAT"))
                {
                    ScreenInformation.SelectedServiceType = ServiceType.Ground;
                }
            }
        }

        /// <summary>
        /// The shipment's weight type follows the first package only. An empty package list leaves
        /// it unchanged.
        /// </summary>
        private void PopulateWeightType()
        {
            if (Packages.Count > 0)
            {
                Shipment.WeightType = Packages[0].SelectedWeightType;
            }
        }

        #endregion


    }

}
