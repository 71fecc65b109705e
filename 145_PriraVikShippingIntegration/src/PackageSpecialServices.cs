/*
 * Groups per-package special-service settings as public fields: one object per service plus a
 * SignatureTypes value. The constructor creates a fresh object for each service and sets
 * SignatureType to NONE. As a result every field starts non-null, and callers can set options on
 * them directly.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Shipping.Integration
{
    public class PackageSpecialServices
    {
        /// <summary>
        /// These are fields, not properties, so any caller can reassign them, including to null,
        /// without code running.
        /// </summary>
        public SmallQuantityException SmallQuantityException;
        public NonStandardPackage NonStandardPackage;
        public SmartPostNonMachinable NonMachineable;
        public DryIce DryIce;
        public LithiumBattery LithiumBattery;
        public GroundORMD ORMD;
        public SignatureTypes SignatureType;
        public Hazardous HazMat;
        public HandlingCharge HandlingCharges;
        public PreAssignedTrackingNumber PreassignedTrackingNumber;

        public PriorityAlert PriorityAlert;

        public PackageSpecialServices()
        {
            SmallQuantityException = new SmallQuantityException();
            NonStandardPackage = new NonStandardPackage();
            NonMachineable = new SmartPostNonMachinable();
            DryIce = new DryIce();
            LithiumBattery = new LithiumBattery();
            ORMD = new GroundORMD();
            SignatureType = SignatureTypes.NONE; 
            HazMat = new Hazardous();
            HandlingCharges = new HandlingCharge();
            PreassignedTrackingNumber = new PreAssignedTrackingNumber();
            PriorityAlert = new PriorityAlert();
        }

    }
}
