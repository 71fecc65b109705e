/*
 * Describes the view model behind the multi-piece package panel: the package being edited, its
 * dimension and signature choices, and lists of invoice, PO and reference values. The alias
 * directives bind Dimensions, SignatureTypes and the other aliased names to the
 * PriraVik.BusinessObjects.Shipping types. An alias takes precedence over a type of the same name
 * from the other imported namespaces.
 */
using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;
using Money = PriraVik.BusinessObjects.Shipping.Money;
using WeightType = PriraVik.BusinessObjects.Shipping.WeightType;
using DimensionMeasurementType = PriraVik.BusinessObjects.Shipping.DimensionMeasurementType;
using SignatureTypes = PriraVik.BusinessObjects.Shipping.SignatureTypes;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Shipping.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public interface IMPSViewModel : IViewModel
    {
        /// <summary>
        /// Shared focus flags, so the panel can move focus among the LANNEVEL_ controls.
        /// </summary>
        ShipScreenFocus ShipScreenFocusManager { get; set; }

        LANNEVELPackage CurrentLANNEVELPackage { get; set; }

        ObservableCollection<Dimensions> DimensionList { get; set; }
        SpecialServicesVisibility AllowedSpecialServices { get; set; }
        ObservableCollection<string> InvoiceNumbers { get; set; }
        ObservableCollection<string> PONumbers { get; set; }
        ObservableCollection<string> References { get; set; }

        ObservableCollection<SignatureTypes> SignatureOptions { get; set; }

        /// <summary>
        /// A plain List, so changing its contents raises no collection-change notification, unlike
        /// the ObservableCollection properties above.
        /// </summary>
        List<ReferenceItem> ReferenceDatabase { get; set; }
    }
}
