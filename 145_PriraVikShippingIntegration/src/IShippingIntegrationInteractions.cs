namespace PriraVik.Shipping.Integration
{
    /// <summary>
    /// GetShippingObjectTypes contains values for different objects which can be obtained from the Shipping Module
    /// </summary>
    public enum GetShippingObjectTypes
    {
        /// <summary>
        /// Will return Recipient object
        /// </summary>
        Recipient,

        /// <summary>
        /// Will return PaymentType object
        /// </summary>
        PaymentType,

        /// <summary>
        /// Will return DutiesTaxesType object
        /// </summary>
        DutyTaxesPaymentType,

        /// <summary>
        /// Will return ServiceType object
        /// </summary>
        ServiceType,

        /// <summary>
        /// Will return PackageType object
        /// </summary>
        PackageType,

        /// <summary>
        /// Will return commodity object
        /// </summary>
        Commodites,

        /// <summary>
        /// Will return the list of packages from the screens
        /// </summary>
        Packages,

        /// <summary>
        /// Will return shipment object 
        /// </summary>
        Shipment,

        /// <summary>
        /// Will return no object
        /// </summary>
        NONE,

        /// <summary>
        /// Will return package from the shipping screen package
        /// </summary>
        LANNEVELScreen_Package,

        /// <summary>
        /// Will return Dimensions from the shipping screen package
        /// </summary>
        LANNEVELScreen_Dimensions,

        /// <summary>
        /// Will return References from the shipping screen package
        /// </summary>
        LANNEVELScreen_References,

        /// <summary>
        /// Will return CommercialInvoice from the WITT screen
        /// </summary>
        CommercialInvoice,

        /// <summary>
        /// Will return InternationalDocument from the WITT screen
        /// </summary>
        InternationalDocument,

        /// <summary>
        /// Will return shipment level special services
        /// </summary>
        SpecialServicesShipmentLevel,

        /// <summary>
        /// Will return package object
        /// </summary>
        Package,

        /// <summary>
        /// Will return Address
        /// </summary>
        AlternateReturnAddress,
        
        /// <summary>
        /// Will return internal references
        /// </summary>
        References,

        /// <summary>
        /// Will return dimensions
        /// </summary>
        Dimensions,

        /// <summary>
        /// Will return international 
        /// </summary>
        International,

        /// <summary>
        /// Will return Electronic Trade Document
        /// </summary>
        ETD
    }

    /// <summary>
    /// Defines the event which will be called on a request of a shipment object
    /// </summary>
    /// <param name="e">The event argument carries the ShippingObject and the ShippingObjectType</param>
    public delegate void GetObjectFromScreenEvent(GetObjectEventArgs e);

    /// <summary>
    /// An interface for Shipping Integration Interactions. This interface is not accessible to the public. This interface is for the internal use of Station Manager
    /// and has been kept public due, only and only because if any third party wants to use it for their own module.
    /// </summary>
    public interface IShippingIntegrationInteractions
    {
        /// <summary>
        /// For a given shipping object type, this method will return the object. For example if the client wants to get the
        /// object of Commodity then he has to call GetShippingObject(GetShippingObjectTypes.Commodites). If there is no 
        /// object which matches the required type then this method will return null. 
        /// </summary>
        /// <param name="type">get shipping object type</param>
        /// <returns>Object containing instance of Commodity</returns>
        object GetShippingObject(GetShippingObjectTypes type);

        /// <summary>
        /// Defines an event that is fired when a client asks for a shipping object
        /// </summary>
        event GetObjectFromScreenEvent GetShippingObjects;
    }
}
