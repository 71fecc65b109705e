/*
 * Prism event that hands subscribers a list of shipping Commodity objects when published.
 */
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Desktop.Rating.Events
{
    public class UpdateInternationalCommoditiesEvent : CompositePresentationEvent<List<PriraVik.BusinessObjects.Shipping.Commodity>>
    {
    }

}
