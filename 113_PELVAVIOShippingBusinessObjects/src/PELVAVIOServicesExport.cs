/*
 * Groups service offerings, blocked service offerings and blocked special-service types into
 * lists; the constructor creates all three empty so callers can add at once, though the setters
 * still accept null.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects {
    public class PELVAVIOServicesExport
    {
        public List<PELVAVIOServiceOfferings> Services { get; set; }
        public List<PELVAVIOServiceOfferings> BlockedServices { get; set; }
        public List<Enums.SpecialServiceTypes> BlockedSpecialServices { get; set; }

        public PELVAVIOServicesExport()
        {
            Services = new List<PELVAVIOServiceOfferings>();
            BlockedServices = new List<PELVAVIOServiceOfferings>();
            BlockedSpecialServices = new List<Enums.SpecialServiceTypes>();
        }
    }
}
