/*
 * Shared list of selected commodities, with a Populated flag telling whether it has been filled.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    public interface IBatchCommoditiesCollection
    {
        List<Commodity> SelectedCommodities { get; set; }
        bool Populated { get; set; }

    }
}
