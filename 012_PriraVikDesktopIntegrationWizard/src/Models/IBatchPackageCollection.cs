/*
 * Shared list of selected BoxItem entries, with a Populated flag telling whether it has been
 * filled.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    public interface IBatchPackageCollection
    {
        List<BoxItem> SelectedBoxes { get; set; }
        bool Populated { get; set; }

    }
}
