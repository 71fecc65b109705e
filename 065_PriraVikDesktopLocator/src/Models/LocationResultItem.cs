/*
 * Extends a Location with the search input that produced it, so one row holds both a found
 * location and the address it was searched near. The parameterless constructor sets empty strings,
 * index zero and an empty imported-value list. The mapping constructor copies each listed field
 * from a Location, takes the search fields from the request when one is given, and blanks any
 * hours or drop-off time equal to "N/A". ImportValuesToExportOrPrint rebuilds a dictionary from
 * ImportValues on each read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.BusinessObjects.Locator;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Locator.Models
{
    public class LocationResultItem : Location
    {
        /// <summary>
        /// Backing field for ImportValues; the mapping constructor never sets it, so it stays null
        /// there, which ImportValuesToExportOrPrint tolerates.
        /// </summary>
        private List<BatchImportedValue> _ImportValues;

        /// <summary>
        /// Description attributes attach a text label to each property, readable through
        /// reflection.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public int Index { get; set; }

        [Description("Search ID")]
        public string SearchID { get; set; }

        [Description("Search Country or Territory")]
        public string NearCountry { get; set; }

        [Description("Search Address 1")]
        public string NearAddress1 { get; set; }

        [Description("Search City")]
        public string NearCity { get; set; }

        [Description("Search State")]
        public string NearState { get; set; }

        [Description("Search Postal Code")]
        public string NearZip { get; set; }

        public List<BatchImportedValue> ImportValues
        {
            get { return _ImportValues; }
            set { _ImportValues = value; }
        }

        public Dictionary<string, object> ImportValuesToExportOrPrint
        {
            get
            {
                // A new dictionary is built on every get, keyed by each value's Description, so
                // edits to it do not reach ImportValues. A null list gives an empty dictionary. On
                // a duplicate description the first value wins: entries ("Ref", 1) then ("Ref", 2)
                // yield {Ref: 1}.
                var oDictionary = new Dictionary<string, object>();
                if (ImportValues != null)
                {
                    foreach (var importedValue in ImportValues)
                        if (!oDictionary.ContainsKey(importedValue.Description)) oDictionary.Add(importedValue.Description, importedValue.Value);
                }
                return oDictionary;
            }
        }

        public LocationResultItem()
        {
            NearAddress1 = "";
            NearCity = "";
            NearState = "";
            NearZip = "";
            SearchID = "";
            Index = 0;
            ImportValues = new List<BatchImportedValue>();
        }

        /// <summary>
        /// l must not be null because its fields are read unconditionally; r may be null, which
        /// leaves SearchID and every Near property null, since this constructor does not run the
        /// parameterless one.
        /// </summary>
        public LocationResultItem(LocatorRequest r, Location l, int index = 0)
        {
            if (r != null)
            {
                // With no row index, the index is written back onto the request; SearchID then
                // copies the request's index.
                if (r.SearchRowIndex == null)
                    r.SearchRowIndex = index.ToString();
                SearchID = r.SearchRowIndex;
            }
            // Index is set whether or not a request was given.
            Index = index;
            //properties from Locator Location result thatneeds to be mapped
            Address1 = l.Address1;
            Address2 = l.Address2;
            AuthorizedShippingCenter = l.AuthorizedShippingCenter;
            City = l.City;
            Country = l.Country;
            DangerousGoods = l.DangerousGoods;
            Description = l.Description;
            Distance = l.Distance;
            Express = l.Express;
            LocationID = l.LocationID;
            ExpressLastDropOffTimeSaturdays = l.ExpressLastDropOffTimeSaturdays;
            GroundLastDropOffTimesSaturdays = l.GroundLastDropOffTimesSaturdays;
            GroundLastDropOffTimesWeekdays = l.GroundLastDropOffTimesWeekdays;
            // A literal "N/A" becomes an empty string here and for the other drop-off times and
            // hours below; any other value passes through unchanged.
            if (ExpressLastDropOffTimeSaturdays == "N/A") ExpressLastDropOffTimeSaturdays = "";
            ExpressLastDropOffTimeWeekdays = l.ExpressLastDropOffTimeWeekdays;
            if (ExpressLastDropOffTimeWeekdays == "N/A") ExpressLastDropOffTimeWeekdays = "";
            Ground = l.Ground;
            GroundHoldAtLocation = l.GroundHoldAtLocation;
            if (GroundLastDropOffTimesSaturdays == "N/A") GroundLastDropOffTimesSaturdays = "";
            if (GroundLastDropOffTimesWeekdays == "N/A") GroundLastDropOffTimesWeekdays = "";
            HoldAtLocation = l.HoldAtLocation;
            Name = l.Name;
            if (r != null)
            {
                // The request's CountryCode fills NearCountry, and its address fields fill the
                // matching Near properties.
                NearAddress1 = r.Address1;
                NearCity = r.City;
                NearCountry = r.CountryCode;
                NearState = r.State;
                NearZip = r.Zip;
            }
            PackingServices = l.PackingServices;
            PackingSupplies = l.PackingSupplies;
            ReturnsSystem = l.ReturnsSystem;
            SaturdayHours = l.SaturdayHours;
            SaturdayService = l.SaturdayService;
            SelfService = l.SelfService;
            Staffed = l.Staffed;
            State = l.State;
            WeekdayHours = l.WeekdayHours;
            Zip = l.Zip;
            Phone = l.Phone;
            if (WeekdayHours == "N/A") WeekdayHours = "";
            if (SaturdayHours == "N/A") SaturdayHours = "";
        }
    }
}
