/*
 * Carries the input for one EDI upload. This covers the data as a MemoryStream or as a file path
 * and name, the country, account and trading partner details that FormatSettings adds to the
 * provider settings, and the ID of the stored provider configuration. UploadType starts as Stream,
 * every string starts empty rather than null, and the stream starts null.
 */
using System.IO;
using PriraVik.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class EDIUploadParameters
    {
        public EDIUploadFileType UploadType{ get; set; }

        public MemoryStream EDIStream { get; set; }

        public string UploadFilePath { get; set; }

        public string UploadFileName { get; set; }

        public string CountryCode { get; set; }

        public string AccountNumber { get; set; }

        public string TradingPartnerID { get; set; }

        public string UploadProviderSettingsID { get; set; }

        public PELVAVIOAccountType PELVAVIOAccountType { get; set; }

        public string ManifestID { get; set; }

        public EDIUploadParameters()
        {
            UploadType = EDIUploadFileType.Stream;
            EDIStream = null;
            UploadFileName = "";
            UploadFilePath = "";
            CountryCode = "";
            AccountNumber = "";
            TradingPartnerID = "";
            UploadProviderSettingsID = "";
            PELVAVIOAccountType = default(PELVAVIOAccountType);
            ManifestID = string.Empty;
        }

        /// <summary>
        /// Copies member by member. EDIStream is copied as a reference, so every copy reads and
        /// moves the position of one shared MemoryStream.
        /// </summary>
        public EDIUploadParameters CloneObject()
        {
            EDIUploadParameters p = new EDIUploadParameters()
            {
                UploadType=UploadType,
                EDIStream = EDIStream,
                UploadFileName=UploadFileName,
                UploadFilePath=UploadFilePath,
                CountryCode=CountryCode,
                AccountNumber=AccountNumber,
                TradingPartnerID=TradingPartnerID,
                UploadProviderSettingsID=UploadProviderSettingsID,
                PELVAVIOAccountType=PELVAVIOAccountType,
                ManifestID=ManifestID
                
            };
            return p;
        }
    }
}
