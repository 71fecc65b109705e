using System;
using System.Text;
using PriraVik.BusinessObjects.Shipping;
using IntegrationPackage = PriraVik.Shipping.Integration.Package;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// One package of a multi-piece shipment as the package form edits it: weight, dimensions,
    /// references and the package's special services.
    /// </summary>
    public class LANNEVELPackage : BaseModel
    {
        private decimal? _Weight;
        private WeightType _WeightType;
        private Dimensions _Dimensions = new Dimensions();
        private decimal? _DeclaredValue;
        private int _NumberOfPackages = 1;
        private string _PackageUniqueID = "";
        private string _TrackingNumber = "";
        private string _ItemDescription = "";
        private bool _Shipped;
        private ShippingReferences _References = new ShippingReferences();
        private PackageLevelSpecialServices _SpecialServices = new PackageLevelSpecialServices();

        public decimal? Weight { get { return _Weight; } set { _Weight = value; OnPropertyChanged("Weight"); } }
        public WeightType WeightType { get { return _WeightType; } set { _WeightType = value; OnPropertyChanged("WeightType"); } }
        public Dimensions Dimensions { get { return _Dimensions; } set { _Dimensions = value; OnPropertyChanged("Dimensions"); } }
        public decimal? DeclaredValue { get { return _DeclaredValue; } set { _DeclaredValue = value; OnPropertyChanged("DeclaredValue"); } }
        public int NumberOfPackages { get { return _NumberOfPackages; } set { _NumberOfPackages = value; OnPropertyChanged("NumberOfPackages"); } }
        public string PackageUniqueID { get { return _PackageUniqueID; } set { _PackageUniqueID = value; OnPropertyChanged("PackageUniqueID"); } }
        public string TrackingNumber { get { return _TrackingNumber; } set { _TrackingNumber = value; OnPropertyChanged("TrackingNumber"); } }
        public string ItemDescription { get { return _ItemDescription; } set { _ItemDescription = value; OnPropertyChanged("ItemDescription"); } }
        public bool Shipped { get { return _Shipped; } set { _Shipped = value; OnPropertyChanged("Shipped"); } }
        public ShippingReferences References { get { return _References; } set { _References = value; OnPropertyChanged("References"); } }
        public PackageLevelSpecialServices SpecialServices { get { return _SpecialServices; } set { _SpecialServices = value; OnPropertyChanged("SpecialServices"); } }

        // Which reference fields the form shows for this package.
        public bool RefVisible { get; set; }
        public bool POVisible { get; set; }
        public bool InvVisible { get; set; }
        public bool RMAVisible { get; set; }
        public bool ItemDescriptionVisible { get; set; }

        private IntegrationPackage _Integration;

        /// <summary>
        /// The package as the integration hooks see it: the one an integration handed in, else one
        /// built from the form's values.
        /// </summary>
        public IntegrationPackage Integration
        {
            set { _Integration = value; OnPropertyChanged("Integration"); }
            get
            {
                if (_Integration != null) return _Integration;
                var p = new IntegrationPackage();
                p.Weight = Weight;
                p.WeightType = WeightType;
                p.NumberOfPackages = NumberOfPackages;
                p.DeclaredValue = DeclaredValue;
                p.TrackingNumber = TrackingNumber;
                p.UniquePackageID = PackageUniqueID;
                if (Dimensions != null)
                {
                    p.Dimensions.Length = (int)Dimensions.Length;
                    p.Dimensions.Width = (int)Dimensions.Width;
                    p.Dimensions.Height = (int)Dimensions.Height;
                    p.Dimensions.MeasurementType = Dimensions.MeasurementType;
                }
                if (References != null)
                {
                    p.References.CustomerReference = References.Reference;
                    p.References.PONumber = References.PONumber;
                    p.References.InvoiceNumber = References.InvoiceNumber;
                    p.References.RMANumber = References.RMANumber;
                }
                if (SpecialServices != null)
                {
                    p.SpecialServices.DryIce = SpecialServices.DryIce;
                    p.SpecialServices.HandlingCharges = SpecialServices.HandlingCharges;
                    p.SpecialServices.PriorityAlert = SpecialServices.PriorityAlert;
                    p.SpecialServices.PreassignedTrackingNumber = SpecialServices.TrackingNumber;
                    p.SpecialServices.LithiumBattery = SpecialServices.LithiumBattery;
                    p.SpecialServices.NonMachineable = SpecialServices.NonMachineable;
                    p.SpecialServices.NonStandardPackage = SpecialServices.NonStandardPackage;
                    p.SpecialServices.ORMD = SpecialServices.ORMD;
                    p.SpecialServices.SmallQuantityException = SpecialServices.SmallQuantityException;
                    p.SpecialServices.SignatureType = SpecialServices.SignatureType;
                }
                return p;
            }
        }

        /// <summary>
        /// The reasons the package cannot be added, one a line; empty when it can.
        /// </summary>
        public string Validate()
        {
            var sb = new StringBuilder();
            if (Weight == null || Weight <= 0) sb.AppendLine("Package weight must be greater than zero.");
            if (NumberOfPackages < 1) sb.AppendLine("Number of packages must be at least one.");
            if (DeclaredValue != null && DeclaredValue < 0) sb.AppendLine("Declared value cannot be negative.");
            return sb.ToString();
        }

        /// <summary>
        /// Empties the form's values for the next package.
        /// </summary>
        public void Clear()
        {
            Weight = null;
            NumberOfPackages = 1;
            DeclaredValue = null;
            TrackingNumber = "";
            PackageUniqueID = "";
            ItemDescription = "";
            Shipped = false;
            Dimensions = new Dimensions();
            References = new ShippingReferences();
            SpecialServices = new PackageLevelSpecialServices();
        }

        public LANNEVELPackage Clone()
        {
            var c = (LANNEVELPackage)this.MemberwiseClone();
            c.Dimensions = Dimensions == null ? null : Dimensions.CloneObject();
            c.References = References == null ? null : (ShippingReferences)References.Clone();
            return c;
        }
    }
}
