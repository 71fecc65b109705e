/*
 * Describes one batch location search: the address to search near, how many results to return, and
 * which services or kinds of location to filter on. The Description attributes give each member a
 * readable label. The constructor fills every member with a default, so a new request is usable
 * before anything else is set. LocatorBatchProvider.ProcessItem reads the request and maps each
 * member onto the business-layer LocatorRequest.
 */
namespace PriraVik.Desktop.Locator.Models
{
    using PriraVik.Client.Infrastructure.Settings;
    using System;
    using System.Windows.Controls;
    using System.ComponentModel;

    public class BatchLocatorRequest
    {      
        [Description("Transaction ID")]
        public string SearchID { get; set; }
        
        [Description("Maximum Number Of Results")]
        public int MaximumNumberReturned { get; set; }
        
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
        
        [Description("Service Type")]
        public ServiceType ServiceType { get; set; }
        
        [Description("Location Type")]
        public LocationType LocationType { get; set; }
        
        [Description("Express Hold At Location")]
        public bool HoldAtLocation = false;
        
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
        

        /// <summary>
        /// Strings start empty rather than null, and enums start as None. LocatorBatchProvider maps
        /// each None onto a NONE value; ServiceType.None gets there through the switch default.
        /// </summary>
        public BatchLocatorRequest()
        {
            // Each request gets its own GUID. FormatItem stamps it on every result row, so rows
            // can be traced back to the request that produced them.
            this.SearchID = Guid.NewGuid().ToString();
            // Five results unless overridden; ProcessItem passes this count through unchanged.
            this.MaximumNumberReturned = 5;
            this.CountryCode = "US";
            this.Address1 = "";
            this.City = "";
            this.State = "";
            this.Zip = "";
            this.ServiceType = ServiceType.None;
            this.LocationType = LocationType.None;
            this.HoldAtLocation = false;
            this.GroundHoldAtLocation = false;
            this.DangerousGoods = false;
            this.SaturdayService = false;
            this.PackingSupplies = false;
            this.PackingServices = false;
            this.ReturnsSystem = false;
            this.RedirectToHoldLocation = RedirectToHoldLocationType.None;
            this.SearchSameStateOnly = false;
        }
    }
}
