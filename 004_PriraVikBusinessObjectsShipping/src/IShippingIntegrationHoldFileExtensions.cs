namespace PriraVik.BusinessObjects.Shipping
{
    public interface IShippingIntegrationHoldFileExtensions
    {
        /// <summary>
        /// 3rd party email label hold file custom information
        /// </summary>
        void BeforeBatchSendToHold(ref Shipment shipment, ref bool proceed);
    }
}
