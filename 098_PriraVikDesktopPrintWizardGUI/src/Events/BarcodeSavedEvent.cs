// The barcode set up for one printed column: BarcodePopupViewModel publishes it and
// EditMappingPopupViewModel subscribes to it.
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.PrintWizard.GUI.Events
{
    public class BarcodeSavedEvent : CompositePresentationEvent<BarcodeSavedEventPayload> { }

    public class BarcodeSavedEventPayload
    {
        /// <summary>ID of the column mapping the barcode belongs to.</summary>
        public string UniqueID { get; set; }
        public PriraVik.DataHelper.Printing.Barcode Barcode { get; set; }
        public int MaxWidth { get; set; }
    }
}
