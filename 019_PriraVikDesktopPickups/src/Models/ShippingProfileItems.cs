/*
 * Declares the user-profile settings of the Pickups module. The constructor sets the module name
 * and then registers each setting through the base class helpers AddBool, AddEnum, AddString and
 * AddInt. Each call passes a key, a display label and a behaviour array, and enum settings also
 * pass their enum type. Every registration passes the same User array.
 */
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.Enums;
using PriraVik.BusinessObjects.UserProfile;
using ScreenLookupState = PriraVik.BusinessObjects.Shipping.ScreenLookupState;
using System;

namespace PriraVik.Desktop.Pickups.Models
{
    public class ShippingProfileItems : ModuleProfileItemsBase
    {
        /// <summary>
        /// Sets ModuleName from the shared ModuleName.Name constant before any setting is
        /// registered.
        /// </summary>
        public ShippingProfileItems()
        {
            ModuleName = Desktop.Pickups.Models.ModuleName.Name;
            PopulateCollection();
        }

        #region Behaviours

        /// <summary>
        /// Builds four behaviour arrays, but only User is passed to the registrations below.
        /// </summary>
        private void PopulateCollection()
        {
            PriraVik.BusinessObjects.UserProfile.Behaviours[] Admin = new PriraVik.BusinessObjects.UserProfile.Behaviours[]
            {PriraVik.BusinessObjects.UserProfile.Behaviours.Admin};

            // User holds None and Admin.
            PriraVik.BusinessObjects.UserProfile.Behaviours[] User = new PriraVik.BusinessObjects.UserProfile.Behaviours[]
            {PriraVik.BusinessObjects.UserProfile.Behaviours.None, PriraVik.BusinessObjects.UserProfile.Behaviours.Admin};

            PriraVik.BusinessObjects.UserProfile.Behaviours[] Supervisor = new PriraVik.BusinessObjects.UserProfile.Behaviours[]
            {
                PriraVik.BusinessObjects.UserProfile.Behaviours.None, PriraVik.BusinessObjects.UserProfile.Behaviours.Admin,
                PriraVik.BusinessObjects.UserProfile.Behaviours.Supervisor
            };

            PriraVik.BusinessObjects.UserProfile.Behaviours[] WebLogin = new PriraVik.BusinessObjects.UserProfile.Behaviours[]
            {
                PriraVik.BusinessObjects.UserProfile.Behaviours.None, PriraVik.BusinessObjects.UserProfile.Behaviours.WebAdd,
                PriraVik.BusinessObjects.UserProfile.Behaviours.WebAll
            };

            // The only boolean setting. Besides User, it passes true and a single Admin behaviour.
            AddBool("PickWSProduction_09092015", "Allow Production Shipping", User, true, PriraVik.BusinessObjects.UserProfile.Behaviours.Admin);
            AddEnum("PickWgUnit_09092015", "Total Weight Units", User, typeof(WeightUnits));
            AddString("PickNoPkg_09092015", "Number Of Packages", User);
            AddString("PickTltWgt_09092015", "Total Weight", User);
            AddString("PickRtHour_09092015", "Ready Time Hour", User);
            AddString("PickRtMin_09092015", "Ready Time Minutes", User);
            AddEnum("PickRtUnit_09092015", "Ready Time AM/PM", User,  typeof(AmPm));
            AddInt("Purge_09232015", "Purge Number of Days to Keep", User);
            AddString("PickCTHour_09092015", "Close Time Hours", User);
            AddString("PickCtMin_09092015", "Close Time Minutes", User);
            AddEnum("PickCTUnit_09092015", "Close Time AM/PM", User, typeof(AmPm));
            // ScreenLookupState comes from the Shipping namespace through the using alias at the
            // top of the file.
            AddEnum("PickAdIng_0902015", "Address/Integration Field", User, typeof(ScreenLookupState));
            AddEnum("PickPkgLoc_09092015", "Package Location", User, typeof(PickupBuildingLocationType));
            AddEnum("PickBldPart_09092015", "Building Part", User, typeof(BuildingPartCode));
            AddString("PickBldPrtDsc_09092015", "Building Part Description", User);
            AddString("PickRemark_09092015", "Courier Remarks", User);

            AddEnum("PickTrkType_09092015", "Express Freight Truck Type", User, typeof(TruckType));
            AddEnum("PickTrlSize_09092015", "Express Freight Trailer Size", User, typeof(TrailerSizeType));
            AddEnum("PickCarrier_09092015", "Carrier", User, typeof(CarrierType));
            AddEnum("PickSrvType_09092015", "Express Freight Service Type", User, typeof(PriraVik.BusinessObjects.Pickup.ServiceType));
        }

        #endregion
    }

    /// <summary>
    /// Holds the module name as a constant, so the profile items and other code refer to the same
    /// "Pickups" string.
    /// </summary>
    public class ModuleName
    {
        public const string Name = "Pickups";
    }
}
