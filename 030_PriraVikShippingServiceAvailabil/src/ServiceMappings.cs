/*
 * Serializable data shapes that map a country to the shipping services offered there.
 * CountryServiceMappings holds a country code, a description and a list of ServiceItem entries.
 * Each ServiceItem names a service, an optional description override, a sub-location, a mapping
 * type, and lists of excluded and supported values for inbound exceptions. Constructors give the
 * lists and most strings non-null defaults.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using System.Xml.Serialization;
using io = System.IO;

namespace PriraVik.Shipping.ServiceAvailability
{
    [Serializable]
    public class ServiceItem
    {
        public ServiceType Service { get; set; }
        public string OverrideDefaultDescription { get; set; }
        public string IntraCountrySubLocation { get; set; }
        public ExclusionsAdditions InboundServiceExceptions { get; set; }
        public ServiceMappingType MappingType { get; set; }
        
        /// <summary>
        /// Defaults to a ground service mapped as IntraCountry, with empty override and
        /// sub-location texts.
        /// </summary>
        public ServiceItem()
        {
            Service = ServiceType.Ground;
            OverrideDefaultDescription = "";
            IntraCountrySubLocation = "";
            InboundServiceExceptions = new ExclusionsAdditions();
            MappingType = ServiceMappingType.IntraCountry;
        }
    }

    [Serializable]
    public class CountryServiceMappings
    {
        public string CountryCode { get; set; }
        public string CountryDescription { get; set; }
        public List<ServiceItem> Services { get; set; }

        /// <summary>
        /// CountryDescription is left null here, unlike the other strings.
        /// </summary>
        public CountryServiceMappings()
        {
            CountryCode = "";
            Services = new List<ServiceItem>();
        }
    }
    
    

    [Serializable]
    public class ExclusionsAdditions
    {
        public List<string> Excluded { get; set; }
        public List<string> Supported { get; set; }

        public ExclusionsAdditions()
        {
            Excluded = new List<string>();
            Supported = new List<string>();
        }
    }
}
