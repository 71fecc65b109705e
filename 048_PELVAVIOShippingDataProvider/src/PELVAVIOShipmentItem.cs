using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// Represents a shipment
    ///</summary>
    public class PELVAVIOShipmentItem : BaseSecuredItem
    {
        ///<summary>
        /// The shipment ID
        ///</summary>
        [Key]
        public int ID { get; set; }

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
        public DateTime ShipDate { get; set; }


        ///<summary>
        /// Process time
        ///</summary>
        [Required]
        public DateTime ProcessTime { get; set; }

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


        /// <summary>
        /// Required, and defaults to "None" so that a new item passes this check.
        /// </summary>
        [Required]
        [MaxLength(40)]
        public string ShipmentStatus { get; set; }

        /// <summary>
        /// The counts and totals are nullable: null means no value was set, which is distinct from
        /// zero.
        /// </summary>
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

        ///<summary>
        ///XML of the shipment
        ///</summary>
        [MaxLength]
        [Column(TypeName = "ntext")]
        public string ShipmentXML { get; set; }

        [MaxLength(20)]
        public string ManifestID { get; set; }

        /// <summary>
        /// Not nullable, so an item never set explicitly is saved as non-domestic.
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

        /// <summary>
        /// Limited to 256 characters, so longer messages must be shortened before saving.
        /// </summary>
        [MaxLength(256)]
        public string ValidationError { get; set; }

        /// <summary>
        /// Indicates whether this <see cref="PELVAVIOShipmentItem"/> is encrypted.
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
        public PELVAVIOShipmentItem()
        {
            // Empty strings still fail the Required check, because Required rejects empty strings
            // by default. Address1, City, Country and UniqueID must therefore be filled in before
            // saving, while ShipmentStatus and ServiceType default to "None" and pass.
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
            ShipDate = DateTime.Now;
            ProcessTime = DateTime.Now;
            ServiceType = "None";
            PackageCount = null;
            TotalWeight = null;
            ArticleCount = null;
            TotalArticleValue = null;
            TotalVolume = null;
            TotalArticleWeight = null;
            // Null leaves the XML column empty until XML is assigned.
            ShipmentXML = null;
            ShipmentType = "";
            ValidationError = "";
        }


    }
}
