/*
 * Declares a serializable class with no fields, properties or behaviour.
 */
namespace PriraVik.Shipping.ServiceAvailability.Models
{
    using System;

    [Serializable]
    public class DocumentCommodity
    {
    }
}
