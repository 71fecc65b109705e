using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print;

namespace PELVAVIO.Shipping.ShippingProvider.Utilities
{
    /// <summary>
    /// The shipping provider's way to the print DLL (PrintManager logs each batch).
    /// </summary>
    public interface IPrintManager
    {
        List<PrintResponse> PrintDocuments(List<PrintItem> requests);

        List<PrintResponse> PrintDocumentsUnitTest(List<PrintItem> requests);

        void BuildSampleExtendedTemplate();

        void SetCustomOptions(List<CustomOption> options);

        string GetVersion();

        string GetBase64Encode(string plainText);

        string GetBase64Decode(string base64EncodedData);
    }
}
