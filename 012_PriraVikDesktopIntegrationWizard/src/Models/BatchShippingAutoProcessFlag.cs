namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    /// <summary>
    ///  Auto process flag that should be managed by the import services
    /// </summary>
    public class BatchShippingAutoProcessFlag : IBatchShippingAutoProcessFlag
    {
        /// <summary>
        /// Are we processing shipments?
        /// </summary>
        public bool ProcessingShipments
        {
            get;
            set;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public BatchShippingAutoProcessFlag()
        {
            ProcessingShipments = false;
        }
    }
}
