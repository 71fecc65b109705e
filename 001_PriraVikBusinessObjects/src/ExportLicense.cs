using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// An export license number and its expiry date; no date means none was given.
    /// </summary>
    [Serializable]
    public class ExportLicense
    {
        [Description("Export License Number")]
        public string LicenseNumber { get; set; }

        [Description("Export License Expiration Date")]
        public DateTime? ExpireDate { get; set; }

        public ExportLicense()
        {
            LicenseNumber = "";
            ExpireDate = null;
        }
    }
}
