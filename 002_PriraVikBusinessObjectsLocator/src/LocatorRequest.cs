/*
 * Holds the criteria for one location search: the search type, a phone number or an address with
 * country code, the wanted kind of location, carrier, services, hold options, radius and a cap on
 * the number of results. The constructor sets only that cap, to 20; every other member keeps its
 * type's default.
 */
using System;
using System.ComponentModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.BusinessObjects.Locator
{
    public class LocatorRequest
    {
        #region Public Properties

        [Description("Search Row Identifier")]
        public string SearchRowIndex { get; set; }

        [Description("Maximum Number Of Results")]
        public int MaximumNumberReturned { get; set; }

        [Description("Search Type")]
        public LocationSearchType SearchType { get; set; }

        [Description("Phone Number")]
        public string PhoneNumber { get; set; }

        [Description("Country or Territory Code")]
        public string CountryCode { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State/Province")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string Zip { get; set; }

        public bool StaffedLocation { get; set; }

        public bool CopyAndPrintCenter { get; set; }

        public bool DropBoxLocation { get; set; }

        public ServiceType Carrier { get; set; }

        [Description("Location Type")]
        public LocationType LocationType { get; set; }

        /// <summary>
        /// Declared as a field, not a property, so code that reads this object's properties through
        /// TypeDescriptor or GetProperties does not see it or its Description.
        /// </summary>
        [Description("Express Hold At Location")]
        public bool HoldAtLocation;

        [Description("Ground Hold At Location")]
        public bool GroundHoldAtLocation { get; set; }

        [Description("Dangerous Goods")]
        public bool DangerousGoods { get; set; }

        [Description("Saturday")]
        public bool SaturdayService { get; set; }

        [Description("Packing Supplies")]
        public bool PackingSupplies { get; set; }

        [Description("Packaging Services")]
        public bool PackingServices { get; set; }

        [Description("Return Services")]
        public bool ReturnsSystem { get; set; }

        [Description("Redirect To Hold")]
        public RedirectToHoldLocationType RedirectToHoldLocation { get; set; }

        [Description("Same State Only")]
        public bool SearchSameStateOnly { get; set; }

        [Description("Radius")]
        public Radius Radius { get; set; }
        #endregion

        /// <summary>
        /// Every enum member starts at its value 0: SearchType None, LocationType All, Carrier All,
        /// RedirectToHoldLocation None. The strings start as null, unlike in Location.
        /// </summary>
        public LocatorRequest()
        {
            this.MaximumNumberReturned = 20;
        }
    }
}
