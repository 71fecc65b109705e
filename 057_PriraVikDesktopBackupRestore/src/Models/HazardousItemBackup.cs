using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class HazardousItemBackup
    {
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public string UniqueName { get; set; }
        public BusinessObjects.HazIdentificationType IdentificationType { get; set; }

        /// <summary>
        /// Defines the HazMat identification number (UN for Unified Numbering System, NA for North America) Example: UN1234
        /// </summary>
        public string UNIdentificationNumber { get; set; }

        /// <summary>
        /// Description of the hazardous item.
        /// </summary>
        public string TechnicalName { get; set; }

        /// <summary>
        /// Quantity of the hazardous item contained in package
        /// </summary>
        public double Quantity { get; set; }

        /// <summary>
        /// Unit of measure for the shipment weights. 
        /// </summary>
        /// <returns>Gallons, Liters, Pounds.., etc...</returns>
        public BusinessObjects.Enums.HazardousMaterialUnitOfMeasure UnitOfMeasure { get; set; }

        /// <summary>
        ///  As defined by the DOT, single letter used to indicated packing group standards for a particular packaging method for the hazardous material
        /// </summary>> 
        public BusinessObjects.Enums.HazardousMaterialPackingGroup PackingGroup { get; set; }

        /// <summary>
        /// As defined by the DOT, class of the hazardous item being shipped.
        /// </summary>
        public string HazardousClass { get; set; }

        /// <summary>
        /// Shipping name of hazardous material
        /// </summary>
        public string ShippingNameOfMaterial { get; set; }

        /// <summary>
        /// Exemption number
        /// </summary>
        public string ExemptionNumber { get; set; }

        /// <summary>
        /// Indicate the quantity and type or packaging used for the hazardous materials
        /// </summary>
        public string PackageQuantityAndType { get; set; }

        /// <summary>
        /// ID of the hazardous item added to the package for reference in the package data model
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Defaults are a UN identification type, Gallons and PackingGroup None. All strings except
        /// UniqueName start empty.
        /// </summary>
        public HazardousItemBackup()
        {
            UNIdentificationNumber = "";
            TechnicalName = "";
            // Quantity is a double, so partial amounts such as 0.5 are kept.
            Quantity = 0.0;
            UnitOfMeasure = BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.Gallons;
            PackingGroup = BusinessObjects.Enums.HazardousMaterialPackingGroup.None;
            HazardousClass = "";
            ShippingNameOfMaterial = "";
            ExemptionNumber = "";
            PackageQuantityAndType = "";
            // ID is a string reference used by the package model, not a numeric database key.
            ID = "";
            IdentificationType = BusinessObjects.HazIdentificationType.UN;
        }
    }

}
