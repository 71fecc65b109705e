using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The special services of one package. Every service is created by the constructor and
    /// starts disabled; the declared value starts at 0 in US dollars.
    /// </summary>
    [Serializable]
    public class PackageSpecialServices : ICloneable
    {
        [Description("Declared Value")]
        public Money DeclaredValue { get; set; }

        [Description("Priority Alert")]
        public PriorityAlert PriorityAlert { get; set; }

        [Description("Signature Options")]
        public SignatureOptions SignatureOptions { get; set; }

        [Description("Handling Charges")]
        public HandlingCharge HandlingCharges { get; set; }

        [Description("Dry Ice")]
        public DryIce DryIce { get; set; }

        [Description("Non-Standard Package")]
        public NonStandardPackage NonStandardPackage { get; set; }

        [Description("Non-Machinable")]
        public SmartPostNonMachinable NonMachineable { get; set; }

        [Description("Small Quantity Exception")]
        public SmallQuantityException SQE { get; set; }

        [Description("Ground ORMD")]
        public GroundORMD ORMD { get; set; }

        [Description("Lithium Battery")]
        public LithiumBattery LithiumBattery { get; set; }

        [Description("Hazardous Materials")]
        public HazMatPackageLevel HazardousMaterials { get; set; }

        [Description("Preassigned Tracking Number")]
        public PreAssignedTrackingNumber PreassignedTrackingNumber { get; set; }

        /// <summary>
        /// The declared value's currency code as sent to the carrier.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string TransactionalDeclaredValueCurrency
        {
            get { return DeclaredValue == null ? "" : DeclaredValue.Currency.ToString(); }
        }

        public PackageSpecialServices()
        {
            DeclaredValue = new Money();
            PriorityAlert = new PriorityAlert();
            SignatureOptions = new SignatureOptions();
            HandlingCharges = new HandlingCharge();
            DryIce = new DryIce();
            NonStandardPackage = new NonStandardPackage();
            NonMachineable = new SmartPostNonMachinable();
            SQE = new SmallQuantityException();
            ORMD = new GroundORMD();
            LithiumBattery = new LithiumBattery();
            HazardousMaterials = new HazMatPackageLevel();
            PreassignedTrackingNumber = new PreAssignedTrackingNumber();
        }

        public PackageSpecialServices CloneObject()
        {
            PackageSpecialServices ss = new PackageSpecialServices();
            ss.DeclaredValue = DeclaredValue.CloneObject();
            ss.PriorityAlert = PriorityAlert.CloneObject();
            ss.SignatureOptions = SignatureOptions.CloneObject();
            ss.HandlingCharges = HandlingCharges.CloneObject();
            ss.DryIce = DryIce.CloneObject();
            ss.NonStandardPackage = NonStandardPackage.CloneObject();
            ss.NonMachineable = NonMachineable.CloneObject();
            ss.SQE = SQE.CloneObject();
            ss.ORMD = ORMD.CloneObject();
            ss.LithiumBattery = LithiumBattery.CloneObject();
            ss.HazardousMaterials = HazardousMaterials.CloneObject();
            ss.PreassignedTrackingNumber = PreassignedTrackingNumber.CloneObject();
            return ss;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
