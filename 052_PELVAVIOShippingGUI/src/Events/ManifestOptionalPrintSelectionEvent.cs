/*
 * Prism event whose payload carries three independent boolean flags, each naming one kind of
 * manifest to print.
 */
using Microsoft.Practices.Prism.Events;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class ManifestOptionalPrintSelectionEvent : CompositePresentationEvent<ManifestOptionalPrintSelectionEventPayload>
    {
    }

    // ----------------------------------------------------

    public class ManifestOptionalPrintSelectionEventPayload
    {
        /// <summary>
        /// All three flags start false, so a publisher has to set each wanted option explicitly.
        /// </summary>
        public ManifestOptionalPrintSelectionEventPayload()
        {
            PrintDetailManifest      = false;
            PrintSummaryManifest     = false;
            PrintPDF417Manifest      = false;
        }

        public bool              PrintDetailManifest     { get; set; }
        public bool              PrintSummaryManifest    { get; set; }
        public bool              PrintPDF417Manifest     { get; set; }
    }
}
