using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A stored commodity for international shipments. ID is the item ID the shipper sees;
    /// DatabaseID is the stored row's key.
    /// </summary>
    [Serializable]
    public class Commodity
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("Commodity ID")]
        [RequiredField]
        public string ID { get; set; }

        [Description("Description")]
        [RequiredField]
        public string Description { get; set; }

        [Description("Number Of Units")]
        public double NumberOfUnits { get; set; }

        [Description("Unit Of Measure")]
        public UnitOfMeasure UnitsOfMeasure { get; set; }

        [Description("Unit Value")]
        public Money UnitValue { get; set; }

        [Description("Customs Value")]
        public Money CustomsValue { get; set; }

        [Description("Item Weight")]
        public Weights ItemWeight { get; set; }

        [Description("Country Of Manufacture")]
        [RequiredField]
        public string CountryOfManufacture { get; set; }

        [Description("Harmonized Code")]
        public string HarmonizedCode { get; set; }

        [Description("Part Number")]
        public string PartNumber { get; set; }

        [Description("Marks And Numbers")]
        public string MarksAndNumbers { get; set; }

        [Description("SmartPost Descriptive URL")]
        public string SmartPostDescriptiveURL { get; set; }

        [Description("Export License")]
        public ExportLicense ExportLicenseInfo { get; set; }

        public Commodity()
        {
            ID = "";
            Description = "";
            NumberOfUnits = 0;
            UnitsOfMeasure = UnitOfMeasure.EA;
            UnitValue = new Money();
            CustomsValue = new Money();
            ItemWeight = new Weights();
            CountryOfManufacture = "US";
            HarmonizedCode = "";
            PartNumber = "";
            MarksAndNumbers = "";
            SmartPostDescriptiveURL = "";
            ExportLicenseInfo = new ExportLicense();
        }

        /// <summary>
        /// Returns the problems found, or an empty string when the commodity can be stored.
        /// </summary>
        public string Validate()
        {
            string errors = "";
            Strings.ValidateString(ID, 1, 50, ref errors, "Commodity ID");
            Strings.ValidateString(Description, 1, 450, ref errors, "Description");
            Strings.ValidateString(CountryOfManufacture, 2, 2, ref errors, "Country Of Manufacture");
            return errors;
        }
    }
}
