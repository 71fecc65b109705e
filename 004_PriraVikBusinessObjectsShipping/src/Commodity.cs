using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// One commodity line of an international shipment: what it is, how many, what each unit is
    /// worth and weighs, where it was made, and its export license. Values are in US dollars and
    /// weights in pounds until set otherwise.
    /// </summary>
    [Serializable]
    public class Commodity : ICloneable
    {
        [Description("Commodity ID")]
        public string ID { get; set; }

        [Description("Description")]
        public string Description { get; set; }

        [Description("Number Of Units")]
        public double NumberOfUnits { get; set; }

        [Description("Unit Of Measure")]
        public UnitOfMeasure UnitsOfMeasure { get; set; }

        [Description("Unit Value")]
        public Money UnitValue { get; set; }

        [Description("Customs Value")]
        public Money CustomsValue { get; set; }

        /// <summary>
        /// The customs value's currency code as sent to the carrier.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string TransactionalCustomsCurrency
        {
            get { return CustomsValue == null ? "" : CustomsValue.Currency.ToString(); }
        }

        [Description("Item Weight")]
        public Weights ItemWeight { get; set; }

        [Description("Country Of Manufacture")]
        public string CountryOfManufacture { get; set; }

        [Description("Harmonized Code")]
        public string HarmonizedCode { get; set; }

        [Description("Part Number")]
        public string PartNumber { get; set; }

        [Description("Marks And Numbers")]
        public string MarksAndNumbers { get; set; }

        [Description("Export License Number")]
        public string ExportLicenseNumber { get; set; }

        [Description("Export License Expire Date")]
        public DateTime? ExportLicenseExpireDate { get; set; }

        public Commodity()
        {
            ID = "";
            Description = "";
            UnitsOfMeasure = UnitOfMeasure.NONE;
            UnitValue = new Money();
            CustomsValue = new Money();
            ItemWeight = new Weights();
            CountryOfManufacture = "";
            HarmonizedCode = "";
            PartNumber = "";
            MarksAndNumbers = "";
            ExportLicenseNumber = "";
        }

        public Commodity CloneObject()
        {
            Commodity c = (Commodity)MemberwiseClone();
            c.UnitValue = UnitValue.CloneObject();
            c.CustomsValue = CustomsValue.CloneObject();
            c.ItemWeight = ItemWeight.CloneObject();
            return c;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
