/*
 * Serializable record of one shipped article: quantity, item and customs values, weight,
 * classification and origin codes, dangerous-goods fields, export licence details and three
 * invoice text lines.
 */
using PriraVik.BusinessObjects;
using System;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.DataProvider.Models
{
    [Serializable]
    public class PELVAVIOArticlesBackup
    {
        public string UniqueName { get; set; }
        public PELVAVIOMoney CustomsValue { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public PELVAVIOMoney ItemValue { get; set; }
        public double ItemWeight { get; set; }
        public string HarmonizedCode { get; set; }
        public string OriginCountryCode { get; set; }
        public ExportLicense ExportLicenseInfo { get; set; }
        public string UNNumber { get; set; }
        public string PackingGroup { get; set; }
        public string InvoiceDescription1 { get; set; }
        public string InvoiceDescription2 { get; set; }
        public string InvoiceDescription3 { get; set; }

        /// <summary>
        /// Every string except UniqueName starts empty, the numbers start at zero and each object
        /// member is created, so a new instance's only null member is UniqueName.
        /// </summary>
        public PELVAVIOArticlesBackup()
        {
            Code = "";
            Description = "";
            Quantity = 0;
            // ItemValue and CustomsValue each get their own PELVAVIOMoney instance rather than
            // sharing one.
            ItemValue = new PELVAVIOMoney();
            CustomsValue = new PELVAVIOMoney();
            ItemWeight = 0.0;
            OriginCountryCode = "";
            HarmonizedCode = "";
            UNNumber = "";
            PackingGroup = "";
            ExportLicenseInfo = new ExportLicense();
            InvoiceDescription1 = "";
            InvoiceDescription2 = "";
            InvoiceDescription3 = "";
        }
    }
}
