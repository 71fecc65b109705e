/*
 * Describes which shipping services a country offers and under which option types.
 * ServiceCountryMapping holds ServiceOption entries, one per ServiceType. Each ServiceOption holds
 * ServiceOptionItem entries keyed by option type, carrying a name, an origin country rule and the
 * allowed shipment offerings. ModifyOption inserts or updates along that two-level path and then
 * sets empty settings to null, and GetOption reads back the services that offer a given option
 * type. ServiceOption and ServiceOptionItem also expose read-only display strings built from their
 * contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using System.Xml.Serialization;

namespace PriraVik.Shipping.ServiceAvailability
{
    public class ServiceCountryMapping
    {
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string SubLocation { get; set; }
        public List<ServiceOption> Options { get; set; }


        /// <summary>
        /// Both short overloads forward to the full overload with null for every list. A
        /// two-argument call binds here because this overload needs no optional defaults.
        /// </summary>
        public void ModifyOption(ServiceType service, ServiceOptionType locationType)
        {
            ModifyOption(service, locationType, null, null, null, null);
        }

        public void ModifyOption(ServiceType service, ServiceOptionType locationType, string serviceCustomName = null)
        {
            ModifyOption(service, locationType, null, null, null, serviceCustomName);
        }

        /// <summary>
        /// Finds or appends the ServiceOption for the service, then finds or appends the item for
        /// the option type under it, and applies the given settings to that item.
        /// </summary>
        public void ModifyOption(ServiceType service, ServiceOptionType locationType , 
                                        AdditionalServiceOfferings[] AllowedOptions = null,
                                        string[] AllowedCountries = null,
                                        string[] BlockedCountries = null,
                                        string serviceCustomName = null)
        {

            if (Options == null)
            {
                Options = new List<ServiceOption>();
            }
            ServiceOption si = new ServiceOption();
            if (Options.Count(x => x.ServiceType == service) > 0)
            {
                si = Options.First(x => x.ServiceType == service);
            }
            else
            {
                Options.Add(si);
            }
            si.ServiceType = service;
            ServiceOptionItem soption = new ServiceOptionItem();
            // serviceCustomName is only applied when the item is new; an existing item keeps its
            // current ServiceName.
            if (si.Options.Count(x => x.Type == locationType) > 0)
            {
                soption = si.Options.First(x => x.Type == locationType);
            }
            else
            {
                soption.ServiceName = serviceCustomName;
                soption.Type = locationType;
                si.Options.Add(soption);
            }

           
            


            if(soption.OriginConstraints == null )
            {
                soption.OriginConstraints = new CountryConstraints();
            }
            // Allowed countries take priority over blocked ones. With neither, the existing origin
            // rule is left as it is.
            if(AllowedCountries != null && AllowedCountries.Length > 0 )
            {
                soption.OriginConstraints.Code = new List<string>();
                soption.OriginConstraints.Code.AddRange(AllowedCountries);
                soption.OriginConstraints.Type = ConstraintType.Allowed;
            }
            else if (BlockedCountries != null && BlockedCountries.Length > 0)
            {
                soption.OriginConstraints.Code = new List<string>();
                soption.OriginConstraints.Code.AddRange(BlockedCountries);
                soption.OriginConstraints.Type = ConstraintType.Denied;
            }

            if(soption.AllowedShipmentType == null)
            {
                soption.AllowedShipmentType = new List<AdditionalServiceOfferings>();
            }
            // Offerings are merged in without duplicates and none are removed here, so repeated
            // calls only widen the list.
            if (AllowedOptions != null)
            {
                foreach (AdditionalServiceOfferings so in AllowedOptions)
                {
                    if (!soption.AllowedShipmentType.Contains(so))
                    {
                        soption.AllowedShipmentType.Add(so);
                    }
                }
            }
            // Empty offering lists, empty names and origin rules without codes become null, so
            // only the settings actually given remain on the item.
            if (soption.AllowedShipmentType.Count < 1)
            {
                soption.AllowedShipmentType = null;
            }
            if (string.IsNullOrEmpty(soption.ServiceName))
            {
                soption.ServiceName = null;
            }
            if (soption.OriginConstraints.Code == null || soption.OriginConstraints.Code.Count < 1)
            {
                soption.OriginConstraints = null;
            }
            
        }

        /// <summary>
        /// Returns, in stored order, every service that holds at least one item of the given option
        /// type. The result is a new list and never null.
        /// </summary>
        public List<ServiceOption> GetOption(ServiceOptionType st)
        {
            if(Options == null)
            {
                return new List<ServiceOption>();
            }

            List<ServiceOption> options = new List<ServiceOption>();
            foreach (ServiceOption so in Options)
            {
                if (so.Options.Count(x => x.Type == st) > 0 )
                {
                    options.Add(so);
                }
            }


            return options;
        }


        public ServiceCountryMapping()
        {
            CountryCode = "";
            CountryName = "";
            SubLocation = null;
            Options = new List<ServiceOption>();

        }
    }


    [Serializable]
    public class ServiceOption
    {
        public ServiceType ServiceType { get; set; }
        public List<ServiceOptionItem> Options { get; set; }

        /// <summary>
        /// Display text taken from the description helper for the service enum.
        /// </summary>
        public string DefaultName
        {
            get
            {
                return PriraVik.Client.Infrastructure.EnumHelpers.EnumGetDescription.GetDescription((Enum)this.ServiceType);
            }
        }

        public ServiceOption()
        {
            ServiceType = ServiceType.Ground;
            Options = new List<ServiceOptionItem>();
        }

        /// <summary>
        /// Gives "DISABLED" when there are no items; otherwise it lists each item type. For
        /// example, a single Domestic item yields "Enabled: Domestic;" because the final trim drops
        /// the trailing space.
        /// </summary>
        public string EnableStatus
        {
            get
            {
                string s = "";
                if (Options == null || Options.Count < 1)
                {
                    return "DISABLED";


                }
                s = "Enabled: ";
                foreach (ServiceOptionItem an in Options)
                {
                    s += an.Type.ToString() + "; ";
                }


                s = s.Trim();

                return s;
                
            }
        }
    }

    /// <summary>
    /// One option type for a service. The constructor gives it a non-null name, origin rule and
    /// offering list, which ModifyOption may later set to null.
    /// </summary>
    public class ServiceOptionItem
    {
        public ServiceOptionType Type { get; set; }
        public string ServiceName { get; set; }
        public CountryConstraints OriginConstraints { get; set; }
        public List<AdditionalServiceOfferings> AllowedShipmentType{get;set;}

        public ServiceOptionItem()
        {
            Type = ServiceOptionType.NONE;
            ServiceName = "";
            OriginConstraints = new CountryConstraints();
            AllowedShipmentType = new List<AdditionalServiceOfferings>();
        }


        /// <summary>
        /// Each offering name followed by a semicolon, the trailing one included; empty when the
        /// list is null.
        /// </summary>
        public string ServiceOfferingTypes
        {
            get
            {
                string off = "";
                if (AllowedShipmentType != null)
                {
                    foreach (AdditionalServiceOfferings ad in AllowedShipmentType)
                    {
                        off += ad.ToString() + ";";
                    }
                }
                return off;
            }
        }

    }



}
