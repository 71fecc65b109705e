/*
 * Carries the inputs that every ITNTAvailableService method receives. The constructor sets the
 * origin and destination to new Location objects, the weight to zero, a new service type, a new
 * money value, and the Commodities content type. SelectedSpecialServices is not set, so it stays
 * null until a caller assigns it. AvailableService reads only ServiceType and Domestic.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.ServiceAvailability.Models
{
    public class AvailabilityRequest
    {
        #region  Ctor

        public AvailabilityRequest()
        {
            AlternateSettingsFolder = "";

            // Both locations are non-null from the start, so Domestic takes the country comparison
            // path unless a caller sets them to null.
            Destination = new Location();
            Origin = new Location();

            Weight = 0;
            ServiceType = new PELVAVIOServiceType();
            DeclaredValue = new PELVAVIOMoney();
            DocumentOrCommodity = CommodityDocuments.Commodities;
        }
        #endregion

        #region Destination Location
        [System.ComponentModel.Description("Recipient / Destination")]
        public Location Destination { get; set; }

        #endregion
        #region Origin Location

        [System.ComponentModel.Description("Sender / Origin")]
        public Location Origin { get; set; }

        #endregion
        #region Weight
        [System.ComponentModel.Description("Weight")]
        public decimal Weight { get; set; }

        #endregion
        #region Service Type
        [System.ComponentModel.Description("Service Type")]
        public PELVAVIOServiceType ServiceType { get; set; }


        #endregion
        #region DeclaredValue
        [System.ComponentModel.Description("Declared Value")]
        public PELVAVIOMoney DeclaredValue { get; set; }
        #endregion
        #region DocumentOrCommodity
        [System.ComponentModel.Description("Document or Commodity")]
        public CommodityDocuments DocumentOrCommodity { get; set; }

        #endregion
        #region SelectedSpecialServices
        [System.ComponentModel.Description("Selected Special Services")]
        public List<SpecialServiceTypes> SelectedSpecialServices { get; set; }


        #endregion
        #region ShipmentType
        [System.ComponentModel.Description("Shipment Type")]
        public ShimentType ShipmentType { get; set; }
        #endregion
        #region AlternateSettingsFolder
        public string AlternateSettingsFolder { get; set; }
        #endregion

        public bool Domestic
        {
            get
            {
                // A missing location or country counts as domestic rather than throwing, so
                // incomplete input falls into the domestic branch of GetServices.
                if (Destination == null || Destination.CountryCode == null)
                    return true;
                if (Origin == null || Origin.CountryCode == null)
                    return true;
                // The comparison ignores case and surrounding spaces: " us" against "US " gives
                // true, while "US" against "CA" gives false.
                return Destination.CountryCode.Trim().ToUpper() == Origin.CountryCode.Trim().ToUpper();
            }
        }
    }
}
