/*
 * Describes a city record with its state and country, held both by code and name and as nested
 * objects, plus a postal code range and mask, depot codes and numbers for international and
 * domestic origin and destination, and zone and cluster strings. The constructor sets every string
 * to empty and each depot number to -1, and creates empty Country and State objects. Clone and
 * CloneObject return a copy whose strings are never null.
 */
using PriraVik.BusinessObjects;
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public class City:ICloneable
    {
        
        public string CityName { get; set; }
        [Description("Country or Territory Code")]
        public string CountryCode { get; set; }
        public string StateCode { get; set; }
        /// <summary>
        /// StateID and ID are nullable and start null; CloneObject copies them as they are.
        /// </summary>
        public int? StateID { get; set; }

        public int? ID { get; set; }
        public string StateName { get; set; }

        [Description("Country or Territory")]
        public string CountryName { get; set; }
        public string PostalCode { get; set; }
        
        public Country Country { get; set; }
        public State State { get; set; }
        public City()
        {
            CityName = "";
            CountryCode = "";
            StateCode = "";
            StateID = null;
            ID = null;
            StateName = "";
            CountryName = "";
            PostalCode = "";
            // These properties are declared below the constructor, but declaration order does not
            // affect this assignment.
            PostalCodeStart = "";
            PostalCodeEnd = "";
            PostalCodeMask = "";
            IsCountryPostalAware = false;
            IntOriginDepotAlpha = "";
            // Depot numbers start at -1 rather than 0, and CloneObject copies whatever value they
            // hold.
            IntOriginDepotNumeric=-1;
            IntDestinationDepotAlpha = "";
            IntDestinationDepotNumeric=-1;
            DomOriginDepotAlpha = "";
            DomOriginDepotNumeric=-1;
            DomDestinationDepotAlpha = "";
            DomDestinationDepotNumeric=-1;
            Zone = "";
            Cluster = "";
            Country = new Country();
            State = new State();

        }


        public string PostalCodeStart { get; set; }
        public string PostalCodeEnd { get; set; }
        public string PostalCodeMask { get; set; }
        public bool IsCountryPostalAware { get; set; }
        public string IntOriginDepotAlpha { get; set; }
        public int IntOriginDepotNumeric { get; set; }
        public string IntDestinationDepotAlpha { get; set; }
        public int IntDestinationDepotNumeric { get; set; }
        public string DomOriginDepotAlpha { get; set; }
        public int DomOriginDepotNumeric { get; set; }
        public string DomDestinationDepotAlpha { get; set; }
        public int DomDestinationDepotNumeric { get; set; }
        public string Zone { get; set; }
        public string Cluster{ get; set; }

        /// <summary>
        /// Joins start and end with " - ", e.g. "10000" and "19999" give "10000 - 19999"; with both
        /// empty the result is " - ".
        /// </summary>
        public string PostalRange
        {
            get 
            {
                return PostalCodeStart + " - " + PostalCodeEnd;
            }
        }


        /// <summary>
        /// ICloneable entry point; delegates to CloneObject, so both give the same copy.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }

        /// <summary>
        /// Copies each listed field, replacing null strings with "", so a record whose CityName is
        /// null yields a clone with CityName "".
        /// </summary>
        public City CloneObject()
        {
            City c = new City()
            {

                CityName = this.CityName?? "",
                Cluster = this.Cluster?? "",
                CountryCode = this.CountryCode?? "",
                CountryName = this.CountryName?? "",
                DomDestinationDepotAlpha = this.DomDestinationDepotAlpha?? "",
                DomDestinationDepotNumeric = this.DomDestinationDepotNumeric,
                DomOriginDepotAlpha = this.DomOriginDepotAlpha?? "",
                DomOriginDepotNumeric = this.DomOriginDepotNumeric,
                ID = this.ID,
                IntDestinationDepotAlpha = this.IntDestinationDepotAlpha?? "",
                IntDestinationDepotNumeric = this.IntDestinationDepotNumeric,
                IntOriginDepotAlpha = this.IntOriginDepotAlpha?? "",
                IntOriginDepotNumeric = this.IntOriginDepotNumeric,
                StateID = this.StateID,
                PostalCode = this.PostalCode?? "",
                PostalCodeEnd = this.PostalCodeEnd?? "",
                PostalCodeMask = this.PostalCodeMask?? "",
                PostalCodeStart = this.PostalCodeStart?? "",
                StateCode = this.StateCode?? "",
                StateName = this.StateName?? "",
                Zone = this.Zone??""
            };
            return c;
        }
    }
}
