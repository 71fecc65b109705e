using System;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// Result of a test or upload. The defaults describe a failed, not-yet-uploaded attempt.
    /// </summary>
    public class DropProviderUploadStatus
    {
        /// <summary>
        /// Overall status of the upload
        /// </summary>
        public bool Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// The file name that was sent
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Type selected as send method.
        /// </summary>
        public string ProviderType { get; set; }
        /// <summary>
        /// Two Alpha Country Code
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// The account number
        /// </summary>
        public string AccountNumber { get; set; }
        public DropProviderUploadStatus()
        {
            Status = false;
            Message = "Not uploaded.";
            ProviderType = "";
            Country = "";
            AccountNumber = "";
        }
    }
}
