using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// Represents a shipment without its XML
    ///</summary>
    [Table("PELVAVIOShipmentItems")]
    public class PELVAVIOShipmentItemNoXML : BaseSecuredItem
    {
        ///<summary>
        /// The shipment ID
        ///</summary>
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Like the other fields here, this has to keep the same length limit as the matching
        /// column of PELVAVIOShipmentItem. Both classes map onto the PELVAVIOShipmentItems table.
        /// </summary>
        [MaxLength(70)]
        public string AccountNumber { get; set; }


        [MaxLength(40)]
        public string AccountType { get; set; }

        ///<summary>
        ///Contact name.
        ///</summary>
        [MaxLength(40)]
        public string Contact { get; set; }

        ///<summary>
        ///Company name.
        ///</summary>
        [MaxLength(40)]
        public string Company { get; set; }


        ///<summary>
        ///Address line 1.
        ///</summary>
        [Required]
        [MaxLength(40)]
        public string Address1 { get; set; }


        ///<summary>
        ///Address city.
        ///</summary>
        [Required]
        [MaxLength(40)]
        public string City { get; set; }

        ///<summary>
        ///Address country.
        ///</summary>
        [Required]
        [MaxLength(3)]
        public string Country { get; set; }

        ///<summary>
        ///Address postal code
        ///</summary>
        [MaxLength(15)]
        public string PostalCode { get; set; }

        ///<summary>
        /// Integration ID
        ///</summary>
        [MaxLength(40)]
        public string IntegrationID { get; set; }

        ///<summary>
        /// Unique ID.
        ///</summary>
        [Required]
        [MaxLength(40)]
        public string UniqueID { get; set; }


        ///<summary>
        ///Shipment reference
        ///</summary>
        [MaxLength(40)]
        public string Reference { get; set; }

         ///<summary>
        ///Consignment Number.
        ///</summary>
        [MaxLength(40)]
        public string ConsignmentNumber { get; set; }

        ///<summary>
        /// Ship date
        ///</summary>
        [Required]
        public System.DateTime ShipDate { get; set; }


        ///<summary>
        /// Process time
        ///</summary>
        [Required]
        public System.DateTime ProcessTime { get; set; }

        [Required]
        [MaxLength(120)]
        public string ServiceType { get; set; }

        ///<summary>
        ///Service type code.
        ///</summary>
        [MaxLength(15)]
        public string ServiceCode { get; set; }

        ///<summary>
        ///UserName.
        ///</summary>
        [MaxLength(130)]
        public string UserName { get; set; }


        ///<summary>
        ///GroupName.
        ///</summary>
        [MaxLength(130)]
        public string GroupName { get; set; }


        [Required]
        [MaxLength(40)]
        public string ShipmentStatus { get; set; }

        public int? PackageCount { get; set; }

        public decimal? TotalWeight { get; set; }

        public int? ArticleCount { get; set; }

        ///<summary>
        ///TotalArticleValue.
        ///</summary>
        public decimal? TotalArticleValue { get; set; }

        ///<summary>
        ///TotalArticleWeight.
        ///</summary>
        public decimal? TotalArticleWeight { get; set; }

        public decimal? TotalVolume { get; set; }

        /// <summary>
        /// Like the other fields here, this must keep matching the PELVAVIOShipmentItem mapping,
        /// because both classes use the same table.
        /// </summary>
        [MaxLength(20)]
        public string ManifestID { get; set; }

        /// <summary>
        /// Not nullable, so an item never set explicitly reads and saves as non-domestic.
        /// </summary>
        public bool Domestic { get; set; }

        /// <summary>
        /// Gets or sets the sender identifier.
        /// </summary>
        /// <value>The sender identifier.</value>
        [MaxLength(50)]
        public string SenderID { get; set; }

        /// <summary>
        /// Gets or sets the type of the shipment.
        /// </summary>
        /// <value>The type of the shipment.</value>
        [MaxLength(10)]
        public string ShipmentType { get; set; }

        [MaxLength(256)]
        public string ValidationError { get; set; }

        /// <summary>
        /// Indicates whether this <see cref="PELVAVIOShipmentItemNoXML"/> is encrypted.
        /// </summary>
        /// <value><c>true</c> if self encrypted; otherwise, <c>false</c>.</value>
        public bool Encrypt { get { return InjectionIndex.HasValue && InjectionIndex.Value > -1; } }

        /// <summary>
        /// Gets or sets the injection index.
        /// </summary>
        /// <value>The injection index.</value>
        public int? InjectionIndex { get; set; }

        ///<summary>
        ///Constructor to set defaults
        ///</summary>
        public PELVAVIOShipmentItemNoXML()
        {
            // Mirrors the PELVAVIOShipmentItem defaults, minus the XML. Empty strings still fail
            // the Required check on Address1, City, Country and UniqueID, so those must be set
            // before saving.
            AccountNumber = "";
            AccountType = "";
            Contact = "";
            Company = "";
            IntegrationID = "";
            Address1 = "";
            City = "";
            PostalCode = "";
            Country = "";
            UserName = "";
            GroupName = "";
            ShipmentStatus = "None";
            UniqueID = "";
            Reference = "";
            ConsignmentNumber = "";
            // Both dates default to local time at construction, not UTC.
            ShipDate = System.DateTime.Now;
            ProcessTime = System.DateTime.Now;
            ServiceType = "None";
            PackageCount = null;
            TotalWeight = null;
            ArticleCount = null;
            TotalArticleValue = null;
            TotalVolume = null;
            TotalArticleWeight = null;
            ShipmentType = "";
            ValidationError = "";
        }
    }
}
