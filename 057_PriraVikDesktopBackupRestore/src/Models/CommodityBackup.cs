using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class CommodityBackup
    {
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public string UniqueName { get; set; }
        /// <summary>
        /// For freight shipments where shippers load and count a freight shipment, you can use this field for detailed commodity information
        /// or any other additional information that affects the rating or delivery.
        /// </summary>
        public BusinessObjects.Money CustomsValue { get; set; }
        /// <summary>
        /// Custom Name inserted by the client
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Indicate the description of the item being shipped
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Number of units of the commodity being shipped
        /// </summary>
        public double NumberOfUnits { get; set; }
        /// <summary>
        /// Declared value of item
        /// </summary>
        public BusinessObjects.Money UnitValue { get; set; }
        /// <summary>
        /// Item weights reference
        /// </summary>
        public BusinessObjects.Weights ItemWeight { get; set; }
        /// <summary>
        /// Country code where the item was made
        /// </summary>
        public string CountryOfManufacture { get; set; }
        /// <summary>
        /// Classification code as defined by the harmonized system of tariff coding
        /// </summary>
        /// <remarks>This will be used to drive the duties and taxes calculation</remarks>
        public string HarmonizedCode { get; set; }
        /// <summary>
        /// Customer part number
        /// </summary>
        public string PartNumber { get; set; }
        /// <summary>
        /// Numeric values for reference
        /// </summary>
        public string MarksAndNumbers { get; set; }
        /// <summary>
        /// Export license data
        /// </summary>
        public BusinessObjects.ExportLicense ExportLicenseInfo { get; set; }
        /// <summary>
        /// Units of measure being used (EA-each, KG-Kilograms, etc...)
        /// </summary>
        public BusinessObjects.Enums.UnitOfMeasure UnitsOfMeasure { get; set; }
        /// <summary>
        /// Descriptive URL information
        /// </summary>
        /// <value>Referentce URL</value>
        public string SmartPostDescriptiveURL { get; set; }

        /// <summary>
        /// UnitValue and CustomsValue get separate Money instances, so changing one never alters
        /// the other. ItemWeight and ExportLicenseInfo are also created, so nested members can be
        /// set directly.
        /// </summary>
        public CommodityBackup()
        {
            Name = "";
            Description = "";
            // NumberOfUnits is a double, so fractional quantities such as 2.5 are kept.
            NumberOfUnits = 0.0;
            UnitValue = new BusinessObjects.Money();
            CustomsValue = new BusinessObjects.Money();
            ItemWeight = new BusinessObjects.Weights();
            CountryOfManufacture = "";
            HarmonizedCode = "";
            PartNumber = "";
            MarksAndNumbers = "";
            ExportLicenseInfo = new BusinessObjects.ExportLicense();
            // New commodities default to EA rather than to the enum's zero value, which may
            // differ.
            UnitsOfMeasure = BusinessObjects.Enums.UnitOfMeasure.EA;
            SmartPostDescriptiveURL = "";
            
            }
    }

}
