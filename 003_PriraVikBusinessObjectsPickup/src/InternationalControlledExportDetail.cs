using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class InternationalControlledExportDetail
    {
        public string EntryNumber { get; set; }
        public string ForeignTradeZoneCode { get; set; }
        public bool LicenseOrPermitExpirationDateSpecified { get; set; }
        public DateTime LicenseOrPermitExpirationDate { get; set; }
        public string LicenseOrPermitNumber { get; set; }
        public bool TypeSpecified { get; set; }
        public InternationalControlledExportType Type { get; set; }
    }
}
