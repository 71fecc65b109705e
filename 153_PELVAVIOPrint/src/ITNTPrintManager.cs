using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print;

namespace PELVAVIO.Print
{
    /// <summary>
    /// The print DLL's entry point, registered by this module and by 147's PrintManager, which calls
    /// these members: documents (labels, con notes, invoices, manifests) for a batch of print items.
    /// </summary>
    public interface ITNTPrintManager
    {
        List<PrintResponse> GetPrintDocuments(List<PrintItem> requests);

        void SetCustomOptions(List<CustomOption> options);

        string GetPelvavioDllVersion();

        string GetBase64Encode(string plainText);

        string GetBase64Decode(string base64EncodedData);

        void BuildSampleExtendedTemplate();
    }
}
