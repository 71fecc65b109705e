using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The hazardous item the hazmat form edits; GetHazardousItem hands it on as a package's
    /// declared item.
    /// </summary>
    public class HazardousItem : BaseModel
    {
        private string _ID = "";
        private string _UNIdentificationNumber = "";
        private string _UNNAType = "";
        private string _TechnicalName = "";
        private string _ShippingNameOfMaterial = "";
        private string _HazardousClass = "";
        private string _ExemptionNumber = "";
        private double _Quantity;
        private HazardousMaterialUnitOfMeasure _UnitOfMeasure;
        private HazMatPackingGroup _PackingGroup;

        public string ID { get { return _ID; } set { _ID = value; OnPropertyChanged("ID"); } }
        public string UNIdentificationNumber { get { return _UNIdentificationNumber; } set { _UNIdentificationNumber = value; OnPropertyChanged("UNIdentificationNumber"); } }
        public string UNNAType { get { return _UNNAType; } set { _UNNAType = value; OnPropertyChanged("UNNAType"); } }
        public string TechnicalName { get { return _TechnicalName; } set { _TechnicalName = value; OnPropertyChanged("TechnicalName"); } }
        public string ShippingNameOfMaterial { get { return _ShippingNameOfMaterial; } set { _ShippingNameOfMaterial = value; OnPropertyChanged("ShippingNameOfMaterial"); } }
        public string HazardousClass { get { return _HazardousClass; } set { _HazardousClass = value; OnPropertyChanged("HazardousClass"); } }
        public string ExemptionNumber { get { return _ExemptionNumber; } set { _ExemptionNumber = value; OnPropertyChanged("ExemptionNumber"); } }
        public double Quantity { get { return _Quantity; } set { _Quantity = value; OnPropertyChanged("Quantity"); } }
        public HazardousMaterialUnitOfMeasure UnitOfMeasure { get { return _UnitOfMeasure; } set { _UnitOfMeasure = value; OnPropertyChanged("UnitOfMeasure"); } }
        public HazMatPackingGroup PackingGroup { get { return _PackingGroup; } set { _PackingGroup = value; OnPropertyChanged("PackingGroup"); } }

        public HazardousItem() { }

        /// <summary>Loads the form from a package's declared item, to edit it again.</summary>
        public HazardousItem(BusinessObjects.Shipping.HazardousItem item)
        {
            ID = item.ID;
            UNIdentificationNumber = item.UNIdentificationNumber;
            UNNAType = item.UNNAType;
            TechnicalName = item.TechnicalName;
            ShippingNameOfMaterial = item.ShippingNameOfMaterial;
            HazardousClass = item.HazardousClass;
            ExemptionNumber = item.ExemptionNumber;
            Quantity = item.Quantity;
            UnitOfMeasure = item.UnitOfMeasure;
            PackingGroup = item.PackingGroup;
        }

        public BusinessObjects.Shipping.HazardousItem GetHazardousItem()
        {
            return new BusinessObjects.Shipping.HazardousItem
            {
                ID = ID,
                UNIdentificationNumber = UNIdentificationNumber,
                UNNAType = UNNAType,
                TechnicalName = TechnicalName,
                ShippingNameOfMaterial = ShippingNameOfMaterial,
                HazardousClass = HazardousClass,
                ExemptionNumber = ExemptionNumber,
                Quantity = Quantity,
                UnitOfMeasure = UnitOfMeasure,
                PackingGroup = PackingGroup
            };
        }

        public HazardousItem CloneObject()
        {
            return (HazardousItem)this.MemberwiseClone();
        }
    }
}
