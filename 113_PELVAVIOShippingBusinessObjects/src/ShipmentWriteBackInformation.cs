using System;
using PriraVik.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Represents a write back information of the full shipment object for displaying on grid and sorting/filtering
    /// </summary>
    [Serializable()]
    public class ShipmentWriteBackInformation : INotifyPropertyChanged
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DescriptionAttribute("Database ID")]
        public int DatabaseID { get; set; }

        /// <summary>
        /// Contact
        /// </summary>
        [DescriptionAttribute("Contact")]
        public string Contact { get; set; }

        /// <summary>
        /// Company
        /// </summary>
        [DescriptionAttribute("Company")]
        public string Company { get; set; }

        /// <summary>
        /// Address 1 field
        /// </summary>
        [DescriptionAttribute("Address 1")]
        public string Address1 { get; set; }

        /// <summary>
        /// City Field
        /// </summary>
        [DescriptionAttribute("City")]
        public string City { get; set; }

        /// <summary>
        /// Country Field
        /// </summary>
        [DescriptionAttribute("Country")]
        public string Country { get; set; }
        
        /// <summary>
        /// Postal Code
        /// </summary>
        [DescriptionAttribute("Postal Code")]
        public string PostalCode { get; set; }

        /// <summary>
        /// Integration ID
        /// </summary>
        [DescriptionAttribute("Integration ID")]
        public string IntegrationID { get; set; }

        /// <summary>
        /// Unique ID
        /// </summary>
        [DescriptionAttribute("Unique ID")]
        public string UniqueID { get; set; }

        /// <summary>
        /// Reference
        /// </summary>
        [DescriptionAttribute("Reference")]
        public string Reference { get; set; }

        /// <summary>
        /// Consignment number
        /// </summary>
        [DescriptionAttribute("Consignment Number")]
        public string ConsignmentNumber { get; set; }

        /// <summary>
        /// Ship date
        /// </summary>
        [DescriptionAttribute("Ship Date")]
        public DateTime ShipDate { get; set; }

        /// <summary>
        /// Process Time 
        /// </summary>
        [DescriptionAttribute("Process Time")]
        public DateTime ProcessTime { get; set; }

        /// <summary>
        /// Service Type Description
        /// </summary>
        [DescriptionAttribute("Service Type Description")]
        public string ServiceDescription { get; set; }

        /// <summary>
        /// Account Number
        /// </summary>
        [DescriptionAttribute("Account Number")]
        public string AccountNumber { get; set; }

        /// <summary>
        /// Account Type
        /// </summary>
        [DescriptionAttribute("Account Type")]
        public PELVAVIOAccountType AccountType { get; set; }

        /// <summary>
        /// Username
        /// </summary>
        [DescriptionAttribute("UserName")]
        public string UserName { get; set; }

        /// <summary>
        /// Group name
        /// </summary>
        [DescriptionAttribute("Group Name")]
        public string GroupName { get; set; }

        /// <summary>
        /// Returns or updates the shipment status
        /// </summary>
        [DescriptionAttribute("Shipment Status")]
         public ShipmentStatus ShipmentStatus { get; set; }

        /// <summary>
        /// Package Count
        /// </summary>
        [DescriptionAttribute("Package Count")]
         public int? PackageCount { get; set; }

        /// <summary>
        /// Total Weight
        /// </summary>
         [DescriptionAttribute("Total Shipment Weight")]
        public decimal? TotalWeight { get; set; }

        /// <summary>
        /// Article count
        /// </summary>
         [DescriptionAttribute("Article Count")]
        public int? ArticleCount { get; set; }

        /// <summary>
        /// Total Value (sum of articles quantity * articles value
        /// </summary>
         [DescriptionAttribute("Total Customs Value")]
        public decimal? TotalArticleValue { get; set; }

        /// <summary>
        /// Returns the total volume
        /// </summary>
         [DescriptionAttribute("Total Shipment Volume")]
        public decimal? TotalVolume { get; set; }

        /// <summary>
        /// Total articles weight (without deducting packaging)
        /// </summary>
         [DescriptionAttribute("Total Article Weight")]
        public decimal? TotalArticleWeight { get; set; }

        /// <summary>
        /// Shipment object (all the shipment information)
        /// </summary>
         [DescriptionAttribute("Shipment Object")]
        public Shipment Shipment { get; set; }

        /// <summary>
        /// Manifest ID
        /// </summary>
         [DescriptionAttribute("Manifest ID")]
        public string ManifestID { get; set; }

        /// <summary>
        /// Service Code
        /// </summary>
         [DescriptionAttribute("Service Code")]
        public string ServiceCode { get; set; }

        /// <summary>
        /// True if the shipment is domestic ( sender and receiver country is the same )
        /// </summary>
         [DescriptionAttribute("Domestic/International Flag")]
         public bool Domestic { get; set; }

        /// <summary>
        /// Sender ID
        /// </summary>
         [DescriptionAttribute("Sender ID")]
        public string SenderID { get; set; }

        /// <summary>
        /// Edit is possible
        /// </summary>
         [DescriptionAttribute("CanEdit")]
        public bool CanEdit { get; set; }

        /// <summary>
        /// It's possible to ship
        /// </summary>
         [DescriptionAttribute("CanShip")]
        public bool CanShip { get; set; }

        /// <summary>
        /// It's possible to print
        /// </summary>
         [DescriptionAttribute("CanPrint")]
        public bool CanPrint { get; set; }

        /// <summary>
        /// It's possible to delete
        /// </summary>
         [DescriptionAttribute("CanDelete")]
        public bool CanDelete { get; set; }

        [DescriptionAttribute("Shipment Type")]
        public ShimentType ShipmentType { get; set; }

        [DescriptionAttribute("Validation Error")]
        public string ValidationError { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ShipmentWriteBackInformation()
        {
            // -2 is the starting DatabaseID for a new row.
            DatabaseID = -2;
            Contact = "";
            Company = "";
            Address1 = "";
            City = "";
            PostalCode = "";
            Country = "";
            UserName = "";
            GroupName = "";
            ShipmentStatus = ShipmentStatus.None;
            IntegrationID = "";
            UniqueID = "";
            Reference = "";
            ConsignmentNumber = "";
            // Defaults to today's date without the time part.
            ShipDate = DateTime.Now.Date;
            ServiceDescription = "";
            AccountType = PELVAVIOAccountType.NONE;
            AccountNumber = "";
            UniqueID = "";
            // Totals and counts start null rather than 0.
            PackageCount = null;
            TotalWeight = new decimal?();
            ArticleCount = null;
            TotalArticleValue = null;
            Shipment = null;
            ManifestID = "";
            ServiceCode = "";
            Domestic = false;
            SenderID = "";
            // Every action starts allowed.
            CanEdit = true;
            CanDelete = true;
            CanShip = true;
            CanPrint = true;
            ShipmentType = ShimentType.SHIPMENT;
            ValidationError = "";
        }

        /// <summary>
        /// None of the auto-properties raise this event, so bound grids are not told when a value
        /// changes after binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
