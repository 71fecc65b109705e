/*
 * Defines a Prism composite presentation event whose payload is a NAFTACertificateOfOrigin.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Shipping.Models;

namespace PriraVik.Desktop.Shipping.Events
{
    public class UpdateNafataEvent : CompositePresentationEvent<NAFTACertificateOfOrigin>
    {
    }
}
