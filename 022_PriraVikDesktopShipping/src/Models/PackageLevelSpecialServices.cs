using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The special services one package of a multi-piece shipment carries, as the package form
    /// edits them.
    /// </summary>
    public class PackageLevelSpecialServices : BaseModel
    {
        private Hazardous _HazMat = new Hazardous();
        private DryIce _DryIce = new DryIce();
        private HandlingCharge _HandlingCharges = new HandlingCharge();
        private PriorityAlert _PriorityAlert = new PriorityAlert();
        private PreAssignedTrackingNumber _TrackingNumber = new PreAssignedTrackingNumber();
        private LithiumBattery _LithiumBattery = new LithiumBattery();
        private SmartPostNonMachinable _NonMachineable = new SmartPostNonMachinable();
        private NonStandardPackage _NonStandardPackage = new NonStandardPackage();
        private GroundORMD _ORMD = new GroundORMD();
        private SmallQuantityException _SmallQuantityException = new SmallQuantityException();
        private SignatureTypes _SignatureType;

        public Hazardous HazMat { get { return _HazMat; } set { _HazMat = value; OnPropertyChanged("HazMat"); } }
        public DryIce DryIce { get { return _DryIce; } set { _DryIce = value; OnPropertyChanged("DryIce"); } }
        public HandlingCharge HandlingCharges { get { return _HandlingCharges; } set { _HandlingCharges = value; OnPropertyChanged("HandlingCharges"); } }
        public PriorityAlert PriorityAlert { get { return _PriorityAlert; } set { _PriorityAlert = value; OnPropertyChanged("PriorityAlert"); } }
        public PreAssignedTrackingNumber TrackingNumber { get { return _TrackingNumber; } set { _TrackingNumber = value; OnPropertyChanged("TrackingNumber"); } }
        public LithiumBattery LithiumBattery { get { return _LithiumBattery; } set { _LithiumBattery = value; OnPropertyChanged("LithiumBattery"); } }
        public SmartPostNonMachinable NonMachineable { get { return _NonMachineable; } set { _NonMachineable = value; OnPropertyChanged("NonMachineable"); } }
        public NonStandardPackage NonStandardPackage { get { return _NonStandardPackage; } set { _NonStandardPackage = value; OnPropertyChanged("NonStandardPackage"); } }
        public GroundORMD ORMD { get { return _ORMD; } set { _ORMD = value; OnPropertyChanged("ORMD"); } }
        public SmallQuantityException SmallQuantityException { get { return _SmallQuantityException; } set { _SmallQuantityException = value; OnPropertyChanged("SmallQuantityException"); } }
        public SignatureTypes SignatureType { get { return _SignatureType; } set { _SignatureType = value; OnPropertyChanged("SignatureType"); } }
    }
}
