/*
 * Holds a package's tracking, master tracking and open-ship identifiers, plus a flag for whether
 * the package is confirmed.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{
    class BeforeDeletePackage
    {
        public string TrackingNumber { get; set; }
        public string MasterTrackingNumber { get; set; } 
        public string OpenShipID { get; set; }
        public bool ConfirmedPackage { get; set; }

        /// <summary>
        /// Sets every string to empty rather than null, and marks the package as unconfirmed.
        /// </summary>
        public BeforeDeletePackage()
        {
            TrackingNumber = "";
            MasterTrackingNumber = "";
            OpenShipID = "";
            ConfirmedPackage = false;

        }
    }
}
