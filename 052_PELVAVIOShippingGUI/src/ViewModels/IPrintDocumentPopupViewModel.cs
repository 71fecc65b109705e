/*
 * View model contract carrying a settable Shipment and a settable PrintAll flag.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public interface IPrintDocumentPopupViewModel : IViewModel
    {
        Shipment Shipment { get; set; }
        bool PrintAll { get; set; }
    }
}
