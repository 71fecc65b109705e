/*
 * Uploads through one provider or all of them, with UploadAll returning a list of statuses, and
 * tests a provider chosen by its settings ID.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IEDIUploadWithDropProvider
    {
        DropProviderUploadStatus Upload(EDIUploadParameters parameters);
        List<DropProviderUploadStatus> UploadAll(EDIUploadParameters parameters);
        DropProviderUploadStatus Test(string settingsID);
    }
}
