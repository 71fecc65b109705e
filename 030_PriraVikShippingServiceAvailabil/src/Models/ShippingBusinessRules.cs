/*
 * Declares a memberless class that runtime serializers accept through its Serializable attribute.
 */
namespace PriraVik.Shipping.ServiceAvailability.Models
{
    using System;

    [Serializable]
    public class ShippingBusinessRules
    {
    }
}
