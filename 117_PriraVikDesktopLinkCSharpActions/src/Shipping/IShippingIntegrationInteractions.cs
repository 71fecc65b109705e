using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Linq;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
    /// <summary>
    /// Raised to ask a screen for an object; the request is carried in the event args.
    /// </summary>
    public delegate void GetObjectFromScreenEvent(GetObjectEventArgs e);

    /// <summary>
    /// The object type to get from the Shipping screen.
    /// </summary>
    public enum GetShippingObjectTypes
    {
        Recipient,
        PaymentType,
        DutyTaxesPaymentType,
        ServiceType,
        PackageType,
        Commodites,
        Packages,
        Shipment,
        NONE,
        LANNEVELScreen_Package,
        LANNEVELScreen_Dimensions,
        LANNEVELScreen_References,
        CommercialInvoice,
        InternationalDocument,
        SpecialServicesShipmentLevel,
        Package,
        AlternateReturnAddress,
        References,
        Dimensions,
        International,
        ETD
    }

    /// <summary>
    /// Lets scripts read objects from the active shipping screen, selected by
    /// GetShippingObjectTypes.
    /// </summary>
    public interface IShippingIntegrationInteractions
    {
        object GetShippingObject(GetShippingObjectTypes type);
        event GetObjectFromScreenEvent GetShippingObjects;
    }

    /// <summary>
    /// Screen name constants. Shipping_LANNEVEL maps to a value without the underscore.
    /// </summary>
    public static class ScreenNames
    {
        public const string Shipping = "Shipping";
        public const string Returns = "Returns";
        public const string Documents = "Documents";
        public const string Commodities = "Commodities";
        public const string International = "International";
        public const string Freight = "Freight";
        /// <summary>
        /// The value is "ShippingLANNEVEL" and does not match the constant's name.
        /// </summary>
        public const string Shipping_LANNEVEL = "ShippingLANNEVEL";
    }
}
