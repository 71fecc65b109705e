using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    /// <summary>
    /// Event asking for a shipment's documents to be printed.
    /// </summary>
    public class PrintDocuments : CompositePresentationEvent<PrintDocumentsPayload>
    {
    }

    public class PrintDocumentsPayload
    {
        public Shipment shipment { get; set; }
        /// <summary>
        /// Public field that backs PrintAll. Writing either one changes both.
        /// </summary>
        public bool _PrintAll;

        public bool PrintAll
        {
            get { return _PrintAll; }
            set { _PrintAll = value; }
        }

        /// <summary>
        /// The unique IDs of the packages to print; null prints every package.
        /// </summary>
        public System.Collections.Generic.List<string> PackageIDsToPrint { get; set; }

        /// <summary>
        /// Set when the request comes from a Link reference search rather than the screen.
        /// </summary>
        public bool FromLink { get; set; }
    }
}
