/*
 * Holds one location found by a search: its address, phone, distance, opening and last drop-off
 * times as text, and yes/no flags for the services offered there. The constructor starts every
 * string except Country as empty and every flag as false. Clone copies each member into a new
 * object. FormattedString joins the name, address, hours and weekday drop-off times into a
 * multi-line text.
 */
using System;
using System.ComponentModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.BusinessObjects.Locator;

namespace PriraVik.BusinessObjects.Locator
{
    /// <summary>
    /// Marks the type for runtime serialization; every member is a string or a bool, and both
    /// serialize as they are.
    /// </summary>
    [Serializable]
    public class Location
    {
        #region Properties
        /// <summary>
        /// Each Description attribute gives the text label for its property, readable through
        /// TypeDescriptor or reflection; changing one changes only that label, never the property
        /// name.
        /// </summary>
        [Description("Saturday Hours")]
        public String SaturdayHours { get; set; }

        [Description("Weekday Hours")]
        public String WeekdayHours { get; set; }

        [Description("Saturday Express Last Drop Off Time")]
        public String ExpressLastDropOffTimeSaturdays { get; set; }

        [Description("Saturday Ground Last Drop Off Time")]
        public String GroundLastDropOffTimesSaturdays { get; set; }

        [Description("Weekday Express Last Drop Off Time")]
        public String ExpressLastDropOffTimeWeekdays { get; set; }

        [Description("Weekday Ground Last Drop Off Time")]
        public String GroundLastDropOffTimesWeekdays { get; set; }

        [Description("Name")]
        public String Name { get; set; }

        [Description("Description")]
        public String Description { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("Address 2")]
        public string Address2 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string Zip { get; set; }

        [Description("Phone Number")]
        public string Phone { get; set; }

        /// <summary>
        /// Country is not set by the constructor, so it is null on a new object, unlike the other
        /// strings; Clone copies whatever it holds.
        /// </summary>
        [Description("Country or Territory")]
        public string Country { get; set; }

        [Description("Distance")]
        public string Distance { get; set; }

        [Description("Express Location")]
        public bool Express { get; set; }

        [Description("Ground Location")]
        public bool Ground { get; set; }

        [Description("Staffed Location")]
        public bool Staffed { get; set; }

        [Description("Self-Service Location")]
        public bool SelfService { get; set; }

        [Description("PriraVik Authorized Shipping Center")]
        public bool AuthorizedShippingCenter { get; set; }

        [Description("Express Hold At Location")]
        public bool HoldAtLocation { get; set; }
 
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

        [Description("Express Location ID")]
        public string LocationID { get; set; }
        #endregion

        /// <summary>
        /// Strings start as empty text rather than null, so a new object read before a search fills
        /// it shows blanks; the bool assignments only repeat the default of false.
        /// </summary>
        public Location()
        {
            this.Name = "";
            this.Description = "";
            this.Address1 = "";
            this.Address2 = "";
            this.City = "";
            this.State = "";
            this.Zip = "";
            this.Phone = "";
            this.Distance = "";
            this.SaturdayHours = "";
            this.WeekdayHours = "";
            this.ExpressLastDropOffTimeSaturdays = "";
            this.ExpressLastDropOffTimeWeekdays = "";
            this.GroundLastDropOffTimesWeekdays = "";
            this.GroundLastDropOffTimesSaturdays = "";
            this.Express = false;
            this.Ground = false;
            this.Staffed = false;
            this.SelfService = false;
            this.AuthorizedShippingCenter = false;
            this.HoldAtLocation = false;
            this.GroundHoldAtLocation = false;
            this.DangerousGoods = false;
            this.SaturdayService = false;
            this.PackingServices = false;
            this.PackingSupplies = false;
            this.ReturnsSystem = false;
            this.LocationID = "";
        }

        #region Clone Object
        /// <summary>
        /// For deep copying results properties for alerting results event.
        /// </summary>
        public Location Clone()
        {
            // Strings are immutable and the other members are bools, so copying each member gives
            // an independent object; a property added to the class must also be copied here, or
            // the clone keeps the constructor's value for it.
            Location Result = new Location();

            Result.SaturdayHours = this.SaturdayHours;
            Result.WeekdayHours = this.WeekdayHours;
            Result.ExpressLastDropOffTimeSaturdays = this.ExpressLastDropOffTimeSaturdays;
            Result.GroundLastDropOffTimesSaturdays = this.GroundLastDropOffTimesSaturdays;
            Result.ExpressLastDropOffTimeWeekdays = this.ExpressLastDropOffTimeWeekdays;
            Result.GroundLastDropOffTimesWeekdays = this.GroundLastDropOffTimesWeekdays;
            Result.Name = this.Name;
            Result.Description = this.Description;
            Result.Address1 = this.Address1;
            Result.Address2 = this.Address2;
            Result.City = this.City;
            Result.State = this.State;
            Result.Zip = this.Zip;
            Result.Phone = this.Phone;
            Result.Country = this.Country;
            Result.Distance = this.Distance;
            Result.Express = this.Express;
            Result.Ground = this.Ground;
            Result.Staffed = this.Staffed;
            Result.SelfService = this.SelfService;
            Result.AuthorizedShippingCenter = this.AuthorizedShippingCenter;
            Result.HoldAtLocation = this.HoldAtLocation;
            Result.GroundHoldAtLocation = this.GroundHoldAtLocation;
            Result.DangerousGoods = this.DangerousGoods;
            Result.SaturdayService = this.SaturdayService;
            Result.PackingSupplies = this.PackingSupplies;
            Result.PackingServices = this.PackingServices;
            Result.ReturnsSystem = this.ReturnsSystem;
            Result.LocationID = this.LocationID;

            return Result;
        }

        #endregion

        #region Formatted String Properties of Object

        /// <summary>
        /// Maps true to "Yes" and false to "No".
        /// </summary>
        private string BoolFormatter(bool v)
        {
            if (v == true)
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }
        /// <summary>
        /// Builds eight lines, each ending in "\n", from the current property values; nothing is
        /// cached, so each read reflects later changes.
        /// </summary>
        public string FormattedString
        {
            get
            {
                string tFormattedString = "";
                tFormattedString = this.Name + "\n";
                tFormattedString += this.Description + "\n";
                // With Address2 empty, this line ends in a space, e.g. Address1 "X" gives "X \n".
                tFormattedString += this.Address1 + " " + this.Address2 + "\n";
                // E.g. City "A", State "B" and Zip "12345" give "A, B  12345", with two spaces
                // before the postal code.
                tFormattedString += this.City + ", " + this.State + "  " + this.Zip + "\n";
                tFormattedString += "Weekday Hours: " + this.WeekdayHours + "\n";
                tFormattedString += "Saturday Hours: " + this.SaturdayHours + "\n";
                // Only the weekday drop-off times appear; the Saturday ones, phone, country,
                // distance and all the flags are left out of this text.
                tFormattedString += "Last Express Drop Off Time: " + this.ExpressLastDropOffTimeWeekdays + "\n";
                tFormattedString += "Last Ground Drop Off Time: " + this.GroundLastDropOffTimesWeekdays + "\n";
                return tFormattedString;
            }
        }
        #endregion
 
    }
}
