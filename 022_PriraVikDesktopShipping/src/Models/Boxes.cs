using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// A saved box as the shipping screens offer it: its sizes (null when not given), their unit,
    /// and the weight and declared value it fills in as defaults.
    /// </summary>
    public class Boxes : BaseModel
    {
        private string _ID = "";
        private decimal? _Length;
        private decimal? _Width;
        private decimal? _Height;
        private DimensionMeasurementType _Units;
        private BoxWeight _Weight = new BoxWeight();
        private Money _DeclaredValue = new Money();

        public string ID { get { return _ID; } set { _ID = value; OnPropertyChanged("ID"); } }
        public decimal? Length { get { return _Length; } set { _Length = value; OnPropertyChanged("Length"); } }
        public decimal? Width { get { return _Width; } set { _Width = value; OnPropertyChanged("Width"); } }
        public decimal? Height { get { return _Height; } set { _Height = value; OnPropertyChanged("Height"); } }
        public DimensionMeasurementType Units { get { return _Units; } set { _Units = value; OnPropertyChanged("Units"); } }
        public BoxWeight Weight { get { return _Weight; } set { _Weight = value; OnPropertyChanged("Weight"); } }
        public Money DeclaredValue { get { return _DeclaredValue; } set { _DeclaredValue = value; OnPropertyChanged("DeclaredValue"); } }
    }

    /// <summary>The default weight of a saved box and its unit.</summary>
    public class BoxWeight
    {
        public decimal Weight { get; set; }
        public WeightType Units { get; set; }
    }
}
